using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The player in the world: walks where the joystick points, counts steps, knows the world part it is in and the
// place a death brings it back to. When mainscene starts it is placed: after a fight where the fight began, else
// where the game put it (a loaded save), else at the start of a new game.
public class CharacterMovement : MonoSingleton<CharacterMovement>
{
	public static readonly Vector3 StartPosition = new Vector3(-3.42f, 2.11f, 0f);

	public Joystick leftJoystick;
	public float speed = 3f;

	[HideInInspector]
	public long StepsSinceStart;
	[HideInInspector]
	public long StepsSinceDynamicFight;

	private static readonly Dictionary<WorldPartId, Vector3> deathTravelPoints = new Dictionary<WorldPartId, Vector3>();
	private WorldPartId currentWorldPartId;
	private bool placed;

	public bool IsMoving { get; private set; }

	public bool HaveMoved { get; private set; }

	private void Awake()
	{
		if (leftJoystick == null)
		{
			leftJoystick = new GameObject("LeftJoystick").AddComponent<Joystick>();
			leftJoystick.transform.parent = transform;
		}
	}

	private void Start()
	{
		CarryOverData carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
		if (carryOverData != null && carryOverData.IsFightDone)
		{
			carryOverData.IsFightDone = false;
			SetCharacterAtPostion(carryOverData.CharacterPosition);
			transform.eulerAngles = carryOverData.CharacterRotation;
		}
		else if (Singleton<PVPMatch>.Instance.pvpMatchIsActive())
		{
			SetCharacterAtPostion(Singleton<PVPMatch>.Instance.characterPositionBeforeFight);
		}
		else if (!placed)
		{
			SetCharacterAtPostion(StartPosition);
		}
	}

	private void Update()
	{
		Vector2 direction = leftJoystick.fingerOnJoystick ? leftJoystick.direction : Vector2.zero;
		IsMoving = direction.sqrMagnitude > 0.0001f;
		if (!IsMoving)
		{
			return;
		}
		HaveMoved = true;
		transform.position += new Vector3(direction.x, direction.y, 0f) * speed * Time.deltaTime;
		MonoSingleton<ViewManager>.Instance.mapView.updatePlayerMarkerPosition(transform.position); // the map's marker, which the minimap reads, walks along
		if (direction.x != 0f)
		{
			transform.eulerAngles = new Vector3(0f, direction.x < 0f ? 180f : 0f, 0f);
		}
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public Vector3 GetRotation()
	{
		return transform.eulerAngles;
	}

	public void SetCharacterAtPostion(Vector3 position)
	{
		StopMovement();
		transform.position = position;
		MonoSingleton<ViewManager>.Instance.mapView.updatePlayerMarkerPosition(position); // the map's marker, which the minimap reads, too
		placed = true;
		MonoSingleton<GameInitilizer>.Instance.IsCharacterPlaced = true;
	}

	public void StopMovement()
	{
		leftJoystick.Release();
		IsMoving = false;
	}

	public WorldPartId GetCurrenWorldPartId()
	{
		return currentWorldPartId;
	}

	// checkIfCrazyJump: the part has a death travel point, so a death now brings the character back here.
	public void SetCurrentWorldPartId(WorldPartId worldPartId, bool checkIfCrazyJump)
	{
		currentWorldPartId = worldPartId;
		if (!checkIfCrazyJump)
		{
			return;
		}
		Singleton<Character>.Instance.lastValidDeathPlace = worldPartId;
		WorldPartCollision worldPart = FindWorldPart(worldPartId);
		if (worldPart != null)
		{
			deathTravelPoints[worldPartId] = worldPart.deathTravelPoint.transform.position;
		}
	}

	// Back to the death travel point of the last valid death place (the start village when it is not known).
	public void SetPositionAtDeath()
	{
		WorldPartId deathPlace = Singleton<Character>.Instance.lastValidDeathPlace;
		WorldPartCollision worldPart = FindWorldPart(deathPlace);
		Vector3 position;
		if (worldPart != null)
		{
			position = worldPart.deathTravelPoint.transform.position;
		}
		else if (!deathTravelPoints.TryGetValue(deathPlace, out position))
		{
			position = StartPosition;
		}
		SetCharacterAtPostion(position);
		SetCurrentWorldPartId(deathPlace, false);
	}

	private static WorldPartCollision FindWorldPart(WorldPartId worldPartId)
	{
		return FindObjectsOfType<WorldPartCollision>().FirstOrDefault(x => x.worldPartId == worldPartId && x.deathTravelPoint != null);
	}
}
