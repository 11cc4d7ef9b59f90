/*
 * Tests three helpers. The metadata generator names a page and area. SetColorWithChildren tints a
 * sprite and its descendants, inactive ones included, but not its parent. UGSInit raises its
 * completion event once, with true.
 */
using EduUtils.Interface.VirtualRevista.Areas.Internal;
using UnityEngine;
using Xunit;

public class HelpersTests
{
	[Theory]
	[InlineData(RevistaPageSide.LEFT, "4_1")]
	[InlineData(RevistaPageSide.RIGHT, "5_1")]
	public void MetadataNamesThePageOfTheAreasSide(RevistaPageSide side, string expected)
	{
		var generator = ScriptableObject.CreateInstance<VirtualBookMetadataGenerator>();
		// With page 4 and index 0, the left side gives "4_1" and the right side gives "5_1". The
		// right side names the next page, and the index appears one higher.
		Assert.Equal(expected, generator.Generate(new DrawnArea { Side = side }, 4, 0));
	}

	[Fact]
	public void SetColorWithChildrenColoursHiddenChildrenButNotTheParent()
	{
		Host.Clear();
		var parent = new GameObject("parent").AddComponent<SpriteRenderer>();
		var self = new GameObject("self").AddComponent<SpriteRenderer>();
		var hidden = new GameObject("hidden").AddComponent<SpriteRenderer>();
		self.transform.parent = parent.transform;
		hidden.transform.parent = self.transform;
		// The grandchild is made inactive to show that inactive children are coloured too.
		hidden.gameObject.SetActive(false);
		var red = new Color(1, 0, 0);
		self.SetColorWithChildren(red);
		Assert.Equal(red, self.color);
		Assert.Equal(red, hidden.color);
		Assert.Equal(Color.white, parent.color);
	}

	[Fact]
	public void UGSInitReportsReadyOnce()
	{
		Host.Clear();
		int ready = 0;
		new GameObject("ugs").AddComponent<UGSInit>().UGSInitComplete += ok => { Assert.True(ok); ready++; };
		// Over 0.1 s the handler runs exactly once, and the Assert inside it checks that it gets
		// true.
		Host.Run(0.1f);
		Assert.Equal(1, ready);
	}
}
