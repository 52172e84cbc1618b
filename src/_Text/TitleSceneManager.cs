/*
 * Title-screen controller reached through the static use field. Menu items call its GoTo methods,
 * which either leave the scene for the game or the sandbox, or change the transform the main
 * camera glides toward. Awake must run first, because it sets use, caches the camera and picks the
 * main-menu target.
 */
using System;
using UnityEngine;

[Serializable]
public class TitleSceneManager : MonoBehaviour
{
    public static TitleSceneManager use;
    public float lerpSpeed = 5;
    public Transform cameraTargetMainMenu;
    public Transform cameraTargetOptionsCredits;
    public Transform cameraTargetHowTo;
    public Texture2D normalMenuItemTexture;
    public Texture2D rollOverMenuItemTexture;
    private Transform mainCamera;
    private Transform currentTarget;

    public void Awake()
    {
        use = this;
        mainCamera = Camera.main.transform;
        currentTarget = cameraTargetMainMenu;
    }

    public void GoToGame()
    {
        Application.LoadLevel("Animatics");
    }

    public void GoToSandbox()
    {
        Global.use.StartCoroutine_Auto(Global.use.FlowSandbox());
    }

    public void GoToMainMenu()
    {
        currentTarget = cameraTargetMainMenu;
    }

    public void GoToHowTo()
    {
        currentTarget = cameraTargetHowTo;
    }

    public void GoToOptions()
    {
        currentTarget = cameraTargetOptionsCredits;
    }

    public void LateUpdate()
    {
        // Each frame closes a fixed fraction of the remaining gap, so the camera eases in. At
        // speed 5 and 0.02 s frames it covers 10% per frame, and Lerp clamps any factor above 1 to
        // a snap.
        mainCamera.position =
            Vector3.Lerp(mainCamera.position, currentTarget.position, lerpSpeed*Time.deltaTime);
        mainCamera.rotation =
            Quaternion.Slerp(mainCamera.rotation, currentTarget.rotation, lerpSpeed*Time.deltaTime);
    }

    public void Main()
    {
    }
}
