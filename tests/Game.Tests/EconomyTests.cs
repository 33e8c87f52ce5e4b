using System;
using System.IO;
using Xunit;

public class EconomyTests
{
	static void NewCharacter()
	{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale",
			"CreateCharacterController.NextButtonClicked", "LineageSelector.changeToNext", "CreateCharacterController.StartGame", "wait 2",
			"Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
	}

	[Fact]
	public void ZzProbe()
	{
		NewCharacter();
		var log = new System.Text.StringBuilder();
		Action<string, Action> T = (n, a) => { try { a(); log.AppendLine("OK " + n); } catch (Exception e) { log.AppendLine("EX " + n + ": " + e); } log.Append(Play.Tap("wait 1")); };
		T("cos", () => Hud.Instance.ShowCosmeticsView());
		log.Append(Play.Screen());
		foreach (string t in File.ReadAllLines("/tmp/itemsb/probe.taps")) log.Append("> " + t + "\n" + Play.Tap(t));
		File.WriteAllText("/tmp/itemsb/probe.txt", log.ToString());
	}
}
