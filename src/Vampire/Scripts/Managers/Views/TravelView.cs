/*
 * Fast-travel window that moves the character to one of three towns with a bat animation and a
 * scene change. Init records what paid for the trip, either an int usable-item slot index or a
 * CraftPresentation, and shows only destinations the character has visited. Each destination
 * button sets batTarget, consumes the cost and starts TravelRoutine. The routine closes the
 * vampire menu, hides the character, fades out, unloads world scenes, moves the character and
 * waits for the target scene. It then fades in, restores the character and saves. Update steers
 * the bat toward batTarget every frame while the bat is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TravelView : View
{
	public Transform AvanTravelPoint;

	public Transform KamengradTravelPoint;

	public Transform EasthavenTravelPoint;

	public GameObject window;

	public GameObject particlesPrefab;

	public GameObject bat;

	public Transform batTarget;

	public GameObject travelToAvan;

	public GameObject travelToKamengrad;

	public GameObject travelToEasthaven;

	private TravelPoint currentTp;

	private Vector3 startScaleChar;

	private Vector3 startPos;

	/// <summary>
	/// Usable-item slot index that opened this view, or null when another source did.
	/// </summary>
	private int? usableItemIndex;

	private CraftPresentation craftPresentation;

	/// <summary>
	/// Bat speed in world units per second.
	/// </summary>
	private float speed = 2.5f;

	public string sceneToLoad;

	public override void Init(object data, object secondaryData = null)
	{
		// An int data is a slot index and a CraftPresentation is a crafting source. Any other data
		// leaves both unset, so the trip consumes nothing.
		if (data != null && data is int)
		{
			usableItemIndex = (data as int?);
		}
		else
		{
			usableItemIndex = null;
		}
		if (data is CraftPresentation)
		{
			craftPresentation = (data as CraftPresentation);
		}
		else
		{
			craftPresentation = null;
		}
		window.SetActive(value: true);
		SetPossibleTravelRoutes();
	}

	private void SetPossibleTravelRoutes()
	{
		// Avan is also reachable after visiting a non-city place that the crafting manager reports
		// as enabling travel.
		if (Singleton<Character>.Instance.HaveVisitedPlace(WorldPartId.Avan) || MonoSingleton<CraftingManager>.Instance.HaveVisitedNonCityPlaceThatEnablesTraveling())
		{
			travelToAvan.SetActive(value: true);
		}
		else
		{
			travelToAvan.SetActive(value: false);
		}
		if (Singleton<Character>.Instance.HaveVisitedPlace(WorldPartId.Kamengrad))
		{
			travelToKamengrad.SetActive(value: true);
		}
		else
		{
			travelToKamengrad.SetActive(value: false);
		}
		if (Singleton<Character>.Instance.HaveVisitedPlace(WorldPartId.Easthaven))
		{
			travelToEasthaven.SetActive(value: true);
		}
		else
		{
			travelToEasthaven.SetActive(value: false);
		}
	}

	/// <summary>
	/// MoveTowards caps each step at speed times deltaTime, for example 2.5 * 0.02 = 0.05 units per
	/// frame at 50 fps. The angle of the vector from target to bat is converted to degrees by
	/// 57.29578, offset by 90 and applied about the z axis.
	/// </summary>
	private void Update()
	{
		if (bat.activeInHierarchy && batTarget != null)
		{
			float step = speed * Time.deltaTime;
			bat.transform.position = Vector3.MoveTowards(bat.transform.position, batTarget.position, step);
			Vector3 direction = bat.transform.position - batTarget.position;
			float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
			bat.transform.rotation = Quaternion.AngleAxis(angle + 90f, Vector3.forward);
		}
	}

	public void TravelToAvan()
	{
		// sceneToLoad and currentTp are set after Travel returns. This still works because
		// TravelRoutine reads them only after its first yield.
		Travel(AvanTravelPoint);
		sceneToLoad = "1.1";
		currentTp = TravelPoint.Avan;
	}

	public void TravelToKamengrad()
	{
		Travel(KamengradTravelPoint);
		sceneToLoad = "0.3";
		currentTp = TravelPoint.Kamengrad;
	}

	public void TravelToEasthaven()
	{
		Travel(EasthavenTravelPoint);
		sceneToLoad = "3.3";
		currentTp = TravelPoint.Easthaven;
	}

	/// <summary>
	/// Consumes the trip's cost before the routine starts; Init never sets both the slot index and
	/// the crafting source.
	/// </summary>
	private void Travel(Transform travelPos)
	{
		batTarget = travelPos;
		if (usableItemIndex.HasValue)
		{
			Singleton<CharacterInventory>.Instance.RemoveFromUsableItemSlot(usableItemIndex.Value);
		}
		else if (craftPresentation != null)
		{
			craftPresentation.RemoveCrafting();
		}
		// The string form of StartCoroutine passes travelPos as the routine's single argument.
		StartCoroutine("TravelRoutine", travelPos);
	}

	public IEnumerator TravelRoutine(Transform travelPos)
	{
		// An open vampire menu is closed through its normal close path.
		if (MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Vampire))
		{
			VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
			vampireView.ClickClose();
		}
		window.SetActive(value: false);
		H.print("Do travel anim");
		yield return new WaitForSeconds(0.2f);
		GameObject particle = UnityEngine.Object.Instantiate(particlesPrefab);
		Vector3 pos = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		particle.transform.position = new Vector3(pos.x, pos.y, particle.transform.position.z);
		ParticleSystem effectblack = particle.transform.Find("black").GetComponent<ParticleSystem>();
		ParticleSystem effectpurple = particle.transform.Find("purple").GetComponent<ParticleSystem>();
		effectblack.Play();
		effectpurple.Play();
		yield return new WaitForSeconds(0.1f);
		bat.transform.position = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		startPos = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		startScaleChar = MonoSingleton<CharacterMovement>.Instance.transform.localScale;
		// The character is hidden by shrinking it to near zero, and startScaleChar keeps the
		// original scale for the restore.
		MonoSingleton<CharacterMovement>.Instance.transform.localScale = new Vector3(1E-05f, 1E-05f, 1E-05f);
		bat.SetActive(value: true);
		yield return new WaitForSeconds(1.3f);
		H.print("Start Fade to black");
		yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack());
		// The character is parked far away while the world scenes unload.
		MonoSingleton<CharacterMovement>.Instance.SetCharacterAtPostion(new Vector3(-10000f, -10000f, 0f));
		H.print("Force unload all WorldPart Scenes");
		// Waits for the loader to report zero loaded scenes before placing the character at the
		// destination.
		WorldSceneLoader.ForceUnloadScenes(0);
		H.print("Wait until 0 loaded scenes");
		yield return StartCoroutine(MonoSingleton<SceneLoader>.Instance.WaitUntilNumberofScenesIsLoaded(0, delegate
		{
		}));
		H.print("0 scenes reached.");
		yield return new WaitForSeconds(1f);
		MonoSingleton<CharacterMovement>.Instance.SetCharacterAtPostion(travelPos.position);
		H.print("Waiting until 1 scene is loaded");
		// Polls every 0.25 seconds until the scene named sceneToLoad is loaded; the loop ends only
		// when it is.
		while (!SceneManager.GetSceneByName(sceneToLoad).isLoaded)
		{
			yield return new WaitForSeconds(0.25f);
		}
		H.print("Scene loaded. Setting new character postion");
		bat.transform.position = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		// Shifts the bat back from the character toward the start point. Each axis offset is its
		// share of the Manhattan distance times 9, clamped to ±5. For example, diff (20, -10)
		// gives a total of 30, so moveX = 6, clamped to 5, and moveY = -3.
		float diffx = startPos.x - travelPos.position.x;
		float diffy = startPos.y - travelPos.position.y;
		float totalDiff = Mathf.Abs(diffx) + Mathf.Abs(diffy);
		// Equal start and target would divide by zero; a total of 1 makes both offsets zero.
		if (totalDiff == 0f)
		{
			totalDiff = 1f;
		}
		float moveX = Mathf.Clamp(diffx / totalDiff * 9f, -5f, 5f);
		float movey = Mathf.Clamp(diffy / totalDiff * 9f, -5f, 5f);
		bat.transform.position = new Vector3(bat.transform.position.x + moveX, bat.transform.position.y + movey, bat.transform.position.z);
		yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToGame());
		yield return new WaitForSeconds(1f);
		// After the fade in, the original scale is restored and the particles replay at the
		// arrival point.
		MonoSingleton<CharacterMovement>.Instance.transform.localScale = startScaleChar;
		MonoSingleton<CharacterMovement>.Instance.gameObject.SetActive(value: true);
		particle.transform.position = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		bat.SetActive(value: false);
		effectblack.Play();
		effectpurple.Play();
		// Close hides all views, not only this one.
		Close();
		// Sets the world part id that matches currentTp, with the crazy-jump check enabled.
		SetCurrentWorldPartIdJustToBeSafe();
		// The particle object is destroyed after 2 seconds, and then the game is saved.
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Destroy(particle);
		PersistenceManager.SaveData();
	}

	public void SetCurrentWorldPartIdJustToBeSafe()
	{
		switch (currentTp)
		{
		case TravelPoint.Avan:
			MonoSingleton<CharacterMovement>.Instance.SetCurrentWorldPartId(WorldPartId.Avan, checkIfCrazyJump: true);
			break;
		case TravelPoint.Kamengrad:
			MonoSingleton<CharacterMovement>.Instance.SetCurrentWorldPartId(WorldPartId.Kamengrad, checkIfCrazyJump: true);
			break;
		case TravelPoint.Easthaven:
			MonoSingleton<CharacterMovement>.Instance.SetCurrentWorldPartId(WorldPartId.Easthaven, checkIfCrazyJump: true);
			break;
		}
	}

	/// <summary>
	/// Hides only this view, unlike Close, which hides every view.
	/// </summary>
	public void CloseTravelView()
	{
		MonoSingleton<ViewManager>.Instance.HideView(ViewType.Travel);
	}

	public override void Close()
	{
		MonoSingleton<ViewManager>.Instance.HideAllViews();
	}
}
