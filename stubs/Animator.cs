// Stand-in for Unity's Animator, its state machine behaviours and (host-facing, not Unity's API) the controller the host
// gives it: the engine and its animator controllers cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Float, int, bool and trigger parameters share one table, so a trigger reads as a bool.
    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        internal AnimatorController controller;
        internal AnimatorState current;
        float timeInState;

        public string State => current?.name;

        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out float v) ? v : 0;
        public void SetInteger(string name, int value) => SetFloat(name, value);
        public int GetInteger(string name) => (int)GetFloat(name);
        public void SetBool(string name, bool value) => SetFloat(name, value ? 1 : 0);
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);

        internal override void Cloned()
        {
            parameters = new Dictionary<string, float>(parameters);
            current = null;
        }

        // Once a frame after Update: enter the first state, or take the first ready transition, or update the state.
        internal void Step()
        {
            if (controller == null) return;
            AnimatorState from = current;
            AnimatorState.Transition t = from?.transitions.FirstOrDefault(tr => timeInState >= tr.after
                && (tr.trigger == null || GetBool(tr.trigger)) && (tr.when == null || tr.when(this)));
            timeInState += Time.deltaTime;
            if (from != null && t == null)
            {
                foreach (StateMachineBehaviour b in from.behaviours) Host.Guard(() => b.OnStateUpdate(this, default, 0));
                return;
            }
            if (t?.trigger != null) ResetTrigger(t.trigger);
            if (from != null)
                foreach (StateMachineBehaviour b in from.behaviours) Host.Guard(() => b.OnStateExit(this, default, 0));
            current = t?.target ?? controller.states[0];
            timeInState = 0;
            foreach (StateMachineBehaviour b in current.behaviours) Host.Guard(() => b.OnStateEnter(this, default, 0));
        }
    }

    // Host-facing: the states of an animator controller and their transitions; the first state is the default.
    public class AnimatorController
    {
        internal readonly List<AnimatorState> states = new List<AnimatorState>();

        public AnimatorState State(string name, params StateMachineBehaviour[] behaviours)
        {
            var s = new AnimatorState { name = name, behaviours = behaviours };
            states.Add(s);
            return s;
        }
    }

    public class AnimatorState
    {
        internal string name;
        internal StateMachineBehaviour[] behaviours;
        internal readonly List<Transition> transitions = new List<Transition>();

        internal class Transition
        {
            internal AnimatorState target;
            internal string trigger;
            internal Func<Animator, bool> when;
            internal float after;
        }

        // A transition to target once the state has lasted `after` seconds and the trigger (consumed) and condition hold.
        public AnimatorState To(AnimatorState target, string trigger = null, Func<Animator, bool> when = null, float after = 0)
        {
            transitions.Add(new Transition { target = target, trigger = trigger, when = when, after = after });
            return this;
        }
    }
}
