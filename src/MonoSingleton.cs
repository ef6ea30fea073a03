using UnityEngine;

/// <summary>
/// This script is to use when you need to apply a singleton method in a MonoBehaviour class.
/// http://wiki.unity3d.com/index.php/Singleton
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
    /// <summary>
    /// Cached after the first lookup; the getter rescans the scene while it stays null.
    /// </summary>
    static T m_Instance = null; //T Type

    //Instance of the singleton, All public functions and var can be called by this.
    public static T instance {
        get {
            if(m_Instance == null) {
                // Returns null when no object of type T exists in the scene.
                m_Instance = FindObjectOfType(typeof(T)) as T;
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Every copy calls OnAwakeSingleton on the one instance found first, so with duplicates it may
    /// run more than once.
    /// </summary>
    void Awake() {
        //Forces the creation of the Singleton if is null
        instance.OnAwakeSingleton();
    }

    public virtual void OnAwakeSingleton() { }

    void OnApplicationQuit() {
        // Clears the cache on quit so a later lookup does not return a destroyed object.
        m_Instance = null;
    }

    protected virtual void OnDisable() { }
    protected virtual void OnDestroy() { }
}
