/*
 * Drives the on-screen combo display and the special bar. ComboHit is called with the current hit
 * count: it restarts the timer, adds to scienceBar, saves it and draws the count as digit sprites.
 * Update calls StartTimer every frame. If 1.5 seconds pass without another hit, EncerrarCombo
 * plays ComboFinisher. After a further 1.5 seconds the animator gets comboFinished and
 * finalizarCombo. FinalizarCombo clears Player.ComboHitCounter and hides the frame, but nothing in
 * this class calls it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboCounter : MonoBehaviour
{
    //instanciamento de componentes
    public Sprite[] spriteNumeros;
    public Image[] imagemCombo;
    public PlayerCombat Player;
    public Animator animator;
    public int[] numeros;
    public GameObject moldura;
    public Color laranja;
    public Color vermelho;
    public float time;
    public bool comboFinisher; 

    public bool iniciarTimer;
    public Animator molduraEspecial;
    public Image scienceBar;


    //Métodos dano finais 
    public void StartTimer()
    {
        // time is reset to 0 by every ComboHit, so it measures seconds since the last hit.
        if (!comboFinisher && iniciarTimer)
        {
            time += Time.deltaTime;

            if (time >= 1.5f)
            {
                EncerrarCombo();
            }

        }
        else if (comboFinisher)
        {
            Debug.Log("Iniciado o timer para desativar o combo");
            time += Time.deltaTime;

            if (time >= 1.5f)
            {
                Debug.Log("mudar animação");
                animator.SetBool("comboFinished", true);
                animator.SetFloat("finalizarCombo", 2f);
            }
        }

    }

    public void EncerrarCombo()
    {
        Debug.Log("BORA DESLIGANDO ISSO AÍ?");
        animator.Play("ComboFinisher");
        time = 0;
        // Setting this switches StartTimer to its second branch, which uses the freshly zeroed
        // time.
        comboFinisher = true; 
    }


    public void FinalizarCombo()
    {
        time = 0; 
        moldura.SetActive(false);
        Player.ComboHitCounter = 0;
        Debug.Log("variáveis zeradas");
    }

    public void ComboHit(int comboCounter)
    {
        time = 0; 
        iniciarTimer = true;
        comboFinisher = false; 

        moldura.SetActive(true);

        //carregando a barra especial
        scienceBar.fillAmount += 0.08f;
        // Image.fillAmount is clamped to the 0 to 1 range, so 12 hits from empty give 0.96 and the
        // 13th fills the bar to 1.
        PlayerPrefsManager.SET_ScienceBar(scienceBar.fillAmount);
        
        if(scienceBar.fillAmount >= 1f)
        {
            molduraEspecial.Play("BarraEspecial_cheia"); 
        } else 
        {
            molduraEspecial.Play("BarraEspecialVazia"); 
        }

        // This is Unity's object test, which is true while moldura refers to a live object.
        if (moldura)
        {
            animator.Play("Combo_increase");
        }

        //Numeros com 1 dígito 
        //A partir de três ele liga a moldura 
        if (comboCounter <= 9)
        {
            if(comboCounter >= 3)
            {
                moldura.SetActive(true);
                Debug.Log("LIGA CARAI DE ASA");
            }
            // imagemCombo[0] holds the ones digit and imagemCombo[1] the tens, so a count of 7
            // shows as 07.
            numeros[0] = comboCounter;
            numeros[1] = 0;

            imagemCombo[0].sprite = spriteNumeros[numeros[0]];
            imagemCombo[1].sprite = spriteNumeros[numeros[1]];

            imagemCombo[0].GetComponent<Image>().color = Color.white;
            imagemCombo[1].GetComponent<Image>().color = Color.white;
        }

        //Números com dois dígitos
        else if (comboCounter <= 99)
        {
            // For a count of 47, the tens digit is 47 / 10 = 4 and the ones digit is 47 % 10 = 7.
            numeros[1] = comboCounter / 10;
            numeros[0] = comboCounter % 10;

            imagemCombo[0].sprite = spriteNumeros[numeros[0]];
            imagemCombo[1].sprite = spriteNumeros[numeros[1]];

            // The colour changes only at exactly 20 or 40. Counts from 21 to 39 keep orange and
            // counts from 41 to 99 keep red, because nothing here resets them.
            if (comboCounter == 20)
            {
                Debug.Log("cor alterada para laranja");

                imagemCombo[0].GetComponent<Image>().color = laranja;
                imagemCombo[1].GetComponent<Image>().color = laranja;
            }
            else if (comboCounter == 40)
            {
                imagemCombo[0].GetComponent<Image>().color = vermelho;
                imagemCombo[1].GetComponent<Image>().color = vermelho;
            }
        }
        else if (comboCounter >= 100)
        {
            // At 100 or more no digits are drawn, and the combo is ended at once.
            Debug.Log("PARABÉNS, ARROMBADO");
            EncerrarCombo();
        }
        Debug.Log(comboCounter);
    }



    //Métodos marcam o começo das coisas 

    void Awake()
    {
        // Needs an object tagged Player that has a PlayerCombat component.
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCombat>();
        animator = gameObject.GetComponent<Animator>();
    }

    void Start()
    {
        comboFinisher = false;

    }

    void Update()
    {
        StartTimer();
    }
}
