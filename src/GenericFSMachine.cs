/*
 * Finite state machine on a MonoBehaviour. AddState creates one state per type, and states are
 * looked up by exact type. GoToState switches states, calling OnExit on the old one and OnEnter on
 * the new one. Update, FixedUpdate and LateUpdate are each forwarded to the current state.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GenericFSMachine<T, S> : MonoBehaviour where T : GenericFSMachine<T, S> where S : GenericFSMState<T> {

    protected S m_currentState;
    protected S m_previousState;
    protected List<GenericFSMState<T>> states = new List<GenericFSMState<T>>();

    //----------------------------------------------------------

    public S currentState { get { return m_currentState; } }
    public S previousState { get { return m_previousState; } }

    //----------------------------------------------------------

    public U GetState<U>() where U : S {
        // Matches the exact runtime type, so a subclass of U is not found; the result is null when
        // no such state was added.
        return (U)states.Find(o => o.GetType() == typeof(U));
    }

    //----------------------------------------------------------

    public void AddState<U>() where U : S {
        // A second AddState for the same type is ignored.
        if(GetState<U>() != null) return;
        S state = System.Activator.CreateInstance<U>();
        state.parent = this as T;
        states.Add(state);
    }

    //----------------------------------------------------------

    public void GoToState<U>() where U : S {
        U state = GetState<U>();
        if(state == null) { return; }
        // Going to the current state is a no-op, so OnExit and OnEnter do not fire.
        if(state == m_currentState) { return; }

        if(m_currentState != null) {
            m_previousState = m_currentState;
            m_previousState.OnExit();
        }
        m_currentState = state;
        m_currentState.OnEnter();
    }

    //----------------------------------------------------------

    protected virtual void Update() {
        m_currentState.OnUpdate();
    }

    protected virtual void FixedUpdate() {
        m_currentState.OnFixedUpdate();
    }

    protected virtual void LateUpdate() {
        m_currentState.OnLateUpdate();
    }
}
