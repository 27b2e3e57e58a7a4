// Stand-in for the Unity engine's ParticleSystem: its play state only; no particles are simulated.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] bool m_Playing;

        public bool isPlaying => m_Playing;
        public bool isStopped => !m_Playing;

        public void Play() => m_Playing = true;
        public void Stop() => m_Playing = false;

        /// <summary>A burst of particles; it does not start the system playing.</summary>
        public void Emit(int count) { }
    }
}
