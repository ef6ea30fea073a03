/*
 * Sets the image fill to the target's points divided by maxPoints every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthHUD : MonoBehaviour
{
    public Health targetHealth;
    public Image fill;

    void Update()
    {
        fill.fillAmount = targetHealth.points / targetHealth.maxPoints;
    }

    public void LockDown()
    {
        
    }
}
