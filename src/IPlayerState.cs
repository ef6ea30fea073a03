/*
 * Base for the player's state components, which share one PlayerControl and its State field on the
 * same GameObject. Each unpaused frame, an inactive component may request its own state through
 * MyCheckState. CheckState then compares PlayerControl's State with MyState to call Enter or
 * Leave. While a component is active, MyUpdate and MyFixedUpdate run each frame and each physics
 * step.
 */
using UnityEngine;

public abstract class IPlayerState : MonoBehaviour {

    public bool IsActive;
    protected PlayerStates MyState;
    protected PlayerControl Player;
    protected Animator MyAnimator;
    private AudioManager MyAudioManager;

    private void Start() {
        Player = GetComponent<PlayerControl>();
        MyAnimator = GetComponent<Animator>();
        MyAudioManager = GetComponent<AudioManager>();
        MyStart();
    }

    protected abstract void MyStart();

    private void CheckState() {

        if (!IsActive) {
            MyCheckState();
        }

        // This runs right after MyCheckState, so a state requested there is entered in the same
        // frame.
        if (!IsActive && Player.State == MyState) {
            IsActive = true;
            Enter();
        }

        else if (IsActive && Player.State != MyState) {
            IsActive = false;
            Leave();
        }
    }

    protected abstract void MyCheckState();

    public void Enter() {
        MyEnter();
    }

    protected abstract void MyEnter();

    private void Update() {
        if (Time.timeScale > 0) {
            CheckState();
            if (IsActive) {
                MyUpdate();
            }
        }
    }

    protected abstract void MyUpdate();

    private void FixedUpdate() {
        if (Time.timeScale > 0 && IsActive) {
            MyFixedUpdate();
        }
    }

    protected abstract void MyFixedUpdate();

    private void Leave() {
        MyLeave();
    }

    protected abstract void MyLeave();

    public void PlayAudio(string name, bool isLooping) {
        MyAudioManager.Play(name, isLooping);
    }
}
