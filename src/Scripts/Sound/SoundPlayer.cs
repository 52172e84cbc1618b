using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Sounds/Sound Player")]
public class SoundPlayer : MonoBehaviour
{
  public AudioSource defaultAudioSource;
  public float defaultVolume;
  public int maxSoundsPlaying;
  private int numberPlaying;
  public SoundEvent[] sounds;
  private Hashtable lookup;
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
    SoundEvent[] sounds1 = this.sounds;
    int num2 = (int) sounds1.Length;
    int index = 0;
    for (; index < num2; index = checked (index + 1))
      this.lookup[(object) sounds1[index].name] = (object) sounds1[index];
  }

  public virtual void Play(string name)
  {
    SoundPlayer soundPlayer = this;
    SoundPlayer self_ = this;
    ((MonoBehaviour) soundPlayer).StartCoroutine(self_.PlayInternal(name, !(bool) this.defaultAudioSource ? ((Component) this).transform : ((Component) this.defaultAudioSource).transform, Vector3.zero, this.defaultVolume));
  }

  public virtual void Play(string name, float volume)
  {
    SoundPlayer soundPlayer = this;
    SoundPlayer self_ = this;
    ((MonoBehaviour) soundPlayer).StartCoroutine(self_.PlayInternal(name, !(bool) this.defaultAudioSource ? ((Component) this).transform : ((Component) this.defaultAudioSource).transform, Vector3.zero, volume));
  }

  public virtual void Play(string name, AudioSource source)
  {
    SoundPlayer soundPlayer = this;
    ((MonoBehaviour) this).StartCoroutine(soundPlayer.PlayInternal(name, ((Component) source).transform, Vector3.zero, this.defaultVolume));
  }

  public virtual void Play(string name, AudioSource source, float volume)
  {
    SoundPlayer soundPlayer = this;
    ((MonoBehaviour) this).StartCoroutine(soundPlayer.PlayInternal(name, ((Component) source).transform, Vector3.zero, volume));
  }

  public virtual void Play(string name, Transform transform)
  {
    SoundPlayer soundPlayer = this;
    ((MonoBehaviour) this).StartCoroutine(soundPlayer.PlayInternal(name, transform, Vector3.zero, this.defaultVolume));
  }

  public virtual void Play(string name, Transform transform, float volume)
  {
    SoundPlayer soundPlayer = this;
    ((MonoBehaviour) this).StartCoroutine(soundPlayer.PlayInternal(name, transform, Vector3.zero, volume));
  }

  public virtual void Play(string name, Vector3 position)
  {
    SoundPlayer soundPlayer = this;
    ((MonoBehaviour) this).StartCoroutine(soundPlayer.PlayInternal(name, (Transform) null, position, this.defaultVolume));
  }

  public virtual void Play(string name, Vector3 position, float volume)
  {
    SoundPlayer soundPlayer = this;
    ((MonoBehaviour) this).StartCoroutine(soundPlayer.PlayInternal(name, (Transform) null, position, volume));
  }

  public virtual void StopAll()
  {
    IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object)this.currentlyPlaying);
    while (enumerator.MoveNext())
    {
      AudioSource current = (AudioSource) RuntimeServices.Coerce(enumerator.Current, typeof (AudioSource));
      if ((bool) current)
      {
        current.Stop();
        UnityRuntimeServices.Update(enumerator, (object) current);
      }
    }
  }

  private IEnumerator PlayInternal(string name, Transform transform, Vector3 position, float volume)
  {
    if (Global.instance.muteSound)
      yield break;
    SoundEvent soundEvent = (SoundEvent) RuntimeServices.Coerce(this.lookup[(object) name], typeof (SoundEvent));
    if (soundEvent == null)
    {
      Debug.LogWarning((object) RuntimeServices.op_Addition("Sound Player tried to play an unknown event: ", name), (UnityEngine.Object) this);
      yield break;
    }
    if (!soundEvent.CanBePlayed())
      yield break;
    if (!(this.numberPlaying < this.maxSoundsPlaying))
      yield break;
    AudioClip clip = soundEvent.GetClip();
    soundEvent.BeginPlay();
    this.numberPlaying = checked (this.numberPlaying + 1);
    if ((bool) transform)
      ((MonoBehaviour) this).StartCoroutine(this.PlayOneShot(transform, clip, volume));
    else
      ((MonoBehaviour) this).StartCoroutine(this.PlayClipAtPoint(clip, position, volume));
    yield return new WaitForSeconds(clip.length);
    soundEvent.EndPlay();
    this.numberPlaying = checked (this.numberPlaying - 1);
  }

  private IEnumerator PlayOneShot(Transform transform, AudioClip clip, float volume)
  {
    GameObject soundObject = new GameObject("SoundPlayer PlayOneShot");
    Helpers.SetParentAndPosition(soundObject.transform, transform);
    AudioSource source = (AudioSource) soundObject.AddComponent(typeof (AudioSource));
    source.clip = clip;
    source.volume = volume;
    source.Play();
    this.currentlyPlaying.Add((object) source);
    yield return new WaitForSeconds(clip.length);
    this.currentlyPlaying.Remove((object) source);
    UnityEngine.Object.Destroy((UnityEngine.Object) soundObject);
  }

  private IEnumerator PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
  {
    GameObject soundObject = new GameObject("SoundPlayer PlayClipAtPoint");
    soundObject.transform.position = position;
    AudioSource source = (AudioSource) soundObject.AddComponent(typeof (AudioSource));
    source.clip = clip;
    source.volume = volume;
    source.Play();
    this.currentlyPlaying.Add((object) source);
    yield return new WaitForSeconds(clip.length);
    this.currentlyPlaying.Remove((object) source);
    UnityEngine.Object.Destroy((UnityEngine.Object) soundObject);
  }

  public virtual void Main()
  {
  }
}
