/*
 * Writes the game's total score into this TextMesh every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreTextDisplay : MonoBehaviour
{
    private TextMesh textMesh;

    public void Start()
    {
        textMesh = (TextMesh)GetComponent(typeof(TextMesh));
    }

    public void Update()
    {
        // The "#,0" format groups digits by culture, so 1234567 shows as 1,234,567 under English
        // settings.
        if (ScoreKeeper.instance.scoresGame.total == 0)
            textMesh.text = "0";
        else
            textMesh.text = string.Format("{0:#,0}", ScoreKeeper.instance.scoresGame.total);
    }

    public void Main()
    {
    }
}
