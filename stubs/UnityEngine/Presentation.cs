// Stand-in for what the Unity engine draws or sounds, and for its UI, event system, video and events:
// each type keeps the values the game's scripts set and draws or plays nothing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// A fixed ratio in this stub, while Unity's Camera works out its aspect from the screen or
        /// target texture unless a script sets it.
        /// </summary>
        public float aspect = 16f / 9f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        Material m_material;

        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material { get => m_material ?? (m_material = new Material()); set => m_material = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public int sortingOrder;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        float m_volume = 1f;

        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float volume { get => m_volume; set => m_volume = Mathf.Clamp01(value); }

        public void Play() => isPlaying = clip != null;

        /// <summary>As in the engine: a "One shot audio" object at the point plays the clip and goes when it ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            var oneShot = new GameObject("One shot audio", typeof(AudioSource));
            oneShot.transform.position = position;
            var source = oneShot.GetComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(oneShot, clip != null ? clip.length : 0f);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the sphere in the Scene view while
        /// gizmos are on.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Named by the scripts' using directive only.</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        internal UnityEvent Copy()
        {
            var copy = new UnityEvent();
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float m_fillAmount = 1f;

        public Sprite sprite;
        public Sprite overrideSprite;
        public Color color = Color.white;
        public float fillAmount { get => m_fillAmount; set => m_fillAmount = Mathf.Clamp01(value); }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public Image image;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject firstSelectedGameObject;
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => current = this;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Prepared at once in this stub, while Unity's VideoPlayer prepares asynchronously and
        /// sets isPrepared only once preparation is done.
        /// </summary>
        public void Prepare() => isPrepared = true;

        public void Play() => isPrepared = isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
