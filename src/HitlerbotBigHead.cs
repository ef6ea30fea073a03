/*
 * While stepping, moves along world x at velocity units per second, where positive values move
 * right. StepStart begins the movement; StopStep ends it and shakes the camera through the
 * CameraController singleton.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class HitlerbotBigHead : MonoBehaviour
{
    bool canMove;

    public int velocity=1;

    public void StartStep()
    {
        canMove = true;
    }

    void StopStep()
    {
        canMove = false;
        MonoSingleton<CameraController>.instance.Shake(0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            Vector3 pos = transform.position;
            pos.x += velocity * Time.deltaTime;
            transform.position = pos;
        }
    }
}
