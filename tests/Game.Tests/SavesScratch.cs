using System;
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
		o.WriteLine(Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 3", "UIInput.Set Bob",
			"tap isMale", "CreateCharacterController.NextButtonClicked", "LineageSelector.changeToNext",
			"CreateCharacterController.StartGame", "wait 5", "Intro.PressSkip", "wait 2", "Intro.PressSkip", "wait 40"));
		Character.Instance.AddEvent(new WorldEvent(WorldEventId.TurnedIntoVampire, WorldEventStatus.Yes));
		Character.Instance.placesVisited.Add(WorldPartId.Avan);
		o.WriteLine(Play.Taps("ViewManager.ActivateView ShowReset", "screen", "ResetView.PressedReset", "wait 15", "screen"));
		var d = ES2.Load<PersistenceData>(System.IO.Directory.GetFiles(System.IO.Path.Combine(Play.DataPath, "saves"))[0]);
		o.WriteLine("reset " + Character.Instance.ResetCount + " saved " + d.ResetCount + " places " + d.placesVisited.Count + " events " + d.worldEvents.Count + " count " + d.SaveCount);
	}
}
