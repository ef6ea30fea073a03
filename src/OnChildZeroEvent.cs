using UnityEngine;

/// <summary>
/// Fires once the target has no children left, such as after every spawned enemy under it is
/// destroyed.
/// </summary>
public class OnChildZeroEvent : ActionTrigger {

    /*    
     *    Determina o objeto que estara sendo monitorado
     *
     *    Se o target nao for definido na unity, o objeto a
     *    qual este script sera conectado sera atribuido.
     *    
     */
    public Transform target;

    /* Executado antes da atualizacao
     * do primeito frame
     */
    void Start() {
        if ( target == null ) {
            target = this.transform;
        }
    }

    /* Executado a cada frame enquanto
     * o objeto estiver vivo.
     */
    void Update() {
        // Destroy takes effect at the end of the frame, so childCount drops one frame after the
        // last child is destroyed.
        if ( this.enabled && target.childCount <= 0 ) {
            DoAction();
                
        }
    }
}
