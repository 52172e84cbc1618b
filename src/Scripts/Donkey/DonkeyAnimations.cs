/*
 * Drives the donkey character's legacy Animation component, found among this object's children.
 * Start assigns each named clip a layer and wrap mode. The CrossFade, IsPlaying, NormalizedTime
 * and Blend methods are thin wrappers for other scripts to call. DoLean tilts the animated model
 * from horizontal input. The jump helpers pick or mix clips by how far the character has fallen.
 */
using System;
using UnityEngine;

[Serializable]
public class DonkeyAnimations : MonoBehaviour
{
  private Animation anim;
  private Donkey donkey;
  private Transform trans;
  public Transform timerNeedle;
  public float maxLeanAngle;
  public float leanDampening;
  public DonkeyAnimations()
  {
    this.maxLeanAngle = 25f;
    this.leanDampening = 5f;
  }

  public virtual void Awake()
  {
    this.anim = (Animation) this.GetComponentInChildren(typeof (Animation));
    // The lean rotation is applied to the animated model's transform, not to this object's root.
    this.trans = this.anim.transform;
  }

  public virtual void Start()
  {
    this.donkey = (Donkey) this.GetComponent(typeof (Donkey));
    // Looping locomotion and airborne clips sit on layer 0. Landings play once on layer 5, and
    // takeoff, kicks and skids play once on layer 10, so the one-shot clips take weight over the
    // loops while they run.
    this.anim["idle"].layer = 0;
    this.anim["idle"].wrapMode = WrapMode.Loop;
    this.anim["run"].layer = 0;
    this.anim["run"].wrapMode = WrapMode.Loop;
    this.anim["jump-ascent"].layer = 0;
    this.anim["jump-ascent"].wrapMode = WrapMode.Loop;
    this.anim["jump-descent"].layer = 0;
    this.anim["jump-descent"].wrapMode = WrapMode.Loop;
    this.anim["jump-flailingDescent"].layer = 0;
    this.anim["jump-flailingDescent"].wrapMode = WrapMode.Loop;
    this.anim["jump-landing"].layer = 5;
    this.anim["jump-landing"].wrapMode = WrapMode.Once;
    this.anim["jump-hardLanding"].layer = 5;
    this.anim["jump-hardLanding"].wrapMode = WrapMode.Once;
    this.anim["jump-takeoff"].layer = 10;
    this.anim["jump-takeoff"].wrapMode = WrapMode.Once;
    this.anim["kick"].layer = 10;
    this.anim["kick"].wrapMode = WrapMode.Once;
    this.anim["kick-runningLeft"].layer = 10;
    this.anim["kick-runningLeft"].wrapMode = WrapMode.Once;
    this.anim["kick-runningRight"].layer = 10;
    this.anim["kick-runningRight"].wrapMode = WrapMode.Once;
    this.anim["run-skid"].layer = 10;
    this.anim["run-skid"].wrapMode = WrapMode.Once;
    this.anim.Play();
  }

  public virtual void LateUpdate()
  {
  }

  public virtual void DoLean()
  {
    // The target tilt is maxLeanAngle times the negated horizontal axis around local Z, so full
    // right input (1) gives -25 degrees. It eases toward that by deltaTime * 5 per frame, roughly
    // 0.08 at 60 fps, so the lean settles over several frames.
    this.trans.localRotation = Quaternion.Slerp(this.trans.localRotation, Quaternion.AngleAxis(this.maxLeanAngle * (Input.GetAxis("Horizontal") * -1f), Vector3.forward), Time.deltaTime * this.leanDampening);
  }

  public virtual void CrossFade(string animName, float crossFadeTime)
  {
    this.anim.CrossFade(animName, crossFadeTime);
  }

  public virtual bool IsPlaying(string animName)
  {
    return this.anim.IsPlaying(animName);
  }

  /// <summary>
  /// Throws if animName is not a clip on the Animation.
  /// </summary>
  public virtual float NormalizedTime(string animName)
  {
    return this.anim[animName].normalizedTime;
  }

  public virtual void BlendJumpDescent(float distanceFallen)
  {
    float minDistance = 1f;
    float maxDistance = 5f;
    // Under 1 unit uses only the normal descent and over 5 only the flailing one. In between, the
    // two clips get weights weight and 1 - weight, which add up to 1.
    if (distanceFallen < minDistance)
      this.anim.CrossFade("jump-descent", 0.1f);
    else if (distanceFallen > maxDistance)
    {
      this.anim.CrossFade("jump-flailingDescent", 0.1f);
    }
    else
    {
      float weight = Helpers.RemapRange(distanceFallen, minDistance, maxDistance, 0.0f, 1f);
      this.anim.Blend("jump-descent", 1f - weight, 0.1f);
      this.anim.Blend("jump-flailingDescent", weight, 0.1f);
    }
  }

  public virtual void BlendJumpLanding(float distanceFallen)
  {
    float minDistance = 2f;
    float maxDistance = 10f;
    // Landing uses a wider band of 2 to 10 units. Both landing clips are on layer 5, so SyncLayer
    // keeps the blended pair playing in step.
    if (distanceFallen < minDistance)
      this.anim.CrossFade("jump-landing", 0.1f);
    else if (distanceFallen > maxDistance)
    {
      this.anim.CrossFade("jump-hardLanding", 0.1f);
    }
    else
    {
      float weight = Helpers.RemapRange(distanceFallen, minDistance, maxDistance, 0.0f, 1f);
      this.anim.Blend("jump-landing", 1f - weight, 0.1f);
      this.anim.Blend("jump-hardLanding", weight, 0.1f);
      this.anim.SyncLayer(this.anim["jump-landing"].layer);
    }
  }

  public virtual void Main()
  {
  }
}
