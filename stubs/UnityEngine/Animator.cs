// Stand-in for the Unity engine's Animator: no state machine; it records the triggers, bools and speed the scripts set, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        /// <summary>Every trigger set while the animator was active and enabled, in order (nothing consumes them).</summary>
        [NonSerialized] public readonly List<string> Triggers = new List<string>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // As in the engine, parameters set on an inactive or disabled animator are not kept.
        public void SetTrigger(string name)
        {
            if (isActiveAndEnabled) Triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            if (isActiveAndEnabled) bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }
}
