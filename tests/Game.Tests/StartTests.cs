using Xunit;

public class StartTests
{
	[Fact]
	public void TitleScreenStartsAndAnswersTaps()
	{
		string screen = Play.Start();
		Assert.Contains("versionLabel", screen);
		Assert.Equal("", Play.Tap("wait 1"));
		Assert.Contains("Unknown tap", Play.Tap("jump"));
	}
}
