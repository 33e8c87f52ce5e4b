using System;
using System.IO;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

public class SavesScratch
{
	readonly ITestOutputHelper o;
	public SavesScratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Probe()
	{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 3", "UIInput.Set Bob",
			"tap isMale", "CreateCharacterController.NextButtonClicked", "LineageSelector.changeToNext",
			"CreateCharacterController.StartGame", "wait 5", "Intro.PressSkip", "wait 2", "Intro.PressSkip");
		for (int i = 0; i < 60 && !Directory.Exists(Path.Combine(Play.DataPath, "saves")); i++) { Play.Tap("wait 1"); o.WriteLine("t " + i + " " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " anim " + AnimationSequencePlayer.IsPlayingAnimation); }
	}
}
