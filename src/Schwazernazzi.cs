using UnityEngine;

/// <summary>
/// Attack kinds for the boss.
/// </summary>
public enum SchwazernazziAttack
{
    None,
    LightAttack,
    HeavyAttack,
    Tired,
    SpecialAttack,
}

/// <summary>
/// Boss component with no behaviour of its own.
/// </summary>
public class Schwazernazzi : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
