/*
 * Every frame, copies the main camera's rotation (cached in Awake) onto this object.
 */
using UnityEngine;

public class FaceToCamera : MonoBehaviour
{
    private Camera cam;

    private void Awake()
    {
        cam = Camera.main;
    }

    void Update()
    {
        transform.rotation = cam.transform.rotation;
    }
}
