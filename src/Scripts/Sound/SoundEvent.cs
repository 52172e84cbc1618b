/*
 * Tracks one named sound: its clip choices, how many copies play at once, and the earliest time it
 * may start again. GetClip must run before BeginPlay, because BeginPlay reads the chosen clip's
 * length; EndPlay undoes BeginPlay.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundEvent
{
  public string name;
  public int simultaneousLimit;
  private int numberPlaying;
  public float minimumOverlap;
  private float nextAllowedPlay;
  public AudioClip[] clips;
  private AudioClip currentClip;
  public SoundEvent()
  {
    this.simultaneousLimit = 1;
    this.numberPlaying = 0;
    this.minimumOverlap = 0.0f;
    this.nextAllowedPlay = 0.0f;
  }

  public virtual bool CanBePlayed()
  {
    // A limit of 0 allows play at any time, even before nextAllowedPlay. Otherwise there must be
    // fewer copies playing than the limit and the delay must have passed.
    if (this.simultaneousLimit == 0 || this.numberPlaying < this.simultaneousLimit && Time.time > this.nextAllowedPlay)
      return true;
    return false;
  }

  public virtual AudioClip GetClip()
  {
    if (this.clips.Length == 0)
      return null;
    // The upper bound is exclusive, so every clip index can be picked.
    this.currentClip = this.clips[UnityEngine.Random.Range(0, this.clips.Length)];
    return this.currentClip;
  }

  public virtual void BeginPlay()
  {
    this.numberPlaying = checked (this.numberPlaying + 1);
    // minimumOverlap is a fraction of clip length: a 2 s clip at 0.5 blocks restarts for 1 s.
    this.nextAllowedPlay = Time.time + this.currentClip.length * this.minimumOverlap;
  }

  public virtual void EndPlay()
  {
    this.numberPlaying = checked (this.numberPlaying - 1);
    this.currentClip = null;
  }

  public virtual void Main()
  {
  }
}
