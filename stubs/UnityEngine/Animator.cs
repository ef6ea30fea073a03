// Stand-in for the Unity engine's Animator and StateMachineBehaviour. It keeps parameters and the
// current state, whose normalized time runs with scaled time. No controller assets: the host declares
// states (with their length, the state that follows when one ends, and the state scripts bound to
// them) and which state a trigger or a true bool leads to, from any state or from a named one.
// Without that, parameters are only kept.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }

        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        class State
        {
            public string name, next;
            public float length;
            public StateMachineBehaviour[] scripts;
        }

        Dictionary<string, State> states = new Dictionary<string, State>();
        List<(string condition, string state, string from)> transitions = new List<(string, string, string)>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        List<string> triggers = new List<string>();
        State current, entry, queued;
        float queuedTime;
        bool switching;
        double enteredAt;

        /// <summary>Host: declares a state; the first declared is entered first.</summary>
        public void AddState(string name, float length = 1f, string next = null, params StateMachineBehaviour[] scripts)
        {
            states[name] = new State { name = name, length = length, next = next, scripts = scripts };
            if (entry == null) entry = states[name];
        }

        /// <summary>Host: a set trigger, or a bool turned true, of this name leads to the state, from any state or only from the one named.</summary>
        public void AddTransition(string condition, string state, string from = null) => transitions.Add((condition, state, from));

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>True for a bool set true, or a trigger set and not yet used, as in the engine.</summary>
        public bool GetBool(string name) => triggers.Contains(name) || parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name)) triggers.Add(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        public void Play(string stateName) => Play(stateName, -1, 0f);

        /// <summary>Makes the state current at once, from the given normalized time.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!states.ContainsKey(stateName)) states[stateName] = new State { name = stateName, length = 1f, scripts = new StateMachineBehaviour[0] };
            Switch(states[stateName], normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(current);

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        AnimatorStateInfo Info(State state) => state == null ? default : new AnimatorStateInfo
        {
            shortNameHash = StringToHash(state.name),
            normalizedTime = (float)((Engine.clock - enteredAt) / state.length),
            length = state.length,
        };

        /// <summary>A Play called from a state script while switching takes effect once the switch is done.</summary>
        void Switch(State state, float normalizedTime)
        {
            if (switching) { queued = state; queuedTime = normalizedTime; return; }
            switching = true;
            State old = current;
            if (old != null)
                foreach (StateMachineBehaviour script in old.scripts) script.OnStateExit(this, Info(old), 0);
            current = state;
            enteredAt = Engine.clock - normalizedTime * state.length;
            foreach (StateMachineBehaviour script in state.scripts) script.OnStateEnter(this, Info(state), 0);
            switching = false;
            if (queued == null) return;
            state = queued;
            queued = null;
            Switch(state, queuedTime);
        }

        /// <summary>The animator's step each frame: enter the first state, follow one transition, or move on from an ended state.</summary>
        internal void Tick()
        {
            if (current == null)
            {
                if (entry != null) Switch(entry, 0f);
                return;
            }
            foreach ((string condition, string target, string from) in transitions)
            {
                if ((from == null || from == current.name) && (triggers.Remove(condition) || (GetBool(condition) && current.name != target)))
                {
                    Play(target, 0, 0f);
                    return;
                }
            }
            if (current.next != null && GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) Play(current.next, 0, 0f);
        }

        internal void Copied()
        {
            parameters = new Dictionary<string, object>(parameters);
            states = new Dictionary<string, State>(states);
            current = null;
        }
    }
}
