// Stand-in for the Spine runtime's skeleton: its data (animations, skins, slots, bones), skins, slot attachments, bones and colour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class SkeletonData
    {
        internal readonly List<Animation> animations = new List<Animation>();
        internal readonly List<Skin> skins = new List<Skin>();
        /// <summary>Slot name to its setup attachment (null for an empty slot).</summary>
        internal readonly Dictionary<string, string> slots = new Dictionary<string, string>();
        internal readonly List<BoneData> bones = new List<BoneData>();

        public Animation FindAnimation(string animationName) => animations.Find(a => a.name == animationName);
    }

    public class Skin
    {
        public readonly string name;

        internal Skin(string name) => this.name = name;
    }

    public class BoneData
    {
        internal readonly string name;
        internal readonly float x, y;
        public float scaleX = 1, scaleY = 1;

        internal BoneData(string name, float x, float y)
        {
            this.name = name;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>Bones have no hierarchy here: a bone's world position is its setup position, mirrored when the skeleton is flipped.</summary>
    public class Bone
    {
        public readonly BoneData data;
        readonly Skeleton skeleton;
        public float rotation;
        public float scaleX, scaleY;

        internal Bone(BoneData data, Skeleton skeleton)
        {
            this.data = data;
            this.skeleton = skeleton;
            SetToSetupPose();
        }

        /// <summary>Rotation 0 and the data's scale.</summary>
        public void SetToSetupPose()
        {
            rotation = 0;
            scaleX = data.scaleX;
            scaleY = data.scaleY;
        }

        public float WorldX => skeleton.FlipX ? -data.x : data.x;
        public float WorldY => data.y;
    }

    public class Skeleton
    {
        internal readonly SkeletonData data;
        public Skin skin;
        public bool FlipX;
        public float r = 1, g = 1, b = 1, a = 1;
        /// <summary>Each slot's current attachment name (null when empty).</summary>
        public readonly Dictionary<string, string> attachments;
        readonly List<Bone> bones = new List<Bone>();

        /// <summary>Starts in the setup pose with the data's first skin.</summary>
        internal Skeleton(SkeletonData data)
        {
            this.data = data;
            skin = data.skins.Count > 0 ? data.skins[0] : null;
            attachments = new Dictionary<string, string>(data.slots);
            foreach (BoneData bd in data.bones) bones.Add(new Bone(bd, this));
        }

        public void SetSkin(string skinName) =>
            SetSkin(data.skins.Find(s => s.name == skinName) ?? throw new ArgumentException("Skin not found: " + skinName, nameof(skinName)));

        public void SetSkin(Skin newSkin) => skin = newSkin;

        public void SetAttachment(string slotName, string attachmentName)
        {
            if (!attachments.ContainsKey(slotName)) throw new Exception("Slot not found: " + slotName);
            attachments[slotName] = attachmentName;
        }

        public void SetToSetupPose()
        {
            SetBonesToSetupPose();
            SetSlotsToSetupPose();
        }

        public void SetBonesToSetupPose()
        {
            foreach (Bone bone in bones) bone.SetToSetupPose();
        }

        public void SetSlotsToSetupPose()
        {
            foreach (var slot in data.slots) attachments[slot.Key] = slot.Value;
        }

        public Bone FindBone(string boneName) => bones.Find(b => b.data.name == boneName);

        public Color GetColor() => new Color(r, g, b, a);

        public void SetColor(Color color)
        {
            r = color.r;
            g = color.g;
            b = color.b;
            a = color.a;
        }
    }

    /// <summary>Named by the texture loader interface; nothing is loaded here.</summary>
    public class AtlasPage { }
}
