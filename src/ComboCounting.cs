/*
 * Shows the player's combo hit count and ends the combo after a pause. OnGUI polls
 * PlayerCombat.ComboHitCounter and restarts both timers whenever the count changes. From five hits
 * it shows the panel with a zero-padded number whose scale alternates and whose colour changes at
 * 15 and 25. Update advances the timers: 1.5 seconds without a change zeroes the player's counter
 * and sets ComboEnded, and one second later the panel is hidden and the flag cleared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ComboCounting : MonoBehaviour
{
    //Find Player
    GameObject Player;
    PlayerCombat PlayerCombat;

    int ComboCounter;
    /// <summary>
    /// Holds the count from the previous OnGUI call so that a change can be detected.
    /// </summary>
    int ComboBkUp;
    float ComboChecking;
    float ComboEndedChecking;
    /// <summary>
    /// Settou and SetRed stop the 15 and 25 effect triggers from firing again on every GUI call
    /// while the count stays at that value.
    /// </summary>
    bool Settou = false;
    bool SetRed = false;
    bool comboEnded = false;


    //Time
    public float time;

    //Parent
    public GameObject ComboCounterParent;

    //Combo Animation
    public GameObject ComboEffect;

    //Numero do combo e texto
    public GameObject NumFill;
    public GameObject NumFrame;
    public GameObject xFill;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        PlayerCombat = Player.GetComponent<PlayerCombat>();
        ComboCounterParent.SetActive(false);
    }

    void Update()
    {        
        ComboChecking += Time.deltaTime;

        ComboEndedChecking += Time.deltaTime;

        if (ComboChecking >= 1.5f && comboEnded == false)
        {
            // Zeroing the shared counter makes OnGUI see a change on its next call and restart
            // both timers.
            PlayerCombat.ComboHitCounter = 0;
            GetComponent<Animator>().SetBool("ComboEnded", true);
            comboEnded = true;
            ComboEndedChecking = 0;
                     
        }

        if (ComboEndedChecking >= 1f && comboEnded == true)
        {
            ComboCounterParent.SetActive(false);
            GetComponent<Animator>().SetBool("ComboEnded", false);
            comboEnded = false;
        }
        

    }

    void OnGUI()
    {
        ComboBkUp = ComboCounter;
        ComboCounter = PlayerCombat.ComboHitCounter;

        Color txtCor;
        txtCor = new Color();

        // OnGUI can run several times per frame, but the timers reset only on the call that first
        // sees a new count.
        if (ComboBkUp != ComboCounter)
        {
            ComboChecking = 0;
            ComboEndedChecking = 0;
        }

        //Se o PlayerHit(contador de ataque do player) for maior ou igual a 5 ent ativa
        if (ComboCounter >= 5)
        {
            // At exactly 5, the first visible count, the colour goes back to yellow and both
            // trigger guards are cleared for the new combo.
            if (ComboCounter <= 5)
            {
                Settou = false;
                SetRed = false;
                ColorUtility.TryParseHtmlString("#ffcb07", out txtCor);
                NumFill.GetComponent<Text>().color = txtCor;
                xFill.GetComponent<Text>().color = txtCor;
            }
            ComboCounterParent.SetActive(true);
            GetComponent<Animator>().SetBool("ComboEnded", false);
            
            //PlayerHit e convertido para Texto
            string zero = String.Empty;
            // Pads single digits, so 7 shows as 07, while 12 shows as 12.
            if(ComboCounter < 10)
            {
                zero = "0";
            }
            else
            {
                zero = "";
            }            
            NumFill.GetComponent<Text>().text = zero + ComboCounter.ToString();
            NumFrame.GetComponent<Text>().text = zero + ComboCounter.ToString();

            //Animação do Contador

            switch (Mathf.Abs(ComboCounter % 2))
            {
                case 0:
                    transform.localScale = new Vector3(70f, 70f, 70f);
                    break;
                case 1:
                    transform.localScale = new Vector3(75f, 75f, 75f);
                    break;
            }

            // The colour changes only at 5, 15 and 25, so counts from 16 to 24 stay orange and
            // counts above 25 stay red.
            if(ComboCounter == 15)
            {
                if(Settou == false)
                {
                    ComboEffect.GetComponent<Animator>().SetTrigger("Combo20");
                    Settou = true;
                }
                Color txtCor2;
                txtCor2 = new Color();
                ColorUtility.TryParseHtmlString("#f37021", out txtCor2);
                NumFill.GetComponent<Text>().color = txtCor2;
                xFill.GetComponent<Text>().color = txtCor2;
               
            }
            if(ComboCounter == 25)
            {
                if(SetRed == false)
                {
                    ComboEffect.GetComponent<Animator>().SetTrigger("Combo35");
                    SetRed = true;
                }

                Color txtCor3;
                txtCor3 = new Color();
                ColorUtility.TryParseHtmlString("#c9252c", out txtCor3);
                NumFill.GetComponent<Text>().color = txtCor3;
                xFill.GetComponent<Text>().color = txtCor3;
            }

        }

    }
    //Fim do contador de combo
}
