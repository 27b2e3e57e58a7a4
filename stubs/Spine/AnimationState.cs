// Stand-in for the Spine runtime's animations and AnimationState: tracks of entries that advance in time and raise start, event and complete.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public readonly string name;
        /// <summary>Seconds; shared by every skeleton of the same data, as in Spine.</summary>
        public float duration;
        internal readonly List<Event> events = new List<Event>();

        internal Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }

    public class EventData
    {
        public readonly string name;

        internal EventData(string name) => this.name = name;
    }

    /// <summary>An event key of an animation: its data and its time in the animation.</summary>
    public class Event
    {
        public readonly EventData Data;
        internal readonly float time;

        internal Event(EventData data, float time)
        {
            Data = data;
            this.time = time;
        }
    }

    public class AnimationStateData
    {
        public readonly SkeletonData SkeletonData;

        internal AnimationStateData(SkeletonData skeletonData) => SkeletonData = skeletonData;
    }

    public class TrackEntry
    {
        public readonly int trackIndex;
        public readonly Animation animation;
        public float TimeScale = 1;
        internal readonly bool loop;
        /// <summary>Seconds played. For a queued entry, delay is the previous entry's track time at which it starts; for a current one, time still to wait.</summary>
        internal float trackTime, delay;
        internal TrackEntry next;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            this.trackIndex = trackIndex;
            this.animation = animation;
            this.loop = loop;
        }
    }

    public class AnimationState
    {
        public readonly AnimationStateData Data;
        public float TimeScale = 1;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event Action<TrackEntry> Start, Complete;
        public event Action<TrackEntry, Event> Event;

        internal AnimationState(AnimationStateData data) => Data = data;

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        /// <summary>Replaces the track's entry and anything queued after it.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = NewEntry(trackIndex, animationName, loop);
            SetCurrent(entry);
            return entry;
        }

        /// <summary>Queues after the last entry of the track; a delay of 0 or less counts from the end of that entry (its current loop, if it loops).</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = NewEntry(trackIndex, animationName, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                entry.delay = delay;
                SetCurrent(entry);
                return entry;
            }
            while (last.next != null) last = last.next;
            if (delay <= 0)
            {
                float d = last.animation.duration;
                delay += last.loop && d > 0 ? d * (1 + (int)(last.trackTime / d)) : Math.Max(d, last.trackTime);
            }
            entry.delay = delay;
            last.next = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < tracks.Count) tracks[trackIndex] = null;
        }

        public void ClearTracks() => tracks.Clear();

        /// <summary>Advances every track; handlers may set or clear any track while they are called.</summary>
        internal void Update(float delta)
        {
            foreach (TrackEntry entry in tracks.ToArray())
            {
                if (entry != null && IsCurrent(entry)) Advance(entry, delta * TimeScale * entry.TimeScale);
            }
        }

        TrackEntry NewEntry(int trackIndex, string animationName, bool loop) =>
            new TrackEntry(trackIndex, Data.SkeletonData.FindAnimation(animationName)
                ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName)), loop);

        void SetCurrent(TrackEntry entry)
        {
            while (tracks.Count <= entry.trackIndex) tracks.Add(null);
            tracks[entry.trackIndex] = entry;
            Start?.Invoke(entry);
        }

        bool IsCurrent(TrackEntry entry) => GetCurrent(entry.trackIndex) == entry;

        void Advance(TrackEntry e, float delta)
        {
            if (e.delay > 0)
            {
                e.delay -= delta;
                if (e.delay > 0) return;
                delta = -e.delay;
                e.delay = 0;
            }
            float prev = e.trackTime, now = prev + delta, d = e.animation.duration;
            e.trackTime = now;
            if (d <= 0)
            {
                if (now > prev && (e.loop || prev == 0) && !Completed(e)) return;
            }
            else
            {
                // Each pass is one loop of the animation that this step touches (only the first, if it doesn't loop).
                for (float start = (float)Math.Floor(prev / d) * d; start <= now && (e.loop || start == 0); start += d)
                {
                    foreach (Event ev in e.animation.events)
                    {
                        if (start + ev.time < prev || start + ev.time >= now) continue;
                        Event?.Invoke(e, ev);
                        if (!IsCurrent(e)) return;
                    }
                    if (start + d > prev && start + d <= now && !Completed(e)) return;
                }
            }
            if (e.next != null && now >= e.next.delay)
            {
                e.next.delay = 0;
                SetCurrent(e.next);
            }
        }

        /// <summary>Raises Complete; false when a handler took the entry off its track.</summary>
        bool Completed(TrackEntry e)
        {
            Complete?.Invoke(e);
            return IsCurrent(e);
        }
    }
}
