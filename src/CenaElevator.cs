using UnityEngine;

public class CenaElevator : MonoBehaviour
{

    public SpriteRenderer background;
    public float start;
    public float speed = 0.3f;
    Vector2 offset = new Vector2(0, 0);
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Offset grows from game start, not from when this object appeared. The texture needs
        // Repeat wrap to scroll endlessly.
        offset.y = start + (Time.time * speed);
        // Reading material gives this renderer its own material copy, so other sprites are
        // unaffected.
        background.material.mainTextureOffset = offset;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
