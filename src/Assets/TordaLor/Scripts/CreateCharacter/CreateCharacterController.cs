/*
 * Drives the character-creation screen. Button handlers cycle face parts, hairstyle and colors,
 * and move the creation camera to a matching distance. Colors are written straight into the
 * Character singleton as hex strings. Face parts and hairstyle stay in the AppearanceCustomization
 * components until StartGame copies them into the Character, together with the lineage from
 * LineageSelector, the name and the gender. Steps are shown by activating stepDefault, stepFace or
 * stepLineage, and NextButtonClicked validates the input before moving to the lineage step. Both
 * ways out, to the intro and back to the start scene, fade audio and screen before loading.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using System.Linq;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
public class CreateCharacterController : MonoBehaviour
{
	public UIInput input;

	public UIToggle isMale;
	public UIToggle isFemale;
	public UILabel errorLabel;

	public GameObject all;

	/// <summary>
	/// Palettes cycled by the color buttons; each matching index field points into its array and
	/// wraps at both ends.
	/// </summary>
	public Color[] skinColors;
	public Color[] hairColors;
	public Color[] eyeColors;

	public int skinColorIndex;
	public int hairColorIndex;
	public int eyeColorIndex;

	public UIToggle maleToggle;
	public UIToggle femaleToggle;

	public AppearanceCustomization[] faces;
	public AppearanceCustomization[] faceComplexions;
	public AppearanceCustomization[] faceEyes;
	public AppearanceCustomization[] faceNoses;
	public AppearanceCustomization[] faceLips;
	public AppearanceCustomization[] hairstyles;

	public CharacterAppearanceController characterAppearance;
	public CreateCharacterCamera ccCamera;

	public GameObject stepDefault;
	public GameObject stepFace;
	public GameObject stepLineage;

	public LineageSelector lineageSelector;

	public GameObject Presets;
	public GameObject backToStartButton;

	public void Awake()
	{
		Presets.SetActive(false);
	}

	public void Start()
	{
		Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.EnterCharacterCreation);
		Singleton<Analytics>.Instance.setCurrentScreen(Analytics.ScreenName.CreateCharacter);

		// Starts with no preset; the TogglePreset handlers may change it before StartGame.
		CharacterPresetHandler.SetCurrent(CharacterPreset.None);

		MonoSingleton<BasicUI>.Instance.startFadeToGame(1);
		// Builds the preview from the current Character singleton.
		characterAppearance.setup(Singleton<Character>.Instance);
	}

	public void GenderMaleToggle()
	{
		// UIToggle.current is the toggle that fired; reacting only when it is the male toggle and
		// now on ignores the switch-off event and events from other toggles.
		if (UIToggle.current == maleToggle && UIToggle.current.value)
		{
			characterAppearance.GetComponent<GenderMainSwitch>().applyMaleSpecific();
		}
	}

	public void GenderFemaleToggle()
	{
		if (UIToggle.current == femaleToggle && UIToggle.current.value)
		{
			characterAppearance.GetComponent<GenderMainSwitch>().applyFemaleSpecific();
		}
	}

	public void faceNext()
	{
		ccCamera.moveClose();

		// Only variants visible in the hierarchy are stepped, so hidden variants keep their
		// current index.
		foreach (var faceCustomization in faces)
		{
			if (faceCustomization.gameObject.activeInHierarchy)
			{
				faceCustomization.changeToNext();
			}
		}
	}

	public void facePrevious()
	{
		ccCamera.moveClose();

		foreach (var faceCustomization in faces)
		{
			if (faceCustomization.gameObject.activeInHierarchy)
			{
				faceCustomization.changeToPrevious();
			}
		}
	}

	/// <summary>
	/// Unlike faceNext, the face-detail handlers leave the camera where customizeFaceButtonClicked
	/// put it.
	/// </summary>
	public void complexionNext()
	{
		foreach (var customization in faceComplexions)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToNext();
			}
		}
	}

	public void complexionPrevious()
	{
		foreach (var customization in faceComplexions)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToPrevious();
			}
		}
	}

	public void eyesNext()
	{
		foreach (var customization in faceEyes)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToNext();
			}
		}
	}

	public void eyesPrevious()
	{
		foreach (var customization in faceEyes)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToPrevious();
			}
		}
	}

	public void noseNext()
	{
		foreach (var customization in faceNoses)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToNext();
			}
		}
	}

	public void nosePrevious()
	{
		foreach (var customization in faceNoses)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToPrevious();
			}
		}
	}

	public void lipsNext()
	{
		foreach (var customization in faceLips)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToNext();
			}
		}
	}

	public void lipsPrevious()
	{
		foreach (var customization in faceLips)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToPrevious();
			}
		}
	}

	public void hairstyleNext()
	{
		ccCamera.moveClose();

		foreach (var customization in hairstyles)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToNext();
			}
		}
	}

	public void hairstylePrevious()
	{
		ccCamera.moveClose();

		foreach (var customization in hairstyles)
		{
			if (customization.gameObject.activeInHierarchy)
			{
				customization.changeToPrevious();
			}
		}
	}

	public void skinColorNext()
	{
		ccCamera.moveFar();

		// Wraps to the start: with 3 colors, index 2 steps to 3, which is reset to 0.
		skinColorIndex++;
		if (skinColorIndex >= skinColors.Length)
		{
			skinColorIndex = 0;
		}
		// The Character keeps the color as a hex string, while the preview receives the Color
		// itself.
		Singleton<Character>.Instance.SkinColor = H.ColorToHex(skinColors.ElementAt(skinColorIndex));
		characterAppearance.changeSkinColor(skinColors.ElementAt(skinColorIndex));
	}

	public void skinColorPrevious()
	{
		ccCamera.moveFar();

		// Wraps to the end: from 0 the index becomes -1 and is set to Length - 1.
		skinColorIndex--;
		if (skinColorIndex < 0)
		{
			skinColorIndex = skinColors.Length - 1;
		}
		Singleton<Character>.Instance.SkinColor = H.ColorToHex(skinColors.ElementAt(skinColorIndex));
		characterAppearance.changeSkinColor(skinColors.ElementAt(skinColorIndex));

	}

	public void hairColorNext()
	{
		// Hair and eye colors pull the camera close, while skin color moves it far.
		ccCamera.moveClose();

		hairColorIndex++;
		if (hairColorIndex >= hairColors.Length)
		{
			hairColorIndex = 0;
		}
		Singleton<Character>.Instance.HairColor = H.ColorToHex(hairColors.ElementAt(hairColorIndex));
		characterAppearance.changeHairColor(hairColors.ElementAt(hairColorIndex));
	}

	public void hairColorPrevious()
	{
		ccCamera.moveClose();

		hairColorIndex--;
		if (hairColorIndex < 0)
		{
			hairColorIndex = hairColors.Length - 1;
		}
		Singleton<Character>.Instance.HairColor = H.ColorToHex(hairColors.ElementAt(hairColorIndex));
		characterAppearance.changeHairColor(hairColors.ElementAt(hairColorIndex));
	}

	public void eyeColorNext()
	{
		ccCamera.moveClose();

		eyeColorIndex++;
		if (eyeColorIndex >= eyeColors.Length)
		{
			eyeColorIndex = 0;
		}
		Singleton<Character>.Instance.EyeColor = H.ColorToHex(eyeColors.ElementAt(eyeColorIndex));
		characterAppearance.changeEyeColor(eyeColors.ElementAt(eyeColorIndex));
	}

	public void eyeColorPrevious()
	{
		ccCamera.moveClose();

		eyeColorIndex--;
		if (eyeColorIndex < 0)
		{
			eyeColorIndex = eyeColors.Length - 1;
		}
		Singleton<Character>.Instance.EyeColor = H.ColorToHex(eyeColors.ElementAt(eyeColorIndex));
		characterAppearance.changeEyeColor(eyeColors.ElementAt(eyeColorIndex));
	}

	public void eyeColorCloseNext()
	{
		// Same cycling as eyeColorNext, but the camera stays where it is.
		eyeColorIndex++;
		if (eyeColorIndex >= eyeColors.Length)
		{
			eyeColorIndex = 0;
		}
		Singleton<Character>.Instance.EyeColor = H.ColorToHex(eyeColors.ElementAt(eyeColorIndex));
		characterAppearance.changeEyeColor(eyeColors.ElementAt(eyeColorIndex));
	}

	public void eyeColorClosePrevious()
	{
		eyeColorIndex--;
		if (eyeColorIndex < 0)
		{
			eyeColorIndex = eyeColors.Length - 1;
		}
		Singleton<Character>.Instance.EyeColor = H.ColorToHex(eyeColors.ElementAt(eyeColorIndex));
		characterAppearance.changeEyeColor(eyeColors.ElementAt(eyeColorIndex));
	}

	/// <summary>
	/// Enters the face step and hides the back-to-start button, so backFromFaceCustomizationClicked
	/// is the way out of this step.
	/// </summary>
	public void customizeFaceButtonClicked()
	{
		ccCamera.moveVeryClose();
		stepDefault.SetActive(false);
		stepFace.SetActive(true);
		backToStartButton.SetActive(false);
	}

	public void backFromFaceCustomizationClicked()
	{
		ccCamera.moveClose();
		stepDefault.SetActive(true);
		stepFace.SetActive(false);
		backToStartButton.SetActive(true);
	}

	public void NextButtonClicked()
	{
		// The checks run in order and stop at the first failure, leaving its message in
		// errorLabel; "ab" fails on length before spaces or gender are checked.
		if (input.value.Length < (3))
		{
			errorLabel.text = "Name is must be min. 3 characters";
			return;
		}

		if (input.value.Contains(' '))
		{
			errorLabel.text = "Name cannot contain spaces";
			return;
		}

		if (!isMale.value && !isFemale.value)
		{
			errorLabel.text = "Choose male or female";
			return;
		}

		// Recorded only once all checks have passed.
		Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.PressNextCharacterCreation);

		ccCamera.moveFar();
		stepDefault.SetActive(false);
		stepLineage.SetActive(true);
	}

	public IEnumerator StartGameRoutine()
	{
		MasterAudio.FadeAllPlaylistsToVolume(0, 1);
		// Waits for the one-second screen fade before the scene change; audio fades over the same
		// time.
		yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(1));
		var dma = FindObjectOfType<DestroyMasterAudio>();
		if (dma != null)
		{
			dma.destroy();
		}
		SceneLoader.LoadScene("newintro");
	}

	public IEnumerator BackToMainMenu()
	{
		MasterAudio.FadeAllPlaylistsToVolume(0, 0.2f);
		yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(0.2f));

		var dma = FindObjectOfType<DestroyMasterAudio>();
		if (dma != null)
		{
			dma.destroy();
		}
		SceneLoader.LoadScene("StartScene");
	}

	public void StartGame()
	{
		// Hides the creation UI before the selections are copied into the Character.
		all.SetActive(false);
		// Face parts and hairstyle are read only here, from the first self-active variant of each
		// array.
		Singleton<Character>.Instance.FaceComplexion = getCurrentFaceComplexion();
		Singleton<Character>.Instance.FaceEyes = getCurrentFaceEyes();
		Singleton<Character>.Instance.FaceNose = getCurrentFaceNose();
		Singleton<Character>.Instance.FaceLips = getCurrentFaceLips();
		Singleton<Character>.Instance.HairStyle = getCurrentHairstyle();
		Singleton<Character>.Instance.Lineage = lineageSelector.currentLineage;

		Singleton<Analytics>.Instance.trackLineage(Singleton<Character>.Instance.Lineage.ToString());
		// Name and gender are applied here, and creatingNewGame is set before the scene switch
		// starts.
		CharacterStartSettings.SetCharacter(Singleton<Character>.Instance, input.value, isFemale.value);
		PersistenceManager.creatingNewGame = true;


		Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.PressStartGame);

		StartCoroutine(StartGameRoutine());
	}

	public void ExitCharacterCreation()
	{
		StartCoroutine(BackToMainMenu());
	}

	/// <summary>
	/// Returns the index of the first self-active entry; at least one must be active, since its
	/// index is read without a null check.
	/// </summary>
	int getCurrentFace()
	{
		return faces.Where(x => x.gameObject.activeSelf).FirstOrDefault().getCurrentIndex();
	}

	int getCurrentFaceComplexion()
	{
		return faceComplexions.Where(x => x.gameObject.activeSelf).FirstOrDefault().getCurrentIndex();
	}

	int getCurrentFaceEyes()
	{
		return faceEyes.Where(x => x.gameObject.activeSelf).FirstOrDefault().getCurrentIndex();
	}

	int getCurrentFaceNose()
	{
		return faceNoses.Where(x => x.gameObject.activeSelf).FirstOrDefault().getCurrentIndex();
	}

	int getCurrentFaceLips()
	{
		return faceLips.Where(x => x.gameObject.activeSelf).FirstOrDefault().getCurrentIndex();
	}

	int getCurrentHairstyle()
	{
		return hairstyles.Where(x => x.gameObject.activeSelf).FirstOrDefault().getCurrentIndex();
	}
	/// <summary>
	/// The preset handlers only record the chosen preset in CharacterPresetHandler.
	/// </summary>
	public void TogglePresetNone()
	{
		CharacterPresetHandler.SetCurrent(CharacterPreset.None);
	}

	public void TogglePresetSkipTutorial()
	{
		CharacterPresetHandler.SetCurrent(CharacterPreset.NewGameWithoutIntro);
	}

	public void TogglePresetAvan()
	{
		CharacterPresetHandler.SetCurrent(CharacterPreset.FinishedAvan);
	}

}
