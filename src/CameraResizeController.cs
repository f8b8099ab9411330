/*
 * On Awake, finds the background and main cameras by name and gives both the same orthographic
 * size. The size is chosen from the aspect ratio of Camera.main, or of the background camera when
 * there is no main camera, and that aspect is also stored in a static field.
 */
using UnityEngine;

public class CameraResizeController : MonoBehaviour
{
    private Camera bgCamera;

    private Camera mainCamera;

    public static float camAspect;

    private float phoneCamSize = 3.83f;
    private float tabletCamSize = 5.1f;

    void Awake()
    {
        bgCamera = GameObject.Find("Background Camera").GetComponent<Camera>();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        Camera cur;
        if (Camera.main)
        {
            cur = Camera.main;
        }
        else
        {
            cur = bgCamera;
        }

        camAspect = cur.aspect;

        // An aspect of 1.5 or wider, for example 16:9 at about 1.78, gets the phone size; 4:3 at
        // about 1.33 gets the tablet size.
        if (cur.aspect >= 1.5)
        {
            mainCamera.orthographicSize = phoneCamSize; 
            bgCamera.orthographicSize = phoneCamSize; 
        }
        else
        {
            mainCamera.orthographicSize = tabletCamSize;
            bgCamera.orthographicSize = tabletCamSize;
        }
    }
}
