/*
 * Shows the sandbox menu entry only while the sandbox can be entered, and starts the sandbox flow
 * on click. Availability is recomputed every frame: the game level must be streamable, and the
 * player must be a subscriber, a purchaser or on the standalone build.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuItemSandbox : MonoBehaviour
{
    public Renderer blankBar;
    private bool sandboxAvailable = false;

    public void Awake()
    {
        Component component = GetComponent(typeof(TextMesh));
    }

    public void Update()
    {
        Boolean flag = Application.CanStreamedLevelBeLoaded(Global.use.levelGame);
        // If the level cannot be loaded yet, the entry stays blocked whatever the account status.
        if (flag)
        {
            flag = Evvivan.use.profile.subscriber;
            if (!flag)
            {
                flag = Evvivan.use.profile.purchased;
            }
            if (!flag)
            {
                flag = Global.use.build == EnumBuildTarget.EvvivanStandalone;
            }
        }
        sandboxAvailable = flag;
        // Exactly one of the two shows: the blank bar when unavailable, this item when available.
        blankBar.renderer.enabled = !sandboxAvailable;
        renderer.enabled = sandboxAvailable;
    }

    public void OnMouseDown()
    {
        // A disabled renderer leaves the collider active, so this check is what blocks clicks
        // while unavailable.
        if (sandboxAvailable)
            TitleSceneManager.use.GoToSandbox();
    }

    public void OnMouseOver()
    {
        renderer.material.mainTexture = TitleSceneManager.use.rollOverMenuItemTexture;
    }

    public void OnMouseExit()
    {
        renderer.material.mainTexture = TitleSceneManager.use.normalMenuItemTexture;
    }

    public void OnDisable()
    {
        // Puts back the normal texture, so an item disabled while hovered doesn't come back
        // highlighted.
        renderer.material.mainTexture = TitleSceneManager.use.normalMenuItemTexture;
    }

    public void Main()
    {
    }
}
