/*
 * A trigger that puts every listed enemy into the Cinematic state the first time a Player-tagged
 * collider enters it. Enums for idle accents and group states sit alongside.
 */
using UnityEngine;

public enum EnemyIdleAccentStates
{
        Idle,
        Smoking,
        Newspaper,
        NosePicking,
        InLove,
        Sleeping,
        FixingPoster,
        ShowingNobel
}

public class EventTriggerEnemyCinematics : MonoBehaviour
{
    public bool IsActive;
    public EnemyControl[] Enemies;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player") && !IsActive)
        {
            for(int i = 0; i < Enemies.Length; i++)
            {
                Enemies[i].SetState(EnemyStates.Cinematic);
            }
            // Set after the loop, so later entries do nothing; nothing here clears it.
            IsActive = true;
        }
    }
}

public enum EnemyGroupStates
{
        Idle,
        Combat,
}
