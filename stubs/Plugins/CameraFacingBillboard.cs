// Plain stand-in for the community plugin script CameraFacingBillboard that the game calls; own code written from its callers, not the original.
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    public void LateUpdate()
    {
        Camera cam = Camera.main;
        if (cam) transform.rotation = cam.transform.rotation;
    }
}
