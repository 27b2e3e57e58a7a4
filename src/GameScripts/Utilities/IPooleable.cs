/*
 * Exposes the Unity GameObject behind a pooled item, and a Reset method.
 */
using UnityEngine;

namespace GameScripts.Utilities
{   
    public interface IPooleable
    {
        GameObject Object { get; }
        void Reset();
    }
}
