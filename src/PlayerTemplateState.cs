/*
 * Overrides six IPlayerState hooks with empty bodies, so this state adds no behaviour of its own.
 */
using UnityEngine;

public class PlayerTemplateState : IPlayerState
{
    protected override void MyStart()
    {
    }

    protected override void MyCheckState()
    {
    }

    protected override void MyEnter()
    {
    }

    protected override void MyUpdate()
    {
    }

    protected override void MyFixedUpdate()
    {
    }

    protected override void MyLeave()
    {
    }
}
