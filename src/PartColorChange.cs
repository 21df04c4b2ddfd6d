/*
 * Tints a Spine skeleton on the same GameObject once at Start: the whole skeleton takes
 * skeletonColor, then each listed slot found by name takes its own color, and names with no
 * matching slot are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class PartColorChange : MonoBehaviour {
	public static PartColorChange Instance;
	public Color skeletonColor = Color.white;
	public List<SlotSettings> slotSettings = new List<SlotSettings>();

	void Start () {
		
		ApplySettings();
	}
	void Update () {
	}
	[System.Serializable]
	public class SlotSettings
	{
		[SpineSlot] public string slot = string.Empty;
		public Color color = Color.white;
	}

	void ApplySettings ()
	{
		var skeletonComponent = GetComponent<ISkeletonComponent>();
		if (skeletonComponent == null)
			return;

		var skeleton = skeletonComponent.Skeleton;
		if (skeleton != null) 
		{
			skeleton.SetColor(skeletonColor);
		}
		foreach (var ss in slotSettings)
		{
			var slot = skeleton?.FindSlot(ss.slot);
			if (slot != null)
				slot.SetColor(ss.color);
		}
	}
}
