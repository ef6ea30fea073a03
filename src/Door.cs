/*
 * Shows an interaction prompt when the player's solid collider enters. While the door is unlocked,
 * it blocks the player's attacks and starts the Open animation on Fire1. The Open state's
 * DoorOpenAnimatorScript then calls CallNextScene, which saves return data to PlayerPrefs and
 * loads the target scene. The Vertical-axis press tracking in CheckInput runs during trigger stay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Door : MonoBehaviour
{
    public bool IsLocked;
    public bool StartsOpen;
    public bool GoToLastScene;
    public int NextSceneIndex;

    Animator MyAnimator;
    bool IsNear, ActionWasPressed, ActionWasReleased, ActionIsReleased;
    float FirstInteractionTime, TimeWaitingForInteraction;
    public GameObject DoorEnterAlert, InteractionAlert;

    GameObject Player, IA;

    public bool Locked
    {
        set { IsLocked = value; }
    }
    // Use this for initialization
    void Start()
    {
        MyAnimator = GetComponent<Animator>();
        ActionIsReleased=true;
        TimeWaitingForInteraction = 0.5f;
        // The prompt is placed 5 units above the door; this instance is the one toggled on enter
        // and exit.
        IA = Instantiate(InteractionAlert);
        IA.transform.position=new Vector2(transform.position.x, transform.position.y+5);
        MyAnimator.SetBool("HasToClose", StartsOpen);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CheckInput()
    {
        // The release flag re-arms only when the axis is exactly 0, so holding up produces a
        // single press.
        if (Input.GetAxisRaw("Vertical") == 0)
        {
            ActionIsReleased = true;
        }
        // Example: a press at t=10 and a release at t=10.2 leave both flags set until t=10.5,
        // after which they clear.
        if(Time.time-FirstInteractionTime> TimeWaitingForInteraction)
        {
            ActionWasPressed = false;
            ActionWasReleased = false;
        }
        if (ActionIsReleased && Input.GetAxisRaw("Vertical") > 0)
        {
            ActionWasPressed = true;
            ActionWasReleased = false;
            ActionIsReleased = false;
            FirstInteractionTime = Time.time;
        }
        if (ActionWasPressed && Input.GetAxisRaw("Vertical") <= 0)
        {
            ActionWasReleased = true;
        }
    }

    public void CallNextScene()
    {
        var playerHealth = Player.GetComponent<PlayerHealth>();
        int sceneToLoad = NextSceneIndex;
        if (GoToLastScene)
        {
            sceneToLoad = PlayerPrefs.GetInt("LastScene");
            // GetInt returns 0 for a missing key, so a missing or zero LastScene falls back to
            // NextSceneIndex.
            sceneToLoad = sceneToLoad > 0 ? sceneToLoad : NextSceneIndex;
            PlayerPrefs.SetInt("LoadLastScene", 1);
        }
        else
        {
            // Records where to return: the player's position and this scene's build index, which a
            // door with GoToLastScene reads back.
            PlayerPrefs.SetFloat("LastPlayerX", Player.transform.position.x);
            PlayerPrefs.SetFloat("LastPlayerY", Player.transform.position.y);
            PlayerPrefs.SetInt("LoadLastScene", 0);
            PlayerPrefs.SetInt("LastScene", SceneManager.GetActiveScene().buildIndex);
            
        }
        PlayerPrefsManager.SET_VIDASPLAYER(playerHealth.Lives);
        PlayerPrefsManager.SET_LIFEPLAYER(playerHealth.Points);
        SceneManager.LoadScene(sceneToLoad);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player") && !collision.isTrigger)
        {
            if (!IsLocked)
            {
                IA.SetActive(true);
            }
            IsNear = true;
            Player = collision.gameObject;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Runs for every collider staying in the trigger, not only the player's.
        CheckInput();

        if (IsNear  && !IsLocked)
        {
            Player.GetComponent<PlayerCombat>().CanAttack = false;
            if (Input.GetButtonDown("Fire1"))
            {
                AudioController.Play("einstein door opening");
                MyAnimator.SetTrigger("Open");
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Hides the alert when the player's solid collider leaves.
        if (collision.tag.Equals("Player") && !collision.isTrigger)
        {
            IA.SetActive(false);
            IsNear = false;
        }
    }
}
