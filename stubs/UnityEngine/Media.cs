// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio): cameras, renderers, particles,
// sprites, the animator and audio. Nothing is drawn or animated and no sound is made: an animator
// keeps the triggers set on it, an audio source prints what it starts playing and a playing sound
// that it pauses, resumes or stops, and clips, sprites and controllers are blank placeholders. Not
// Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main { get { return Engine.FindAll<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// The bounds in this stub are always a unit box centred on the transform's position,
        /// unlike Unity, which gives the box around the rendered mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Sprite : Object { }

    public class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { AnimationClip clip; return clips.TryGetValue(name, out clip) ? clip : null; }
            set { clips[name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        private readonly HashSet<int> triggers = new HashSet<int>();

        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// This stub always reports one layer, unlike Unity, which counts the controller's layers.
        /// </summary>
        public int layerCount { get { return 1; } }

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name) hash = hash * 31 + c;
            names[hash] = name;
            return hash;
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { triggers.Add(id); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { triggers.Remove(id); }

        /// <summary>Whether the trigger is set (for the host, as a parameter is read back in Unity).</summary>
        public bool GetBool(string name) { return triggers.Contains(StringToHash(name)); }
        public IEnumerable<string> Triggers { get { return triggers.Select(t => names[t]); } }

        /// <summary>
        /// This stub gives a blank state whatever was triggered, unlike Unity, which reports the
        /// layer's current state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        /// <summary>
        /// Play and Update do nothing in this stub, unlike Unity, where they switch and advance
        /// states.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { }
        public void Update(float deltaTime) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        private bool playing, paused;

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
            Print("(volume " + volume + ")");
        }

        public void Stop()
        {
            if (playing) Print("stopped");
            playing = paused = false;
        }

        public void Pause()
        {
            if (isPlaying) Print("paused");
            paused = true;
        }

        public void UnPause()
        {
            if (playing && paused) Print("resumed");
            paused = false;
        }

        private void Print(string change) { Console.WriteLine("[sound] " + (clip ? clip.name : "nothing") + " " + change); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// This stub stores any name and returns true, unlike Unity, which returns false for a
        /// parameter that is not exposed.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
