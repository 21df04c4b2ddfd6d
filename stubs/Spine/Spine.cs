// Stand-in for the Spine runtime and spine-unity (Spine, Spine.Unity, Spine.Unity.AttachmentTools):
// a placeholder skeleton, since there is no art. A Skeleton holds the bones and slots that the scene
// names; each slot starts with an attachment named after it. Nothing is drawn: bones keep their
// scale and position, slots their colour and attachment, the animation state its current animation.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        readonly string name;

        public Bone(string name) { this.name = name; }

        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public float X { get; set; }
        public float Y { get; set; }

        public override string ToString() => name;
    }

    public class Attachment
    {
        public Attachment(string name) { Name = name; }

        public string Name { get; }
    }

    public class Slot
    {
        internal readonly Attachment setupAttachment;

        public Slot(string name)
        {
            Name = name;
            Attachment = setupAttachment = new Attachment(name);
        }

        public string Name { get; }
        public Attachment Attachment { get; set; }
        public Color Color { get; private set; } = Color.white;

        public void SetColor(Color color) => Color = color;
    }

    public class Skeleton
    {
        readonly List<Bone> bones;
        readonly List<Slot> slots;

        public Skeleton(IEnumerable<string> boneNames, IEnumerable<string> slotNames)
        {
            bones = boneNames.Select(n => new Bone(n)).ToList();
            slots = slotNames.Select(n => new Slot(n)).ToList();
        }

        public string Skin { get; private set; } = "default";
        public Color Color { get; private set; } = Color.white;

        public Bone FindBone(string boneName) => bones.FirstOrDefault(b => b.ToString() == boneName);

        public Slot FindSlot(string slotName) => slots.FirstOrDefault(s => s.Name == slotName);

        public void SetColor(Color color) => Color = color;

        public void SetSkin(string skinName) => Skin = skinName;

        /// <summary>With attachments true, slots whose names begin with one of the given names go back to their setup attachment.</summary>
        public void SetSlotsToSetupPose(bool attachments, string[] slotNames)
        {
            foreach (Slot slot in slots.Where(s => attachments && slotNames.Any(s.Name.StartsWith))) slot.Attachment = slot.setupAttachment;
        }
    }

    public class AtlasRegion
    {
        public AtlasRegion(string name) { this.name = name; }

        public string name { get; }
    }

    public class Atlas
    {
        readonly List<AtlasRegion> regions;

        public Atlas(params string[] regionNames) { regions = regionNames.Select(n => new AtlasRegion(n)).ToList(); }

        public AtlasRegion FindRegion(string name) => regions.FirstOrDefault(r => r.name == name);
    }

    public class AnimationState
    {
        internal string animation;

        public float TimeScale { get; set; } = 1;

        public void SetAnimation(int trackIndex, string animationName, bool loop) => animation = animationName;
    }
}

namespace Spine.Unity
{
    public interface ISkeletonComponent
    {
        Skeleton Skeleton { get; }
    }

    public class SkeletonGraphic : UnityEngine.UI.Graphic, ISkeletonComponent
    {
        public Skeleton Skeleton { get; set; }

        public AnimationState AnimationState { get; } = new AnimationState();
    }

    public class SkeletonUtilityBone : MonoBehaviour { }

    public class SpineAtlasAsset : UnityEngine.Object
    {
        readonly Atlas atlas;

        public SpineAtlasAsset(params string[] regionNames) { atlas = new Atlas(regionNames); }

        public Atlas GetAtlas() => atlas;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlot : Attribute { }
}

namespace Spine.Unity.AttachmentTools
{
    public static class AttachmentCloneExtensions
    {
        /// <summary>A copy of the attachment that draws the given atlas region.</summary>
        public static Attachment GetRemappedClone(this Attachment o, AtlasRegion atlasRegion, bool cloneMeshAsLinked = true, bool useOriginalRegionSize = false) =>
            new Attachment(atlasRegion.name);

        /// <summary>A copy of the attachment that draws the given sprite.</summary>
        public static Attachment GetRemappedClone(this Attachment o, Sprite sprite, Material sourceMaterial) => new Attachment(sprite.name);
    }
}
