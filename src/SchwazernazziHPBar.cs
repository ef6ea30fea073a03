/*
 * Shows the boss health bar by stepping a displayed value toward the EnemyHealth points of the
 * object named Schwazernazzi(Clone). It hides itself once that value reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SchwazernazziHPBar : MonoBehaviour
{
    public GameObject SchwazerHPBar;

    Image SchwazerHPBarImage;
    EnemyHealth SchazernazziHealth;
    float CurrentLife;
    float UpdatedLife;
    public float GUISpeed = 0.6f;

    // Start is called before the first frame update
    void Start()
    {
        SchazernazziHealth = GameObject.Find("Schwazernazzi(Clone)").GetComponent<EnemyHealth>();

        SchwazerHPBarImage = SchwazerHPBar.GetComponent<Image>();

        CurrentLife = SchazernazziHealth.Points;
    }

    // Update is called once per frame
    void Update()
    {
        if(CurrentLife <= 0f)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnGUI()
    {
        UpdatedLife = SchazernazziHealth.Points;

        // The value moves by GUISpeed on each OnGUI call, so once it reaches the goal it
        // alternates down and up by one step.
        if (CurrentLife < UpdatedLife)
        {
            CurrentLife += GUISpeed;
        }
        else if (CurrentLife >= UpdatedLife)
        {
            CurrentLife -= GUISpeed;
        }

        if(CurrentLife > 0f)
        {
            // 300 points fills the bar; for example, 150 shows half.
            SchwazerHPBarImage.fillAmount = CurrentLife / 300f;
        }
     }
}
