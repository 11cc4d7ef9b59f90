/*
 * Builds a page scene of three clickable areas, each given generated metadata for its page side
 * and logging its over, exit and click events.
 */
using EduUtils.Interface.VirtualRevista.Areas.Internal;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A virtual-book page spread (left page 4, right page 5) with clickable areas; play prints each
	/// area's events with its metadata.
	/// </summary>
	public static void Page()
	{
		var generator = ScriptableObject.CreateInstance<VirtualBookMetadataGenerator>();
		var areas = new[] {
			new { name = "LeftArea1", side = RevistaPageSide.LEFT, rect = new Rect(-6, 1, 3, 2) },
			new { name = "LeftArea2", side = RevistaPageSide.LEFT, rect = new Rect(-6, -3, 3, 2) },
			new { name = "RightArea1", side = RevistaPageSide.RIGHT, rect = new Rect(2, -1, 4, 3) },
		};
		int left = 0, right = 0;
		foreach (var a in areas)
		{
			var area = Make(a.name).AddComponent<ClickablePageArea>();
			// Indexes count per side through post-increment, so LeftArea1 gets 0, LeftArea2 gets 1
			// and RightArea1 gets 0.
			int index = a.side == RevistaPageSide.LEFT ? left++ : right++;
			area.InitArea(a.rect, generator.Generate(new DrawnArea { Side = a.side }, 4, index));
			area.OnAreaOver += metadata => Debug.Log("OnAreaOver " + metadata);
			// Exit passes no metadata, so this reads it from the area; each loop pass declares its
			// own area variable, so each handler logs its own area.
			area.OnAreaExit += () => Debug.Log("OnAreaExit " + area.Metadata);
			area.OnAreaClick += metadata => Debug.Log("OnAreaClick " + metadata);
		}
	}
}
