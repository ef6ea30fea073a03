/// <summary>
/// Base state for GenericFSMachine: parent is set by AddState, and each hook does nothing until
/// overridden.
/// </summary>
public class GenericFSMState<T> {

    public T parent;

    //----------------------------------------------------------

    public virtual void OnEnter() { }

    public virtual void OnExit() { }

    //----------------------------------------------------------

    public virtual void OnUpdate() { }

    public virtual void OnFixedUpdate() { }

    public virtual void OnLateUpdate() { }
}
