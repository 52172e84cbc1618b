/*
 * Holds the settings for one slide: caption, image, display time, start and end position and
 * scale, and a sound name.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimaticSlide{

    public string caption;
    public Texture image;
    public float visibleTime;
    public Vector3 initialPosition;
    public Vector3 initialScale;
    public Vector3 endingPosition;
    public Vector3 endingScale;
    public string soundToPlay;

    public AnimaticSlide(){
        return;
    }

}
