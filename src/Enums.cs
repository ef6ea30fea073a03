/*
 * State names for enemies and the player, and the kinds of attack; these enums hold no logic.
 */
using UnityEngine;

public enum EnemyStates
{
    Idle,
    IdleAccent,
    Walk,
    Chase,
    RunChase,
    Combat,
    RunAttack,
    Knockdown,
    Taunt,
    Death,
    Cinematic,
}

public enum PlayerStates
{
    Idle,
    Bored,
    Walking,
    Running,
    Jumping,

    Combat,
    KnockingDown,
    Death,

    Cinematic,

    SpecialOne,
    SpecialTwo,
    SpecialThree,
}

public enum AttackStates
{
    None, Ground, Combo, Air, Speed
}
