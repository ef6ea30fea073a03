using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base trigger: invokes customEvent when a subclass calls DoAction, once only when disableAfter is
/// set.
/// </summary>
public class ActionTrigger : MonoBehaviour {

    /*    Determina se a Action sera realizada
     *    true:  habilitado
     *    false: desabilitado
     */
    public bool isEnabled = true;

    /*    Determina se a Action deixara de ser realizada apos primeira execucao
     *    true:  habilitado
     *    false: desabilitado
     */
    public bool disableAfter = true;
    public UnityEvent customEvent;

    /*    Chama executa evento customizado
     */
    protected void DoAction() {
        if ( !isEnabled ) {
            return;
        }

        customEvent.Invoke();

        // Disabled after invoking, so listeners that turn it back on with SetEnabled are
        // overwritten when disableAfter is set.
        if ( disableAfter ) {
            isEnabled = false;
        }

    }

    public virtual void SetEnabled( bool value ) {
        isEnabled = value;
    }
}
