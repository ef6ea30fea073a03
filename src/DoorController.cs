/*
 * Opens and closes a door by setting the Animator bool isOpen, leaving movement to the Animator's
 * transitions.
 */
using UnityEngine;

public class DoorController : MonoBehaviour
{
    private Animator m_animator;

    void Awake()
    {
        // Expects an Animator on this same object; Open and Close use this cached reference.
        m_animator = GetComponent<Animator>();
    }

    public void Open()
    {
        m_animator.SetBool("isOpen", true);
    }

    public void Close()
    {
        m_animator.SetBool("isOpen", false);
    }
}
