/*
 * Scrolls child objects across a rectangular area and wraps each one to the opposite side when it
 * leaves. Awake gathers the AnimatedWidowObject components once. Update then moves each one by its
 * velocity in local space. When an object is outside the half-size extents around this transform,
 * Update clamps it back inside, optionally shifts its y by a random amount, and mirrors its x.
 */
using UnityEngine;

public class AnimatedWindow : MonoBehaviour
{
    [System.Serializable]
    public struct AnimatedWindowBoundary
    {
        public Rect rect;
        public float Left
        {
            get
            {
                return rect.position.x - rect.width * 0.5f;
            }
        }

        public float Right
        {
            get
            {
                return rect.position.x + rect.width * 0.5f;
            }
        }

        public float Up
        {
            get
            {
                return rect.width * 0.5f;
            }
        }

        public float Down
        {
            get
            {
                return -rect.width * 0.5f;
            }
        }
        public Vector2 Position
        {
            get
            {
                return rect.position;
            }

            set
            {
                // Stores the corner so that the rect is centred on the given point, while the
                // getter returns that corner: setting (10, 5) with size (4, 2) stores and returns
                // (8, 4).
                rect.position = (value - rect.size * 0.5f);
            }
        }

        public Vector2 Size
        {
            get
            {
                return rect.size;
            }
        }
        public Vector2 Extents
        {
            get
            {
                return new Vector2(rect.width * 0.5f, rect.height * 0.5f);
            }
        }

        public bool Contains(Vector2 point)
        {
            return rect.Contains(point);
        }
    }

    [SerializeField]
    public AnimatedWindowBoundary boundary;

    public AnimatedWidowObject[] animatedObjects;

    private void Awake()
    {
        // Collected once, so children added later are not animated; the search also includes this
        // GameObject itself.
        animatedObjects = GetComponentsInChildren<AnimatedWidowObject>();
    }

    private void Update()
    {
        boundary.Position = transform.position;
        foreach (var animatedObj in animatedObjects)
        {
            // Unity's null comparison also skips entries whose objects were destroyed after Awake.
            if (animatedObj != null)
            {
                var pos = animatedObj.transform.localPosition;
                pos += (Vector3)animatedObj.velocity * Time.deltaTime;
                // Tests the position from before this frame's step, so an object is wrapped one
                // frame after it crosses.
                if (IsObjOutsideBoundary(animatedObj.transform))
                {
                    // reset y
                    if (animatedObj.randomizeY)
                    {
                        pos.y += Random.Range(-animatedObj.randomYRange, animatedObj.randomYRange);
                    }

                    // reset x
                    pos.x = Mathf.Clamp(pos.x, -boundary.Extents.x, boundary.Extents.x);
                    pos.y = Mathf.Clamp(pos.y, -boundary.Extents.y, boundary.Extents.y);
                    // Mirroring the clamped x sends the object to the opposite edge: with
                    // extents.x 5, x 5.3 clamps to 5 and becomes -5.
                    pos.x *= -1;
                }
                animatedObj.transform.localPosition = pos;
            }
        }
    }

    private bool IsObjOutsideBoundary(Transform other)
    {
        bool left = other.localPosition.x < -boundary.Extents.x;
        bool right = other.localPosition.x > boundary.Extents.x;
        bool top = other.localPosition.y > boundary.Extents.y;
        bool bottom = other.localPosition.y < -boundary.Extents.y;

        return left || right || top || bottom;
    }
}
