/*
 * Fires triggers on the LilPhillip animator: AtivarArmadura sends UIFechando, and
 * DesativarArmadura sends UIAbrindo.
 */
using UnityEngine;

public class LilPhillipUI : MonoBehaviour
{
    public Animator LilPhillip;
    public void AtivarArmadura()
    {  
        this.LilPhillip.SetTrigger("UIFechando");
    }

    public void DesativarArmadura()
    {
        this.LilPhillip.SetTrigger("UIAbrindo");
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
