// Stand-in for the Unity engine's AudioSource and AudioClip: nothing is heard; a source plays for its clip's length at its pitch, on the unscaled clock.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>For the host: a blank clip of the given length in seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        [NonSerialized] bool m_Main;
        [NonSerialized] float m_End;
        [NonSerialized] float m_PausedAt = -1f;

        /// <summary>Playing until the last clip started ends (the main clip never does while it loops); false while paused or disabled.</summary>
        public bool isPlaying => m_PausedAt < 0 && isActiveAndEnabled && (Time.realtime < m_End || m_Main && loop);

        public void Play()
        {
            if (m_PausedAt >= 0)
            {
                m_End += Time.realtime - m_PausedAt;
                m_PausedAt = -1f;
                return;
            }
            if (clip == null) return;
            m_Main = true;
            m_End = Math.Max(m_End, Time.realtime + clip.length / Math.Abs(pitch));
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) m_End = Math.Max(m_End, Time.realtime + clip.length / Math.Abs(pitch));
        }

        public void Pause()
        {
            if (m_PausedAt < 0) m_PausedAt = Time.realtime;
        }

        public void Stop()
        {
            m_Main = false;
            m_End = 0f;
            m_PausedAt = -1f;
        }

        /// <summary>A new object at the point with a source that plays the clip once and is destroyed when it ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length * Math.Max(Time.timeScale, 0.01f));
        }
    }
}
