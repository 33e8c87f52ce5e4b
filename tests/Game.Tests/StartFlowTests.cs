using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using UnityEngine.SceneManagement;
using Xunit;

// A new user's way in: title screen, terms, Play through the server stand-in, a new character, the intro skipped, the world.
public class StartFlowTests
{
	static string Scene() { return SceneManager.GetActiveScene().name; }

	static void ToCharacterCreation()
	{
		Play.Start();
		string log = Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5");
		Assert.True(Scene() == "CharacterCreateScreen", log);
	}

	// Mira, female, her looks changed by the selectors' `looks` (CreateCharacterController's methods), the second lineage; then the intro.
	static void CreateCharacter(params string[] looks)
	{
		ToCharacterCreation();
		Play.Taps("UIInput.Set Mira", "tap isFemale");
		Play.Taps(looks.Select(x => "CreateCharacterController." + x).ToArray());
		Play.Taps("CreateCharacterController.NextButtonClicked", "LineageSelector.changeToNext", "CreateCharacterController.StartGame", "wait 2");
	}

	[Fact]
	public void TitleScreenShowsItsVersion()
	{
		Assert.Contains("StartScreenController/versionLabel: V ", Play.Start());
		Assert.Equal("StartScene", Scene());
	}

	[Fact]
	public void PhoneInGermanIsOfferedTheTranslationAndPickingItClosesThePicker()
	{
		string lang = System.Environment.GetEnvironmentVariable("LANG");
		System.Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		try
		{
			Assert.Contains("pickLangauge/TranslationPickedAnswer: Deutsch (Beta)", Play.Start());
			Assert.DoesNotContain("Translation", Play.Taps("StartScreenController.PickTranslation", "screen"));
			Assert.Equal(Language.German, LanguageManager.ActiveLanguage);
		}
		finally { System.Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void PlayAsksForTheTermsAndOkAcceptsThem()
	{
		Play.Start();
		Play.Tap("StartScreenController.StartButtonClicked");
		Assert.True(Play.Find<StartScreenController>().ppAndToSWindow.activeSelf);
		Play.Tap("StartScreenController.tosAndPPOKClicked");
		Assert.False(Play.Find<StartScreenController>().ppAndToSWindow.activeSelf);
		Assert.True(ObscuredPrefs.GetBool("userHasAcceptedToSAndPP", false));
	}

	[Fact]
	public void PlayAuthenticatesChecksTheVersionLoadsSettingsAndOpensCharacterCreation()
	{
		ToCharacterCreation();
		Assert.True(GS.Authenticated);
		Assert.True(Backend.Instance.versionIsOK);
		Assert.Equal(new GameSettings().HealthPvPBuff, GameSettings.get().HealthPvPBuff);
		Assert.False(H.OfflineMode);
		Assert.Equal("CharacterCreateScreen", Scene());
	}

	[Fact]
	public void NameTooShortOrWithASpaceIsRefusedAndTheLastGenderTappedIsKept()
	{
		ToCharacterCreation();
		Assert.Contains("errorLabel: Name is must be min. 3 characters", Play.Taps("UIInput.Set ab", "CreateCharacterController.NextButtonClicked", "screen"));
		Assert.Contains("errorLabel: Name cannot contain spaces", Play.Taps("UIInput.Set \"Mi ra\"", "CreateCharacterController.NextButtonClicked", "screen"));
		Assert.Contains("errorLabel: Choose male or female", Play.Taps("UIInput.Set Mira", "CreateCharacterController.NextButtonClicked", "screen"));
		Assert.False(Play.Find<CreateCharacterController>().stepLineage.activeSelf);
		Play.Taps("tap isFemale", "tap isMale", "CreateCharacterController.NextButtonClicked", "CreateCharacterController.StartGame"); // a change of mind: male only
		Assert.False(Character.Instance.IsFemale);
	}

	[Fact]
	public void CharacterIsCreatedWithNameGenderLineageAndTheLooksAndColoursChosen()
	{
		CreateCharacter("complexionNext", "eyesNext", "eyesNext", "noseNext", "lipsNext", "hairstyleNext", "skinColorNext", "hairColorNext", "eyeColorNext");
		Character c = Character.Instance;
		Assert.Equal(("Mira", true, LineageEnum.Magistrav, 1), ((string)c.Name, c.IsFemale, c.Lineage, (int)c.Level));
		Assert.Equal("newintro", Scene());
		Assert.Equal((true, 1, 2, 1, 1, 1), (c.IsFemale, c.FaceComplexion, c.FaceEyes, c.FaceNose, c.FaceLips, c.HairStyle));
		Assert.DoesNotContain("FFFFFF", new[] { c.SkinColor, c.HairColor, c.EyeColor });
	}

	[Fact]
	public void IntroSkippedLoadsTheWorldWithTheNewCharacterOnTheHud()
	{
		CreateCharacter();
		Play.Taps("Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
		Assert.Equal("mainscene", Scene());
		Assert.True(GameInitilizer.Instance.IsGameLoaded);
		Assert.Equal("Mira", (string)Character.Instance.Name);
		string screen = Play.Screen();
		Assert.Contains("Hud/coinAmount: " + (int)Character.Instance.Gold, screen);
		Assert.Contains("Hud/xpLabel: 0 XP / " + CharacterXpHandler.GetXpRequiredToReachLevel(2) + " XP", screen);
	}
}
