/*
 * Counts punches on a bag and shows the count in two Text objects. It also drives a machine's
 * Animator: the first hit of a run sets TurnOn, and TurnOff is set after 4.5 s without a hit or
 * when the count passes 99.
 */
using UnityEngine;
using UnityEngine.UI;

public class PunchBagBehaviour : MonoBehaviour
{
    public GameObject PunchBagCounter;
    public GameObject PunchBagCounter2;
    public GameObject TeslaMachine;
    Text PunchBagCounterText;
    Text PunchBagCounterText2;

    public int teslaMachineCounter;

    Animator MyAnimator;
    float MachineIsWorking;
    // Use this for initialization
    void Start()
    {
        PunchBagCounterText = PunchBagCounter.GetComponent<Text>();
        PunchBagCounterText2 = PunchBagCounter2.GetComponent<Text>();
        MyAnimator = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        PunchBagCounterText.text = teslaMachineCounter.ToString();
        PunchBagCounterText2.text = teslaMachineCounter.ToString();
        MachineIsWorking += Time.deltaTime;

        // Checked every frame, so after 4.5 s the bool and the reset are reapplied each frame
        // until the next hit.
        if (MachineIsWorking >= 4.5f)
        {
            TeslaMachine.GetComponent<Animator>().SetBool("TurnOff",true);
            teslaMachineCounter = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("PlayerAttack"))
        {
            // Set for any PlayerAttack contact, even one outside the 0.5-unit vertical band.
            TeslaMachine.GetComponent<Animator>().SetBool("TurnOff",false);

            if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f)
            {
                // At 99 the count resets to 0, and the increment below makes it 1, which fires
                // TurnOn again.
                if (teslaMachineCounter >= 99)
                {
                    teslaMachineCounter = 0;
                    TeslaMachine.GetComponent<Animator>().SetBool("TurnOff", true);
                }

                
                MyAnimator.SetTrigger("Hit");
                teslaMachineCounter++;
                MachineIsWorking = 0;

                if (teslaMachineCounter == 1)
                {
                      TeslaMachine.GetComponent<Animator>().SetTrigger("TurnOn");
                }
            }
        }
    }
}
