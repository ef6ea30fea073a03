using UnityEngine;

/// <summary>
/// Slides the object left at speed units per second, frame-rate independent through deltaTime.
/// </summary>
public class FreudCinematics : MonoBehaviour
{
    public float speed;
    public void Movimento()
    {
        transform.position += Vector3.left * speed * Time.deltaTime;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Movimento();
    }
}
