/*
 * Moves this layer by the camera's movement since the last frame, scaled by zDepth, and eases
 * toward that offset.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public float zDepth = 1.0f;

    private CameraController camController;
    private Camera cam;
    private Vector3 prevCamPos;
    private float parallaxScale = 1.0f;
    private float smoothing = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        cam = MonoSingleton<CameraController>.instance.camera;
        prevCamPos = cam.transform.position;
        // Because of the negation, the layer follows the camera in the same direction. If the
        // camera moves +2 with zDepth 0.5, the target is 1 unit ahead.
        parallaxScale = zDepth * -1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // While the camera holds lockParallax, this returns before prevCamPos is updated.
        if (MonoSingleton<CameraController>.instance.lockParallax)
            return;

        Vector3 parallax;
        parallax = new Vector3();
        parallax.x = (prevCamPos.x - cam.transform.position.x) * parallaxScale;
        parallax.y = (prevCamPos.y - cam.transform.position.y) * parallaxScale;

        Vector3 backgroundTargetPos = transform.position;
        backgroundTargetPos.x += parallax.x;
        backgroundTargetPos.y += parallax.y;

        // Only deltaTime*0.5 of the offset is applied, about 0.008 of it at 60 fps. The rest is
        // dropped, because prevCamPos is reset below.
        transform.position = Vector3.Lerp(transform.position, backgroundTargetPos, Time.deltaTime * smoothing);

        prevCamPos = cam.transform.position;
    }
}
