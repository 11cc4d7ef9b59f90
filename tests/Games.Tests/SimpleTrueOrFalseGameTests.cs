using Xunit;

public class SimpleTrueOrFalseGameTests
{
	static SimpleTrueOrFalseGame game;

	/// <summary>Waits for the answers to open, reads the shown question and clicks the right or the wrong button.</summary>
	static void Answer(bool right)
	{
		TestPlay.WaitFor(() => game.canClick || Play.Result != null);
		if (Play.Result != null) return;
		bool isTrue = game.questionSprite.CurrentChild.name.StartsWith("true");
		TestPlay.Click(isTrue == right ? "true" : "false");
	}

	[Fact]
	public void RightAnswersWin()
	{
		TestPlay.Load("SimpleTrueOrFalseGame");
		game = TestPlay.Find("Game").GetComponent<SimpleTrueOrFalseGame>();
		for (int i = 0; i < 20 && Play.Result == null; i++) Answer(true);
		Assert.Equal(1, Play.Result);
		Assert.Equal(game.toAsk, TestPlay.Log.FindAll(l => l == "good click").Count);
	}

	[Fact]
	public void ThreeWrongAnswersLose()
	{
		TestPlay.Load("SimpleTrueOrFalseGame");
		game = TestPlay.Find("Game").GetComponent<SimpleTrueOrFalseGame>();
		for (int i = 0; i < 10 && Play.Result == null; i++)
		{
			Answer(false);
			Answer(false); // a second wrong answer to the same question costs nothing
			Answer(true);
		}
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.FindAll(l => l == "bad click!").Count);
	}
}
