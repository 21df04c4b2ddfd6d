/*
 * Swaps what a slot of the SkeletonGraphic draws by cloning the slot's current attachment onto a
 * new image, either a named region from the mBodyFace atlas or a Sprite with its material.
 */
using Spine.Unity;
using UnityEngine;
using Spine.Unity.AttachmentTools;
using Spine;

public class ChangeBodyPart : MonoBehaviour
{
   
    public SpineAtlasAsset mBodyFace;

    public SkeletonGraphic mSkeletonRenderer;

    public void ChangeFace(string _slotName , string roleAtlasName)
    {
        Atlas resourceAtlasAsset = mBodyFace.GetAtlas();

        //2.获得身体部件 插槽
        Slot slot = mSkeletonRenderer.Skeleton.FindSlot(_slotName);
        Attachment attachment = slot.Attachment;

        AtlasRegion foundRegion = resourceAtlasAsset.FindRegion(roleAtlasName);
        bool effectClone = true;

        // A missing region clears the slot, so the part disappears instead of keeping its old
        // image.
        if (foundRegion == null)
        {
            slot.Attachment = null;
            Debug.Log("获取不到想要的插槽");
            return;
        }

        // Nothing changes when the slot has no attachment to clone.
        if (effectClone && attachment != null) slot.Attachment = attachment.GetRemappedClone(foundRegion, true, false);
    }

    public void ChangeBodyBySprite(string _slotName, Sprite  sprite , Material material)
    {
        //2.获得身体部件 插槽
        Slot slot = mSkeletonRenderer.Skeleton.FindSlot(_slotName);
        Attachment attachment = slot.Attachment;
        if (attachment != null) slot.Attachment = attachment.GetRemappedClone(sprite, material);
    }
}
