/*
 * Plays named SoundEvents on temporary AudioSources. Awake maps events by name. Each Play overload
 * starts PlayInternal, which checks global mute, the event's own limits and a cap on total sounds.
 * It then picks a clip and starts a coroutine that either parents a new source under a transform
 * or places it at a world position. After the clip's length, PlayInternal releases the event and
 * global counts, and the playback coroutine destroys its object. StopAll stops every source still
 * in the currently playing list.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Sounds/Sound Player")]
public class SoundPlayer : MonoBehaviour
{
  public AudioSource defaultAudioSource;
  public float defaultVolume;
  /// <summary>
  /// Cap on sounds started through this player at once, counted across all events.
  /// </summary>
  public int maxSoundsPlaying;
  private int numberPlaying;
  public SoundEvent[] sounds;
  private Hashtable lookup;
  /// <summary>
  /// Holds the AudioSources created by PlayOneShot and PlayClipAtPoint, each removed when its clip
  /// length has passed.
  /// </summary>
  private ArrayList currentlyPlaying;
  public SoundPlayer()
  {
    this.defaultVolume = 1f;
    this.maxSoundsPlaying = 20;
    this.numberPlaying = 0;
    this.lookup = new Hashtable();
    this.currentlyPlaying = new ArrayList();
  }

  public virtual void Awake()
  {
    foreach (SoundEvent sound in this.sounds)
      this.lookup[sound.name] = sound;
  }

  public virtual void Play(string name)
  {
    // Without a default AudioSource, sounds follow this object's transform.
    this.StartCoroutine(this.PlayInternal(name, !(bool) this.defaultAudioSource ? this.transform : this.defaultAudioSource.transform, Vector3.zero, this.defaultVolume));
  }

  public virtual void Play(string name, float volume)
  {
    this.StartCoroutine(this.PlayInternal(name, !(bool) this.defaultAudioSource ? this.transform : this.defaultAudioSource.transform, Vector3.zero, volume));
  }

  public virtual void Play(string name, AudioSource source)
  {
    this.StartCoroutine(this.PlayInternal(name, source.transform, Vector3.zero, this.defaultVolume));
  }

  public virtual void Play(string name, AudioSource source, float volume)
  {
    this.StartCoroutine(this.PlayInternal(name, source.transform, Vector3.zero, volume));
  }

  public virtual void Play(string name, Transform transform)
  {
    this.StartCoroutine(this.PlayInternal(name, transform, Vector3.zero, this.defaultVolume));
  }

  public virtual void Play(string name, Transform transform, float volume)
  {
    this.StartCoroutine(this.PlayInternal(name, transform, Vector3.zero, volume));
  }

  public virtual void Play(string name, Vector3 position)
  {
    // A null transform makes PlayInternal place the sound at this fixed world position instead of
    // following an object.
    this.StartCoroutine(this.PlayInternal(name, null, position, this.defaultVolume));
  }

  public virtual void Play(string name, Vector3 position, float volume)
  {
    this.StartCoroutine(this.PlayInternal(name, null, position, volume));
  }

  public virtual void StopAll()
  {
    foreach (AudioSource current in this.currentlyPlaying)
    {
      // Skips sources whose objects have already been destroyed.
      if ((bool) current)
        current.Stop();
    }
  }

  private IEnumerator PlayInternal(string name, Transform transform, Vector3 position, float volume)
  {
    if (Global.instance.muteSound)
      yield break;
    SoundEvent soundEvent = (SoundEvent) this.lookup[name];
    if (soundEvent == null)
    {
      Debug.LogWarning("Sound Player tried to play an unknown event: " + name, this);
      yield break;
    }
    // Checks run cheapest-first and leave all counters untouched when any of them refuses.
    if (!soundEvent.CanBePlayed())
      yield break;
    if (!(this.numberPlaying < this.maxSoundsPlaying))
      yield break;
    AudioClip clip = soundEvent.GetClip();
    if (clip == null)
      yield break;
    // BeginPlay relies on the clip that GetClip just stored.
    soundEvent.BeginPlay();
    this.numberPlaying = checked (this.numberPlaying + 1);
    if ((bool) transform)
      this.StartCoroutine(this.PlayOneShot(transform, clip, volume));
    else
      this.StartCoroutine(this.PlayClipAtPoint(clip, position, volume));
    // Counters are held for the full clip length, then released.
    yield return new WaitForSeconds(clip.length);
    soundEvent.EndPlay();
    this.numberPlaying = checked (this.numberPlaying - 1);
  }

  private IEnumerator PlayOneShot(Transform transform, AudioClip clip, float volume)
  {
    GameObject soundObject = new GameObject("SoundPlayer PlayOneShot");
    // Parenting keeps the sound moving with the given transform.
    Helpers.SetParentAndPosition(soundObject.transform, transform);
    AudioSource source = (AudioSource) soundObject.AddComponent(typeof (AudioSource));
    source.clip = clip;
    source.volume = volume;
    source.Play();
    this.currentlyPlaying.Add(source);
    yield return new WaitForSeconds(clip.length);
    this.currentlyPlaying.Remove(source);
    UnityEngine.Object.Destroy(soundObject);
  }

  private IEnumerator PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
  {
    GameObject soundObject = new GameObject("SoundPlayer PlayClipAtPoint");
    soundObject.transform.position = position;
    AudioSource source = (AudioSource) soundObject.AddComponent(typeof (AudioSource));
    source.clip = clip;
    source.volume = volume;
    source.Play();
    this.currentlyPlaying.Add(source);
    yield return new WaitForSeconds(clip.length);
    this.currentlyPlaying.Remove(source);
    UnityEngine.Object.Destroy(soundObject);
  }

  public virtual void Main()
  {
  }
}
