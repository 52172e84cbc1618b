// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object { public float length; public WrapMode wrapMode; }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public int layer;
        public WrapMode wrapMode;
        public bool enabled;
        public float weight, time, speed = 1;
        public float length => clip == null ? 0 : clip.length;
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        [SerializeField] AnimationState[] states = new AnimationState[0];

        public AnimationState this[string name] => Array.Find(states, s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();
        public void AddClip(AnimationClip c, string name)
        {
            Array.Resize(ref states, states.Length + 1);
            states[^1] = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode };
        }
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string name)
        {
            var s = this[name];
            if (s == null) return false;
            foreach (var o in states) if (o != s && o.layer == s.layer) o.enabled = false;
            Blend(name, 1);
            return true;
        }
        /// <summary>
        /// Switches at once through Play and ignores fadeLength, unlike Unity, which fades the
        /// named state in over that time.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f) => Play(name);
        /// <summary>
        /// The weight jumps straight to targetWeight and fadeLength is ignored, whereas Unity
        /// blends toward the weight over fadeLength seconds.
        /// </summary>
        public void Blend(string name, float targetWeight = 1, float fadeLength = 0.3f)
        {
            var s = this[name];
            if (s == null) return;
            if (!s.enabled || s.wrapMode == WrapMode.ClampForever && s.time >= s.length) s.time = 0;
            s.enabled = true;
            s.weight = targetWeight;
        }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }
        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }
        /// <summary>
        /// Does nothing in this stub; Unity applies the current state of the enabled animations to
        /// the object at once.
        /// </summary>
        public void Sample() { }
        public void SyncLayer(int layer)
        {
            var f = Array.Find(states, s => s.enabled && s.layer == layer);
            if (f != null) foreach (var s in states) if (s.enabled && s.layer == layer) s.normalizedTime = f.normalizedTime;
        }
        internal static void Tick(float dt)
        {
            foreach (var a in Engine.Live<Animation>())
                if (a.enabled)
                    foreach (var s in a.states)
                    {
                        if (!s.enabled) continue;
                        s.time += dt * s.speed;
                        if (s.time < s.length) continue;
                        if (s.wrapMode <= WrapMode.Once) { s.enabled = false; s.time = 0; }
                        else if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
                    }
        }
    }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public static Action<AudioSource> played;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool on;
        float start;
        public bool isPlaying => on && clip != null && (loop || Time.time < start + clip.length);
        public void Play()
        {
            if (clip == null) return;
            on = true;
            start = Time.time;
            Console.WriteLine("SOUND: " + clip.name);
            played?.Invoke(this);
        }
        public void Stop() => on = false;
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { color = Color.white; }
        public Material(Material m)
        {
            name = m.name; mainTexture = m.mainTexture; mainTextureOffset = m.mainTextureOffset;
            colors = new Dictionary<string, Color>(m.colors);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string n, Color c) => colors[n] = c;
        public Color GetColor(string n) => colors.GetValueOrDefault(n);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material[] mats = new Material[0];
        bool own;
        public Material[] materials
        {
            get
            {
                if (!own) { own = true; mats = Array.ConvertAll(mats, m => m == null ? new Material() : new Material(m)); }
                return mats;
            }
        }
        public Material material
        {
            get { if (materials.Length == 0) mats = new[] { new Material() }; return mats[0]; }
            set { if (materials.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
    }

    public class TextMesh : Component
    {
        [SerializeField] string t;
        public string text
        {
            get => t;
            set { if (value != t) { t = value; Console.WriteLine("TEXT " + gameObject.name + ": " + value); } }
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEnergy, maxEnergy, minSize;
        /// <summary>
        /// Emit and ClearParticles do nothing in this stub, so no particle is ever made or removed,
        /// unlike Unity's emitter.
        /// </summary>
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { }
        public void ClearParticles() { }
    }

    public class Projector : Behaviour { }

    public class GUITexture : Behaviour { public Color color = new Color(.5f, .5f, .5f, .5f); }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free,
            zMotion = ConfigurableJointMotion.Free, angularXMotion = ConfigurableJointMotion.Free,
            angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
        public bool configuredInWorldSpace;
    }
}
