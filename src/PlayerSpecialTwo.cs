/*
 * Special dash attack paid for with a meter shown on the HUD. From Idle, pressing Special with a
 * full bar starts draining the bar and requests the state. Entering locks moves and makes the
 * player invincible, and StartAttack and FinishAttack mark the start and end of the dash. In
 * between, each frame pushes the player forward through PlayerControl's TranslateComposite.
 * Physical collisions during the dash damage and knock down enemies, while walls or the camera
 * stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSpecialTwo : IPlayerState {

    public bool IsAttacking;

    public float Speed = 5f;
    public float Damage = 100;
    public float BreakSpeed = 10;

    [Header("Prefabs")]
    public GameObject HitEffect;

    private Rigidbody2D MyBody;

    private Animator AttackAnimator;

    private bool ShouldPushOnBreak;

    public Image scienceBar; // BARRA DE CIÊNCIA
    public Animator barraEspecial;


    protected override void MyStart() {
        MyState = PlayerStates.SpecialTwo;

        MyBody = GetComponent<Rigidbody2D>();

        AttackAnimator = transform.GetChild(1).GetComponent<Animator>();



        // Takes the second Image and the first Animator under the HPBar object, so the HUD
        // hierarchy order matters.
        scienceBar = GameObject.Find("HPBar").GetComponentsInChildren<Image>()[1];

        barraEspecial = GameObject.Find("HPBar").GetComponentsInChildren<Animator>()[0];

        CheckScienceBar();
    }


    public void CheckScienceBar() {
        // Loads the saved meter value.
        scienceBar.fillAmount = PlayerPrefsManager.GET_ScienceBar();
    }

    protected override void MyCheckState() {
        switch (Player.State) {
            case PlayerStates.Idle:
                if (Input.GetButtonDown("Special") && (scienceBar.fillAmount >= 1)) {

                    // ZERANDO A BARRA E CHAMANDO O ESPECIAL
                    StartCoroutine("ZerarEspecial");
                    barraEspecial.Play("BarraEspecialVazia");

                    Player.SetState(MyState);
                }
                break;
        }
    }


    IEnumerator ZerarEspecial() {


        // The bar drains in 101 steps of 0.01, each at least one frame apart, before the saved
        // value is set to 0.
        for (int i = 0; i <= 100; i++)
        {

            scienceBar.fillAmount -= 0.01f;

            yield return new WaitForSeconds(0.01f);

            Debug.Log("ZERANDO");
        }
        PlayerPrefsManager.SET_ScienceBar(0);
    }

    protected override void MyEnter() {
        // Speed sets the dash pace, because PlayerControl caps each move at CurrentSpeed times the
        // step time.
        Player.CurrentSpeed = Speed;
        IsAttacking = false;
        ShouldPushOnBreak = true;
        Player.LockMoves();
        Player.MakeInvincible();
        MyAnimator.SetTrigger("SpecialAttack");
    }

    protected override void MyUpdate() {
        if (IsAttacking) {
            // PlayerControl.Move applies this push even while moves are locked.
            Player.TranslateComposite += new Vector3(Player.HorizontalDirection, 0);
        }
    }

    protected override void MyFixedUpdate() {
    }

    protected override void MyLeave() {
        Player.MakeNotInvincible();
    }

    public void StartAttack() {
        IsAttacking = true;
    }

    public void FinishAttack() {
        IsAttacking = false;
        // The closing shove is skipped once the dash has hit a wall or the camera.
        if (ShouldPushOnBreak) {
            MyBody.velocity = new Vector2(Player.HorizontalDirection, 0) * BreakSpeed;
        }
        // Moves are unlocked first because SetState drops requests while locked.
        Player.UnlockMoves();
        Player.SetState(PlayerStates.Idle);
    }

    private void OnCollisionEnter2D(Collision2D collision) {

        if (IsActive && IsAttacking) {

            if (collision.gameObject.tag.Equals("Enemy")) {

                var hurtbox = collision.gameObject.GetComponent<IHealth>();

                if (hurtbox != null) {

                    if (hurtbox.isHittable) {
                        hurtbox.ReceiveDamage(Damage);
                    }
                }

                var enemy = collision.gameObject.GetComponent<EnemyControl>();

                if (enemy != null) {
                    var knockdown = collision.gameObject.GetComponent<EnemyKnockdown>();

                    if (knockdown != null) {
                        knockdown.Knockdown(transform.position);
                    }

                    // Enemies with EnemyControl are knocked down and damaged without an IsHittable
                    // check.
                    enemy.Damage(Damage);
                }

                Instantiate(HitEffect, collision.gameObject.transform.position, Quaternion.identity);
            }

            if (collision.gameObject.tag.Equals("Walls") || collision.gameObject.tag.Equals("MainCamera")) {

                // Zero speed stops the TranslateComposite push for the rest of the dash.
                Player.CurrentSpeed = 0;
                ShouldPushOnBreak = false;

                Debug.Log("PARANDO O ESPECIAL");
            }
        }
    }
}
