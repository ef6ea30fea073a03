/*
 * Holds a rectangle whose x and y are treated as its centre, and exposes its four edges and size
 * for the camera to clamp against.
 */
using UnityEngine;

[System.Serializable]
public class Bound : MonoBehaviour
{
    [SerializeField]
    public Rect rect;

    public float up { get { return rect.y + rect.height * 0.5f; } }
    public float down { get { return rect.y - rect.height * 0.5f; } }
    /// <summary>
    /// Left is x - width/2 and right is x + width/2: with x 0 and width 20 they are -10 and 10.
    /// </summary>
    public float left { get { return rect.x + rect.width * -0.5f; } }
    public float right { get { return rect.x - rect.width * -0.5f; } }
    public Vector2 size { get { return rect.size; } }
}
