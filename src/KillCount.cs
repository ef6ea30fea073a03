/*
 * Counts kills. Each AtualizarKill adds one and shows the new total in counterGame.
 * AtualizarPainel copies the total to counterPainel beside a randomly chosen trivia line.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillCount : MonoBehaviour
{
    public Text counterGame;
    public int killCount;
    public Text counterPainel;
    public Text triviaText;
    public string[] trivia;
    public void AtualizarPainel()
    {
        // The int overload of Random.Range excludes its upper bound, so the index is always
        // between 0 and Length - 1.
        triviaText.text = trivia[Random.Range(0, trivia.Length)];
        counterPainel.text = killCount.ToString();
    }

    public void AtualizarKill()
    {
        killCount++;
        counterGame.text = killCount.ToString();
    }
    void Start()
    {
        killCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
