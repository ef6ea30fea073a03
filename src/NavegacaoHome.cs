/*
 * Highlights a menu button with the selected sprite and makes every button in botoesMenu show its
 * normal sprite and replay Normal. It also opens a web page or quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavegacaoHome : MonoBehaviour
{
    public Image botao;
    public Sprite btnSelecionado;
    public Sprite btnNormal;
    public Button[] botoesMenu;
    public Button botaoMenu;
    public bool botaoSelecionado;

    public void SelecionarBotao()
    {
        botao.overrideSprite = btnSelecionado;

        // If botoesMenu includes this button, the loop resets the sprite that was just set.
        for (int i = 0; i <botoesMenu.Length; i++)
        {
            botoesMenu[i].GetComponent<NavegacaoHome>().DeselecionarBotao();
        }
    }
    public void DeselecionarBotao()
    {
        botao.overrideSprite = btnNormal;
        botao.GetComponent<Animator>().Play("Normal");
    }
    public void AtivarControls()
    {

    }
    public void Kickstarter()
    {
        Application.OpenURL("https://crowdfunding.example/projects/game/");
    }
    public void Quit()
    {
        Application.Quit();
    }
    void Start()
    {
        // Start overwrites botao and botaoMenu with this object's own Button, replacing any
        // Inspector value.
        botao = gameObject.GetComponent<Button>().image;
        botaoMenu = gameObject.GetComponent<Button>();
            
    }

    // Update is called once per frame
    void Update()
    {
    }
}
