// Stand-in for the Spine runtime's Unity components: the skeleton data asset, SkeletonRenderer/SkeletonAnimation and the SpineAttachment attribute.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>The skeleton's data. A scene builder fills it with the chained Add methods; the first skin added is the one a skeleton starts with.</summary>
    public class SkeletonDataAsset : UnityEngine.Object
    {
        internal readonly SkeletonData skeletonData = new SkeletonData();

        public SkeletonDataAsset(string name) => this.name = name;

        /// <summary>An animation of that length with events (name, time in seconds).</summary>
        public SkeletonDataAsset AddAnimation(string name, float duration, params (string name, float time)[] events)
        {
            var animation = new Animation(name, duration);
            foreach (var e in events) animation.events.Add(new Event(new EventData(e.name), e.time));
            skeletonData.animations.Add(animation);
            return this;
        }

        public SkeletonDataAsset AddSkins(params string[] names)
        {
            foreach (string name in names) skeletonData.skins.Add(new Skin(name));
            return this;
        }

        /// <summary>A slot and the attachment it shows in the setup pose (null: empty).</summary>
        public SkeletonDataAsset AddSlot(string name, string setupAttachment)
        {
            skeletonData.slots.Add(name, setupAttachment);
            return this;
        }

        public SkeletonDataAsset AddBone(string name, float x, float y)
        {
            skeletonData.bones.Add(new BoneData(name, x, y));
            return this;
        }
    }

    /// <summary>Builds its skeleton from skeletonDataAsset when it wakes, so the asset is set before (in the scene builder or on the prefab).</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        [NonSerialized] public Skeleton skeleton;

        protected virtual void Awake()
        {
            if (skeletonDataAsset != null) skeleton = new Skeleton(skeletonDataAsset.skeletonData);
        }
    }

    /// <summary>Advances its AnimationState each frame by the frame's time times timeScale.</summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        public float timeScale = 1;
        [NonSerialized] public AnimationState state;

        protected override void Awake()
        {
            base.Awake();
            if (skeletonDataAsset != null) state = new AnimationState(new AnimationStateData(skeletonDataAsset.skeletonData));
        }

        void Update() => state?.Update(Time.deltaTime * timeScale);
    }

    /// <summary>Placeholder for the mesh generator the buffers name; nothing generates meshes here.</summary>
    public class MeshGenerator { }

    /// <summary>Marks a field that names an attachment; it only marks.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAttachment : Attribute
    {
        public SpineAttachment(params object[] options) { }
    }
}
