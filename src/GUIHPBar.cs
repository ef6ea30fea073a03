/*
 * Draws the player's health bar and lives icon from the PlayerHealth on the Player-tagged object.
 * Each OnGUI call picks the lives sprite and moves the shown points toward the real value by
 * MoveSpeed, so the bar drains gradually.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIHPBar : MonoBehaviour
{
    public GameObject HPBarObject;

    PlayerHealth HealthControl;
    public PlayerControl playerControl;
    Image HPBarImage;
    float CurrentPoints;
    float PointsGoal;
    public float MoveSpeed = 0.7f;
    int Lives;
    int CurrentLives;
    public Sprite[] vidas;
    public Image imgVidas;
    // Start is called before the first frame update
    void Start()
    {
        HealthControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();

        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

        HPBarImage = HPBarObject.GetComponent<Image>();
        CurrentPoints = HealthControl.Points;
        Lives = HealthControl.Lives;
        
       
       
    }

    public void OnGUI()
    {
        PointsGoal = HealthControl.Points;
        CurrentLives = HealthControl.Lives;

        // Clamping keeps the index in range: 5 lives with 4 sprites shows sprite 3, and negative
        // lives show sprite 0.
        imgVidas.sprite = vidas[Mathf.Clamp(HealthControl.Lives, 0, vidas.Length - 1)];

        // Steps by MoveSpeed and stops at the goal.
        CurrentPoints = Mathf.MoveTowards(CurrentPoints, PointsGoal, MoveSpeed);

        // At zero the fill keeps its last value; 100 points means a full bar.
        if (CurrentPoints > 0) {
            HPBarImage.fillAmount = CurrentPoints / 100f;
        }

        if (Lives > CurrentLives) {
            Lives = CurrentLives;
        }


    }

    
    // Update is called once per frame
    void Update()
    {
        
    }
}
