/*
 * Draws the version each GUI pass as gameVersion.assetServerVersion-versionID, such as "1.2-7".
 */
using System;
using UnityEngine;

[Serializable]
public class ShowVersion : MonoBehaviour
{
    public void OnGUI()
    {
        GUILayout.Label(
            Global.use.gameVersion + "." + Global.use.assetServerVersion + "-" + Evvivan.instance.versionID);
    }

    public void Main()
    {
    }
}
