/*
 * Moves a Rigidbody2D either by a direction and speed or toward a target with separate x and y
 * speeds, and checks or flips facing.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class MovementController : MonoBehaviour {
    private Rigidbody2D m_rigidbody;

    [SerializeField] public float xSmooth = 1;
    [SerializeField] public float ySmooth = 0.25f;

    //----------------------------------------------------------

    void Awake() {
        m_rigidbody = GetComponent<Rigidbody2D>();
    }

    //----------------------------------------------------------

    public void Move(Vector3 dir, float velocity) {
        m_rigidbody.MovePosition(transform.position + dir * velocity * Time.deltaTime);
    }

    public void MoveTo(Vector3 _targetPos) {
        MoveTo(_targetPos, xSmooth, ySmooth);
    }

    public void MoveTo(Vector3 _targetPos, float _xSmooth, float _ySmooth) {
        Vector3 pos = new Vector3();
        pos.x = Mathf.MoveTowards(transform.position.x, _targetPos.x, Time.deltaTime * _xSmooth);
        // MoveTowards caps each axis step at deltaTime times its speed: xSmooth 1 at 0.02 s moves
        // at most 0.02 units.
        pos.y = Mathf.MoveTowards(transform.position.y, _targetPos.y, Time.deltaTime * _ySmooth);
        m_rigidbody.MovePosition(pos);
    }


    public bool IsFacing(Vector3 targetPosition) {
        float facingDir = Vector3.Dot(transform.right, (targetPosition - transform.position).normalized);
        // True only when the target lies ahead along transform.right; a target at this exact
        // position gives a dot of 0 and so false.
        return facingDir > 0 ? true : false;
    }

    public void Flip() {
        transform.Rotate(Vector3.up, 180);
    }
}
