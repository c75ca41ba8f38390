// Plain stand-in of the Unity engine's animation, sound and sprite components: an Animator driven
// by a controller of named states, legacy Animation, AudioSource (no sound device), SpriteRenderer.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Named states, each with a tag and a length in seconds, ways out when a parameter equals a
    /// value, and an optional next state taken when one pass ends. The first state is the entry.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal class State
        {
            public string name;
            public string tag;
            public float length;
            public string next;
            public List<KeyValuePair<string, int>> conditions = new List<KeyValuePair<string, int>>();
            public List<string> targets = new List<string>();
        }

        internal readonly List<State> states = new List<State>();

        internal void AddState(string name, string tag, float length, string next = null)
        {
            states.Add(new State { name = name, tag = tag, length = length, next = next });
        }

        internal void AddTransition(string from, string parameter, int value, string to)
        {
            State state = Get(from);
            state.conditions.Add(new KeyValuePair<string, int>(parameter, value));
            state.targets.Add(to);
        }

        internal State Get(string name) { return states.Find(s => s.name == name); }
    }

    public struct AnimatorStateInfo
    {
        internal string tag;

        public float normalizedTime { get; internal set; }

        public bool IsTag(string tag) { return this.tag == tag; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        Dictionary<string, int> parameters = new Dictionary<string, int>();
        RuntimeAnimatorController.State state;
        float time;

        internal string StateName { get { return Current?.name; } }

        RuntimeAnimatorController.State Current
        {
            get { return state ?? (state = runtimeAnimatorController?.states[0]); }
        }

        /// <summary>
        /// normalizedTime counts passes of the state, scaled by speed, and keeps growing past 1.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { tag = Current?.tag, normalizedTime = time };
        }

        public void Play(string stateName)
        {
            state = runtimeAnimatorController.Get(stateName);
            time = 0f;
        }

        public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        internal void Advance(float deltaTime)
        {
            if (Current == null)
            {
                return;
            }
            for (int i = 0; i < state.conditions.Count; i++)
            {
                int value;
                if (parameters.TryGetValue(state.conditions[i].Key, out value) && value == state.conditions[i].Value)
                {
                    Play(state.targets[i]);
                    return;
                }
            }
            time += deltaTime * speed / state.length;
            if (time >= 1f && state.next != null)
            {
                Play(state.next);
            }
        }
    }

    /// <summary>
    /// Legacy animation: only remembers the clip it plays.
    /// </summary>
    public class Animation : Behaviour
    {
        internal string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    /// <summary>
    /// No sound: a clip plays until its length has run at its pitch.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        float played;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            played = 0f;
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; }

        internal void Advance(float deltaTime)
        {
            played += deltaTime * pitch;
            isPlaying = isPlaying && played < clip.length;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
