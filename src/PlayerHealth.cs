/*
 * Tracks the player's points and lives and saves both through PlayerPrefsManager. Awake loads the
 * saved values, and Start finds the UI and shows the face that matches the points. Damage and Heal
 * change Points, refresh the face and save. Losing all lives opens the continue panel, or ends the
 * danger room.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public CanvasControl canvasControl;
    public Image avatar;
    public Sprite[] doomFaces;

    public float Points = 100f;
    public int Lives = 3;

    public bool TestMode;
    public bool DangerRoom;

    public GameObject[] inimigos;

    public void KnockDownInimigos()
    {
        // The tag search runs once for the size and again for each element.
        inimigos = new GameObject[GameObject.FindGameObjectsWithTag("Enemy").Length];

        for (int a = 0; a < inimigos.Length; a++)
        {
            inimigos[a] = GameObject.FindGameObjectsWithTag("Enemy")[a];
            inimigos[a].GetComponent<EnemyKnockdown>().Knockdown(gameObject.transform.position);
        }
    }

    public void CheckLife()
    {
        // Runs in Awake, before Start; when no keys are saved, both values read as 0.
        Points = PlayerPrefsManager.GET_LIFEPLAYER();
        Lives = PlayerPrefsManager.GET_VIDASPLAYER();
    }
    public void AtualizarVidas(int valor)
    {
        PlayerPrefsManager.SET_VIDASPLAYER(valor);
    }
    public void AtualizarLife(float valor)
    {
        PlayerPrefsManager.SET_LIFEPLAYER(valor);
    }

    private void Awake()
    {
        CheckLife();
    }

    public void LoadDoomFaces()
    {
        // Loads sprites 0 to 3, so doomFaces must already have at least four slots.
        for (int a = 0; a <= 3; a++)
        {
            doomFaces[a] = Resources.Load<Sprite>("einsteinface" + a);
        }
    }

    void Start()
    {
        canvasControl = GameObject.Find("GUICanvas").GetComponent<CanvasControl>();
        // Takes the sixth Image found under HPBar, and that count includes HPBar's own Image if it
        // has one.
        avatar = GameObject.Find("HPBar").GetComponentsInChildren<Image>()[5];
        LoadDoomFaces();
        Faces();

        // Runs after Awake has loaded the saved values, so a danger room always starts at 100
        // points and 3 lives.
        if (DangerRoom)
        {
            Points = 100f;
            Lives = 3;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Faces()
    {
        if(avatar != null)
        {
            // Below 30 points no branch matches, and the previous face stays.
            if(Points >= 90f)
            {
                avatar.sprite = doomFaces[0];
            } else if(Points >= 70f)
            {
                avatar.sprite = doomFaces[1];
            } else if(Points >= 50f)
            {
                avatar.sprite = doomFaces[2];
            } else if(Points >= 30f)
            {
                avatar.sprite = doomFaces[3];
            }
        }
    }

    public void Damage(float value)
    {
        Points -= value;

        Faces();

        if (Points <= 0f)
        {
            Lives--;
            AtualizarVidas(Lives);
        }

        if (Lives <= 0)
        {
            Debug.Log("ATIVAR PAINEL DE CONTINUE");

            if(DangerRoom)
            {
                Debug.Log("Danger Room Finalizado");
                canvasControl.FimDangerRoom();
            } else
            {
                canvasControl.AtivarContinue();
            }
        }

        AtualizarVidas(Lives);
        AtualizarLife(Points);
    }

    public void Heal(float value)
    {
        AudioController.Play("Health Recovery (Small)");

        Points += value;

        Faces();

        // The cap comes after Faces, which changes nothing because any value of 90 or more gives
        // face 0.
        if (Points > 100f)
        {
            Points = 100f;
        }

        AtualizarLife(Points);

    }
}
