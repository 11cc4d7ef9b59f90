/*
 * Sends text commands to the Page scene through TestPlay.Commands and checks every printed line.
 * These cover hover and click events with page metadata, an error for an unknown name, and the
 * "look" list of areas with their positions.
 */
using Xunit;

public class PageTests
{
	[Fact]
	public void PlayPrintsEachAreasEventsWithItsMetadata()
	{
		string printed = TestPlay.Commands("Page", "hover LeftArea2\nhover RightArea1\nclick RightArea1\nclick RightAreaOne\nlook\n");
		Assert.Equal(new[] {
			"OnAreaOver 4_2", "OnAreaExit 4_2", "OnAreaOver 5_1", "OnAreaClick 5_1", "no active object named RightAreaOne",
			"LeftArea1 at (-4.5, 2)", "LeftArea2 at (-4.5, -2)", "RightArea1 at (4, 0.5)" },
			printed.Trim().Split('\n'));
	}
}
