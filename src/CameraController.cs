/*
 * Makes the camera follow a target, which defaults to the Player-tagged object, with smoothing and
 * clamping to a Bound, and eases its orthographic size toward a requested value. In each frame,
 * Update first steps the size, then recomputes the viewport half-extents and edges, then resizes
 * the side colliders. LateUpdate then moves toward the target, or toward LockPosition while
 * IsLocked is set, and clamps using that fresh viewport. Shake sets an animator bool for a set
 * time, and Parallax reads lockParallax to decide whether to move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoSingleton<CameraController>
{
    #region Fields
    private Camera m_camera;
    public Camera camera { get { return m_camera; }}
    private Animator cameraAnimator;
    #endregion

    #region Target
    public GameObject m_target;
    /// <summary>
    /// LateUpdate follows the new target from the next frame on, with smoothing, so the change is
    /// not a jump.
    /// </summary>
    public void SetTarget( GameObject _target )
    {
        m_target = _target;
    }
    #endregion

    #region Bound
    public Bound m_bound;
    /// <summary>
    /// Switches the clamp region only if the object carries a Bound. Otherwise the current bound
    /// stays.
    /// </summary>
    private void SetBound( GameObject _obj )
    {
        var bound = _obj.GetComponent<Bound>();
        if ( bound != null )
        {
            m_bound = bound;
        }
    }
    #endregion

    #region Viewport
    /// <summary>
    /// Cached half-extents and world-space edges of the orthographic camera. Init must run first
    /// because it stores the camera that UpdateViewport reads.
    /// </summary>
    public struct Viewport
    {
        Camera targetCamera;
        public float halfHeight;
        public float halfWidth;
        public float xMinViewport;
        public float xMaxViewport;
        public float yMinViewport;
        public float yMaxViewport;

        public void Init( Camera target )
        {
            targetCamera = target;
            UpdateViewport();
        }

        public void UpdateViewport()
        {
            halfHeight = targetCamera.orthographicSize;
            // Half the width comes from the aspect ratio: a size of 5 with a 16:9 aspect gives a
            // halfWidth of about 8.89.
            halfWidth = halfHeight * targetCamera.aspect;
            xMinViewport = targetCamera.transform.position.x - halfWidth;
            xMaxViewport = targetCamera.transform.position.x + halfWidth;
            yMinViewport = targetCamera.transform.position.y - halfHeight;
            yMaxViewport = targetCamera.transform.position.y + halfHeight;
        }
    }
    #endregion

    public bool lockParallax = true;
    // Set by CameraLock: while locked the camera holds LockPosition instead of following its target.
    public bool IsLocked;
    public Vector3 LockPosition;
    public Viewport viewport = new Viewport();
    public float smoothZoom = 2;

    /// <summary>
    /// The size UpdateOrtoSize eases toward, at smoothZoom units per second.
    /// </summary>
    private float targetOrtoSize;
    private BoxCollider2D[] colliders;

    #region Unity Method
    private void Awake()
    {
        // The Camera sits on a child, so this object's transform is what MoveTo moves. The child's
        // Animator is the one Shake drives.
        m_camera = GetComponentInChildren<Camera>();
        cameraAnimator = m_camera.GetComponent<Animator>();
        if ( m_bound == null )
        {
            // Falls back to the first Bound found in the scene. If there is none, MoveTo and
            // UpdateOrtoSize skip clamping.
            m_bound = FindObjectOfType<Bound>();
        }

        if ( m_target == null )
        {
            m_target = GameObject.FindGameObjectWithTag( "Player" );
        }

        // Every BoxCollider2D on this object is treated as a side wall of the view.
        // UpdateColliders sizes and places them.
        colliders = GetComponents<BoxCollider2D>();
        UpdateColliders();
    }

    // Use this for initialization
    void Start()
    {
        viewport.Init( m_camera );

        SetOrtoSize( m_camera.orthographicSize );
        if ( m_target != null )
        {
            MoveTo( m_target.transform.position, false );
        }
        // Parallax reads this flag every Update and does nothing while it is true.
        lockParallax = false;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateOrtoSize();
        viewport.UpdateViewport();
        UpdateColliders();
    }

    private void LateUpdate()
    {
        if ( m_target != null )
        {
            // Runs in LateUpdate so the target has finished moving this frame before the camera
            // follows it.
            MoveTo( IsLocked ? LockPosition : m_target.transform.position, true );
        }

    }
    #endregion

    private void MoveTo( Vector3 pos, bool smooth )
    {
        if ( m_bound != null )
        {
            // Clamps the centre so the view's edges stay inside the bound. For example, a bound
            // from -10 to 10 with halfWidth 4 keeps x within [-6, 6].
            pos.x = Mathf.Clamp( pos.x, m_bound.left + viewport.halfWidth, m_bound.right - viewport.halfWidth );
            pos.y = Mathf.Clamp( pos.y, m_bound.down + viewport.halfHeight, m_bound.up - viewport.halfHeight );
        }
        // Snaps to a 0.01 grid plus half a step: 3.14159 becomes 3.14 + 0.005 = 3.145.
        pos.x = Mathf.Round( pos.x * 100 ) / 100 + 0.005f;
        pos.y = Mathf.Round( pos.y * 100 ) / 100 + 0.005f;
        // A smoothed move covers deltaTime*5 of the remaining distance each frame, which is 20% at
        // 25 fps. The target was already clamped, so the camera approaches the clamped point.
        transform.position = smooth ? Vector3.Lerp( transform.position, pos, Time.deltaTime * 5 ) : pos;
    }

    #region Effect
    public void Shake( float duration )
    {
        // Stops every coroutine on this component, so a new shake restarts the timer instead of an
        // earlier one clearing isShaking too soon.
        StopAllCoroutines();
        StartCoroutine( ShakeCoroutine( duration ) );
    }

    private IEnumerator ShakeCoroutine( float duration )
    {
        cameraAnimator.SetBool("isShaking",true);
        yield return new WaitForSeconds( duration );
        cameraAnimator.SetBool("isShaking",false);
    }
    #endregion

    #region OrtoSize
    public void SetOrtoSize( float size )
    {
        targetOrtoSize = size;
    }
    private void UpdateOrtoSize()
    {
        if ( m_camera.orthographicSize != targetOrtoSize )
        {
            // Moves at most deltaTime*smoothZoom per frame: with smoothZoom 2 at 60 fps, that is
            // about 0.033 units.
            m_camera.orthographicSize = Mathf.MoveTowards( m_camera.orthographicSize, targetOrtoSize, Time.deltaTime * smoothZoom );
            // Capped at half the bound height so the view never shows beyond its top and bottom;
            // without a bound it is not capped.
            if ( m_bound != null )
            {
                m_camera.orthographicSize = Mathf.Clamp( m_camera.orthographicSize, 0f, m_bound.size.y * 0.5f );
            }
        }
    }
    #endregion

    #region Colliders
    private void UpdateColliders()
    {
        // Index 0 is placed to the right of the view and every other collider to the left. Each
        // one is as tall as the view, and its inner edge sits on the view's edge: with halfWidth 8
        // and a collider width of 2, the offset x is 9 or -9.
        for ( int i = 0; i < colliders.Length; ++i )
        {
            var size = colliders[i].size;
            size.y = viewport.halfHeight * 2;
            colliders[i].size = size;
            var offset = colliders[i].offset;
            offset.x = ( viewport.halfWidth + colliders[i].size.x * 0.5f ) * ( i == 0 ? 1 : -1 );
            colliders[i].offset = offset;
        }
    }


    #endregion

    #region Collider resolve
    private void OnCollisionEnter2D( Collision2D collision )
    {
        // Only Player-tagged objects keep colliding with these walls. Any other object is exempted
        // from all of them after its first contact.
        if ( !collision.gameObject.tag.Equals( "Player" ) )
        {
            // Every edge collider on this object ignores non-player collisions.
            foreach ( var edge in colliders )
            {
                Physics2D.IgnoreCollision( collision.collider, edge );
            }
        }
    }
    #endregion

    public bool IsInsideViewport(Vector3 pos, Vector3 boundSize)
    {
        // True when any part of a box centred at pos, with the given size, lies inside the camera
        // frustum.
        var planes = GeometryUtility.CalculateFrustumPlanes(m_camera);
        var bounds = new Bounds(pos, boundSize);
        return GeometryUtility.TestPlanesAABB(planes, bounds);
    }
}
