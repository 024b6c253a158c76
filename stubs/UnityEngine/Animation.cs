// Stand-in of the Unity engine, written for this game: the animation players. No animation clip
// or controller is shipped, so nothing moves; the Animator keeps the state that it was asked to
// play, its time, and its parameters, and its state machine behaviours hear of state changes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    /// <summary>A clip's playing state in an Animation.</summary>
    public class AnimationState
    {
        public bool enabled { get; set; }
        public float time { get; set; }
    }

    /// <summary>The old animation player: its clips' states and its wrap mode; it plays nothing.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        [field: SerializeField] public AnimationClip clip { get; set; }

        /// <summary>The state of the named clip, made on the first ask.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!m_States.TryGetValue(name, out state)) m_States[name] = state = new AnimationState();
                return state;
            }
        }

        [field: SerializeField] public WrapMode wrapMode { get; set; }

        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void CrossFade(string animation, float fadeLength = 0.3f) { }
        public void Stop() { }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_Time;

        public bool IsName(string name) { return name == m_Name || name == "Base Layer." + m_Name; }

        /// <summary>The time in the state over its length; with no clip a state lasts one second.</summary>
        public float normalizedTime { get { return m_Time; } }
    }

    /// <summary>A script that an animator's states call when they are entered and left.</summary>
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        readonly List<StateMachineBehaviour> m_Behaviours = new List<StateMachineBehaviour>();
        AnimatorStateInfo m_State = new AnimatorStateInfo { m_Name = "" };
        AnimatorStateInfo? m_Next;

        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return Get(name, 0); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }

        T Get<T>(string name, T defaultValue)
        {
            object value;
            return m_Parameters.TryGetValue(name, out value) && value is T ? (T)value : defaultValue;
        }

        public void SetLayerWeight(int layerIndex, float weight) { }

        /// <summary>No controller asset is shipped, so every state that is asked for counts as present.</summary>
        public bool HasState(int layerIndex, int stateID) { return true; }

        /// <summary>A fixed number for a state or parameter name (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) hash = (hash ^ c) * 16777619;
            return (int)hash;
        }

        /// <summary>The behaviour of that type on the animator's states, made on the first ask.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            var found = m_Behaviours.OfType<T>().FirstOrDefault();
            if (found == null)
            {
                found = (T)Activator.CreateInstance(typeof(T), true);
                m_Behaviours.Add(found);
            }
            return found;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return m_State; }

        /// <summary>
        /// The animator goes to the named state at its next update in the frame: the current state's
        /// OnStateExit and the new one's OnStateEnter are raised on its behaviours then.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            m_Next = new AnimatorStateInfo { m_Name = stateName, m_Time = Math.Max(0f, normalizedTime) };
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        /// <summary>The animator's update in the frame: a state asked for is entered, else the current one's time runs.</summary>
        internal void Advance(float deltaTime)
        {
            if (!enabled) return;
            if (m_Next == null)
            {
                if (m_State.m_Name.Length > 0) m_State.m_Time += deltaTime * speed;
                return;
            }
            var old = m_State;
            m_State = m_Next.Value;
            m_Next = null;
            foreach (var b in m_Behaviours.ToArray())
            {
                try
                {
                    if (old.m_Name.Length > 0) b.OnStateExit(this, old, 0);
                    b.OnStateEnter(this, m_State, 0);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
