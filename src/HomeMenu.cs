using UnityEngine;

public class HomeMenu : MonoBehaviour
{
    public GameObject botoes;
    public GameObject eventSystem;
    public GameObject newGame;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Mensagem()
    {
        Debug.Log("pegou");
    }
    public void AtivarMenu()
    {
        // Shows the menu buttons.
        botoes.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
