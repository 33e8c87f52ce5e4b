/*
 * Drives one fighter's Animator, sound cues, movement and combat effects in a battle, using the
 * CreatureController for anchor transforms and the opponent. setup stores the character,
 * controller and Rigidbody2D and must run before any movement, throw or effect call; Start fetches
 * the Animator and puppet rig that triggers and flipping depend on. Several coroutines wait on
 * flags that separate calls release: runTo waits for jumpUp to clear waitingForJump, and
 * throwWeaponFractureRoutine waits for drawBackWeaponFracture. The shadow projectile is created
 * first, which turns off the creature's physics, and is then shot, which turns physics back on 0.3
 * s later. While pickupEnemy's flag is set, Update repositions the opponent every frame.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Start fetches the Animator with GetComponent, and this attribute ensures one exists.
/// </summary>
[RequireComponent(typeof(Animator))]
public class CharacterAnimationController : MonoBehaviour
{
	private Character character;
	public CreatureController creatureController;

	public UITweener biteDarkenTween;
	public SpriteRenderer biteDarkenSpriteRenderer;
	public UI2DSprite biteBloodFXSpriteRenderer;
	public UITweener biteBloodFXTween;
	public GameObject earthDomeEffect;

	public HandHeldGUIElements leftHandCharacterActions;
	public HandHeldGUIElements rightHandCharacterActions;

	/// <summary>
	/// Passed to the jump move and also timed against it: runTo waits jumpSpeed - 0.05 s (0.45 s at
	/// the default) before triggering FlyJumpLand.
	/// </summary>
	public float jumpSpeed = 0.5f;
	public float jumpBackFlipSpeed = 0.3f;
	/// <summary>
	/// Flight time passed to the throw-speed calculation; throwWeaponFractureRoutine also stops
	/// waiting for a hit after this plus 0.1 s, which is 0.4 s at the default.
	/// </summary>
	public float weaponThrowAirTime = 0.3f;

	public float runToEnemySpeed;
	public Transform playerSpine;
	public Vector3 pickupEnemyOffset;

	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public Rigidbody2D creatureRigidbody2d;
	[HideInInspector]
	public Puppet2D.Puppet2D_GlobalControl puppetController;

	public Transform playerTransform;

	public CharacterHand[] characterHands;

	/// <summary>
	/// Set by drawBackWeaponFracture and reset by throwWeaponFractureRoutine, which keeps the
	/// thrown weapon away from the hand until it becomes true.
	/// </summary>
	private bool tryingToCatchWeaponAfterFracture;

	public Vector3 jumpDestination;

	/// <summary>
	/// Raised by runTo before the jump-start trigger and cleared by jumpUp; the jump movement does
	/// not start while it is true.
	/// </summary>
	public bool waitingForJump;

	public ParticleSystem shadowEnchant;
	public ParticleSystem shadowCleave;

	public GameObject shadowProjectilePrefab;
	public GameObject shadowProjectileInstance;

	public ParticleSystem backstabSmokeEffectFree1;
	public ParticleSystem backstabSmokeEffectFree2;
	public Transform backstabSmokeEffectTransform1;
	public Transform backstabSmokeEffectTransform2;
	public BackstabHitsFX backstabHitsFX;

	/// <summary>
	/// Vertical scale for FollowArc: the arc's Y offset from its center is multiplied by this, so 1
	/// traces a half circle and 0.5 a half ellipse of half the height.
	/// </summary>
	public float radiusTmp = 1;
	public float projectileSpeed = 10f;

	/// <summary>
	/// Must be called before runTo or any throw or effect method, which use the stored character,
	/// controller and Rigidbody2D.
	/// </summary>
	public void setup(Character character, CreatureController creatureController)
	{
		this.character = character;
		this.creatureController = creatureController;
		creatureRigidbody2d = GetComponent<Rigidbody2D>();

	}
	
	/// <summary>
	/// Releases a jumping runTo, which yields every frame until this runs.
	/// </summary>
	public void jumpUp()
	{
		waitingForJump = false;
	}

	private bool _showWeapons = false;

	/// <summary>
	/// The setter pushes the value to every hand on each assignment, even when it is unchanged.
	/// </summary>
	public bool ShowWeapons
	{
		get
		{
			return _showWeapons;
		}
		set
		{
			_showWeapons = value;
			showOrHideWeapons();
		}
	}

	public void gotHit(PlayerData playerData)
	{
		// Health is written as an int before the trigger so GetHit transitions see the new value;
		// a health of 0.6 becomes 0.
		animator.SetInteger("Health", (int)playerData.Health);
		animator.SetTrigger("GetHit");
		if (playerData.GetCharacter().IsFemale)
		{
			MasterAudio.PlaySoundAndForget("female_gethit");
		} else
		{
			MasterAudio.PlaySoundAndForget("male_gethit");
		}
	}

	public void dodge()
	{
		animator.SetTrigger("Dodge");
		MasterAudio.PlaySoundAndForget("dodge");
	}

	public void block()
	{
		animator.SetTrigger("ShieldBlockL");
		MasterAudio.PlaySoundAndForget("block");
	}

	public void swingSound()
	{
		MasterAudio.PlaySoundAndForget("swing");
	}

	public void thrustSound()
	{
		MasterAudio.PlaySoundAndForget("swing");
	}

	public void bluntSound()
	{
		MasterAudio.PlaySoundAndForget("swing3");
	}
	
	public void showOrHideWeapons()
	{
		foreach (CharacterHand characterHand in characterHands)
			characterHand.showWeapon(ShowWeapons);
	}

	public void playSharpenWeaponSound()
	{
		MasterAudio.PlaySound("sword-unsheathe4");
	}
	
	public void hideWeapons()
	{
		ShowWeapons = false;
	}

	public void showWeapons()
	{
		ShowWeapons = true;
	}

	public void sheathWeapons()
	{
		// The bool is updated before the shared trigger fires, so the single Sheath-Unsheath
		// trigger serves both directions.
		animator.SetBool("WeaponsEquipped", false);
		animator.SetTrigger("Sheath-Unsheath");
	}

	public void unsheathWeapons()
	{
		animator.SetBool("WeaponsEquipped", true);
		animator.SetTrigger("Sheath-Unsheath");
	}

	//This is kind of a hack. It could be a lot cleaner.
	public void triggerAnimationByButtonName()
	{
		// The selected UI object's name, trimmed of surrounding whitespace, is the trigger name,
		// so a UI object must be selected when this runs.
		animator.SetTrigger(EventSystem.current.currentSelectedGameObject.name.Trim());
	}

	// Use this for initialization
	void Start()
	{
		animator = GetComponent<Animator>();
		puppetController = GetComponent<Puppet2D.Puppet2D_GlobalControl>();

	}

	// Update is called once per frame
	void Update()
	{
		// pickupEnemy and releaseEnemy toggle isPickedUp; while it is set, the opponent's position
		// is rebuilt each frame from the spine's X plus pickupEnemyOffset.
		if (creatureController != null && creatureController.getOpponent().isPickedUp)
		{
			creatureController.getOpponent().transform.position = H.putInVectorAtX(playerSpine.position.x, creatureController.getOpponent().transform.position) + pickupEnemyOffset;
		}
	}

	/// <summary>
	/// Moves mover along a half arc from start to end over duration seconds, keeping its Z, and
	/// finishes exactly on end.
	/// </summary>
	public IEnumerator FollowArc(Transform mover, Vector2 start, Vector2 end, float duration) {
		Vector2 difference = end - start;
		float span = difference.magnitude;
		float radius = Vector2.Distance(end, start) / 2 * radiusTmp;
		float absRadius = Mathf.Abs(radius);
		// The radius is fixed at half the span, so the square-root term below is zero and the
		// center is the midpoint of start and end.
		radius = absRadius = span/2;
		Vector2 perpendicular = new Vector2(difference.y, -difference.x)/span;
		perpendicular *= Mathf.Sign(radius) * Mathf.Sqrt(radius * radius - span * span / 4);
		Vector2 center = start + difference / 2 + perpendicular;

		Vector2 toStart = start - center;

		float startAngle = Mathf.Atan2(toStart.y, toStart.x);

		Vector2 toEnd = end - center;
		float endAngle = Mathf.Atan2(toEnd.y, toEnd.x);

		// Wraps the angle difference into the range -π to π. For start (0,0) and end (2,0): center
		// (1,0), startAngle π, endAngle 0, so (-π + 5π) % 2π - π = -π, and the angle sweeps from π
		// down to 0 through π/2, passing above the line.
		float travel = (endAngle - startAngle + Mathf.PI * 5) % (Mathf.PI * 2) - Mathf.PI;

		float progress = 0;
		do {
			// Progress is applied before it is incremented, so the first frame sits at start; the
			// do-while always runs at least once.
			float angle = startAngle + progress * travel;
			Vector2 arcPos = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * absRadius;
			Vector2 newPos = center + new Vector2(arcPos.x, arcPos.y * radiusTmp);

			mover.position = new Vector3(newPos.x, newPos.y, mover.position.z);

			progress += Time.deltaTime / duration;
			yield return null;
		} while (progress < 1);

		// Progress can overshoot 1 on the last frame, so the final position is set explicitly.
		mover.position = new Vector3(end.x, end.y, mover.position.z);
	}
	/// <summary>
	/// Moves the player horizontally to targetPosition, by flying jump when allowed and far enough
	/// away, otherwise by running, then sets the final facing.
	/// </summary>
	public IEnumerator runTo (Vector3 targetPosition, float speed)
	{
		creatureRigidbody2d.velocity = Vector2.zero;
		// Only X changes: Y and Z are taken from the player's current position.
		targetPosition.y = playerTransform.position.y;
		targetPosition.z = playerTransform.position.z;

		Vector3 diff = transform.position - targetPosition;
		float curDistance = diff.sqrMagnitude;
		// Compares squared distance, so anything within about 0.32 units counts as already there,
		// and the final facing step is skipped.
		if (curDistance < 0.1f) {
			yield break;
		}
		// True when this creature's start anchor lies left of the opponent's start anchor.
		bool defaultLookingRight = creatureController.anchors.creatureStartPosition.position.x < creatureController.getOpponent().anchors.creatureStartPosition.position.x;
		bool leftToRight = (playerTransform.position.x < targetPosition.x);
		bool jumped = false;
		// Jumping is allowed in the editor or when a Wings cosmetic is equipped, and only beyond a
		// squared distance of 5 (about 2.24 units).
		if (Application.isEditor || character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Wings) != null)
		{
			if (curDistance > 5)
			{
				waitingForJump = true;

				bool normalJump = defaultLookingRight && leftToRight || !defaultLookingRight && !leftToRight;
				normalJump = true;
				if (normalJump)
				{
					// Faces the direction of travel: flip true, which faceLeft uses, is set when
					// moving left.
					flipPlayer( !leftToRight );
					animator.SetTrigger("FlyJumpStart");
				} else
				{
					animator.SetTrigger("BackFlip");
				}
				// Parks here until jumpUp clears the flag.
				while (waitingForJump)
				{
					yield return null;
				}
				if (normalJump)
				{
					// The move is not awaited; the landing trigger is timed against jumpSpeed, and
					// the velocity is zeroed after a short settle.
					StartCoroutine(H.MoveToVectorRoutineNoZ(playerTransform, targetPosition, jumpSpeed));
					yield return new WaitForSeconds(jumpSpeed - 0.05f);
					animator.SetTrigger("FlyJumpLand");
					yield return new WaitForSeconds(0.08f);
					transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				} else
				{
					yield return StartCoroutine(
						FollowArc(playerTransform, playerTransform.position, targetPosition, jumpBackFlipSpeed)
					);
					transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
					yield return new WaitForSeconds(0.1f);
				}

				jumped = true;
			}
		}
		if (!jumped)
		{
			flipPlayer( !leftToRight );
			animator.SetTrigger("Run");
			// The callback sets animator speed to -4x² + 4x: 0 at x = 0, peaking at 1 at x = 0.5,
			// and back to 0 at x = 1.
			yield return H.SmoothMoveToVectorRoutineNoZ(playerTransform, targetPosition, speed, (x) =>
			{
				double i1 = -4;
				double i2 = 4;
				var maxspeed = (float)(i1 * Math.Pow(x, 2) + i2 * x);
				animator.speed = maxspeed;
			});
			// Restores normal playback speed, which the callback left near 0.
			animator.speed = 1;
			animator.SetTrigger("CombatIdle");
		}
		// If flip still holds !leftToRight from before the move, the first branch yields
		// leftToRight && !leftToRight = false (facing right) and the second yields !leftToRight ||
		// leftToRight = true (facing left), so the creature ends facing its default side.
		if (defaultLookingRight) {
			flipPlayer(!(!leftToRight || !puppetController.flip));
		} else {
			flipPlayer(!leftToRight || !puppetController.flip);
		}
	}

	public void flipPlayer( bool flip )
	{
		puppetController.flip = flip;
	}

	public void flipPlayer()
	{
		puppetController.flip = !puppetController.flip;
	}

	public void faceRight()
	{
		flipPlayer(false);
	}

	public void faceLeft()
	{
		flipPlayer(true);
	}

	public void runToEnemy(float runSpeed = 0f)
	{
		// A speed of 0 means use runToEnemySpeed.
		if (runSpeed == 0f)
		{
			runSpeed = runToEnemySpeed;
		}
		StartCoroutine(runTo(creatureController.anchors.opponentFrontPosition.position, runSpeed));
	}



	public void runToStartPos(float runSpeed = 0f)
	{
		if (runSpeed == 0f)
		{
			runSpeed = runToEnemySpeed;
		}
		StartCoroutine(runTo(creatureController.anchors.creatureStartPosition.position, runSpeed));
	}

	public void runToFleePos(float runSpeed = 0f)
	{
		if (runSpeed == 0f)
		{
			runSpeed = runToEnemySpeed;
		}

		// Vector3 is a value type, so shifting fleePos moves the target 10 units left of the start
		// anchor without changing the anchor.
		Vector3 fleePos = new Vector3(creatureController.anchors.creatureStartPosition.position.x, creatureController.anchors.creatureStartPosition.position.y, creatureController.anchors.creatureStartPosition.position.z);
		fleePos.x -= 10;
		StartCoroutine(runTo(fleePos, runSpeed));
	}

	

	/// <summary>
	/// Like runToEnemy, but callers can yield on it to wait until the move ends.
	/// </summary>
	public IEnumerator runToEnemyRoutine(float runSpeed = 0f)
	{
		if (runSpeed == 0f)
		{
			runSpeed = runToEnemySpeed;
		}

		yield return StartCoroutine(runTo(creatureController.anchors.opponentFrontPosition.position, runSpeed));

	}

	public IEnumerator runToStartPosRoutine(float runSpeed = 0f)
	{
		if (runSpeed == 0f)
		{
			runSpeed = runToEnemySpeed;
		}

		yield return StartCoroutine(runTo(creatureController.anchors.creatureStartPosition.position, runSpeed));

	}

	/// <summary>
	/// Yielding on this holds the caller 1.2 s after the thrust trigger.
	/// </summary>
	public IEnumerator attack()
	{
		animator.SetTrigger("ThrustR");
		yield return new WaitForSeconds(1.2f);
	}

	public void moveToBehindEnemy()
	{
		transform.position = creatureController.anchors.opponentBackPosition.position;

	}

	public void moveToStartPosition()
	{
		transform.position = creatureController.anchors.creatureStartPosition.position;
	}

	public void win()
	{
		foreach (CharacterHand characterHand in characterHands)
			characterHand.TurnOffQualityFx();
		
		animator.SetTrigger("Win");
	}

	public void die()
	{
		foreach (CharacterHand characterHand in characterHands)
			characterHand.TurnOffQualityFx();
		
		animator.SetTrigger("Die02");
	}

	public void releaseWeapons()
	{
		foreach (CharacterHand characterHand in characterHands)
		{
			if (characterHand.handheldInScene != null)
			{
				// Reparented to this creature and switched to physics, so released weapons fall
				// freely instead of following the hand bones.
				characterHand.handheldInScene.transform.parent = transform;
				characterHand.handheldInScene.enablePhysics(true);
			}
		}
	}

	public void throwWeaponFracture()
	{
		StartCoroutine(throwWeaponFractureRoutine());
	}

	public void drawBackWeaponFracture()
	{
		tryingToCatchWeaponAfterFracture = true;
	}

	public IEnumerator throwWeaponFractureRoutine()
	{
		// Requires a right hand holding an item; its local pose and parent are saved so the weapon
		// can return to the same spot later.
		HandHeldInScene rHandHeldInScene = characterHands.FirstOrDefault(x => x.inHand == HeldInHand.Right).handheldInScene;

		Vector3 startingLocalPos = rHandHeldInScene.transform.localPosition;
		Quaternion startingLocalRotation = rHandHeldInScene.transform.localRotation;
		Transform weaponParent = rHandHeldInScene.transform.parent;
		
		// Detached so the throw happens in world space, independent of the hand's animation.
		rHandHeldInScene.transform.parent = null;

		Rigidbody2D rb2d = rHandHeldInScene.GetComponent<Rigidbody2D>();

		throwWeaponAtEnemy(rb2d);

		rHandHeldInScene.setSpriteShiny();

		rHandHeldInScene.detectEnemyCollision = true;
		float timePassedSinceThrow = 0;
		H.print("Waiting for weapon to collide with enemy...");
		// Waits for a collision report or a timeout of weaponThrowAirTime + 0.1 s, whichever comes
		// first.
		while (!rHandHeldInScene.hasCollidedWithEnemy)
		{
			yield return null;
			timePassedSinceThrow += Time.deltaTime;
			if (timePassedSinceThrow > weaponThrowAirTime + 0.1f)
				break;
		}
		H.print("Weapon collided with enemy!");
		rHandHeldInScene.detectEnemyCollision = false;
		// Both flags are reset so a later throw starts clean.
		rHandHeldInScene.hasCollidedWithEnemy = false;

		// The weapon stays where the throw left it until drawBackWeaponFracture is called.
		while (!tryingToCatchWeaponAfterFracture)
		{
			yield return null;
		}
		tryingToCatchWeaponAfterFracture = false;

		rb2d.simulated = false;
		rb2d.velocity = Vector2.zero;

		// The saved local pose is converted through the parent's current transform, so the weapon
		// returns to the hand even if the hand has moved since the throw.
		Vector3 targetPos = weaponParent.TransformPoint(startingLocalPos);
		Quaternion targetRotation = weaponParent.rotation * startingLocalRotation;
		// Rotation is started without waiting and uses the same 0.3 s as the move it runs
		// alongside, so both finish together.
		StartCoroutine(H.smoothRotateTo(rHandHeldInScene.transform, targetRotation, 0.3f));

		yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(rHandHeldInScene.transform, targetPos, 0.3f));

		rHandHeldInScene.transform.parent = weaponParent;
		rHandHeldInScene.resetSpriteShiny();

		animator.SetTrigger("SpellFractureCatch");


		yield return null;
	}

	public IEnumerator drawBackWeaponFractureRoutine()
	{
		yield return null;
	}

	public void throwRightHandWeapon()
	{
		StartCoroutine(throwRightHandWeaponRoutine());
	}

	public void throwWeaponAtEnemy(Rigidbody2D throwThis)
	{
		Rigidbody2D enemyRb2d = creatureController.getOpponent().GetComponent<Rigidbody2D>();

		// Aims at the opponent's Rigidbody2D world center of mass rather than its transform
		// origin.
		Vector2 target = enemyRb2d.worldCenterOfMass;
		
		Vector2 bestThrowSpeed = H.calculateBestThrowSpeed(throwThis.transform.position.to2D(), target, weaponThrowAirTime);
		throwThis.simulated = true;

		// Torque scales with the weapon's mass: a mass of 2 gives -400 * 0.2 = -80; a negative 2D
		// torque spins clockwise.
		float torqueFactor = throwThis.mass / 10;

		throwThis.velocity = bestThrowSpeed;

		float off = 1;
		if (bestThrowSpeed.x < 0)
		{
			off = 1f;
		}
		throwThis.AddTorque(-400 * torqueFactor * off, ForceMode2D.Force);
	}

	/// <summary>
	/// Throws the right-hand weapon for good: hands the UI over to the left-hand item, waits 3 s,
	/// fades the weapon out over inTime seconds, then destroys it.
	/// </summary>
	public IEnumerator throwRightHandWeaponRoutine(float inTime = 1)
	{
		HandHeldInScene rHandHeldInScene = characterHands.FirstOrDefault(x => x.inHand == HeldInHand.Right).handheldInScene;

		rHandHeldInScene.transform.parent = null;

		rightHandCharacterActions.setHandHeldActions(null, character, false);
		// The left item is cast with as, so an item that is not a HandHeld is passed as null.
		leftHandCharacterActions.setHandHeldActions(character.characterEquipment.GetEquipedItem(ItemSlotType.HandLeft) as HandHeld, character, true);

		Rigidbody2D rb2d = rHandHeldInScene.GetComponent<Rigidbody2D>();

		throwWeaponAtEnemy(rb2d);

		yield return new WaitForSeconds(3);

		List<SpriteRenderer> rends = rb2d.gameObject.GetComponentsInChildren<SpriteRenderer>().ToList();

		float timePassed = 0;
		while (timePassed <= inTime)
		{
			foreach (var rend in rends)
			{
				// Alpha falls linearly from 1; with inTime 1 and 0.25 s elapsed it is 0.75,
				// whatever the sprite's original alpha.
				float newAlpha = 1 - timePassed / inTime;		
				rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, newAlpha);
			}

			yield return null;

			timePassed += Time.deltaTime;
		}

		// The loop can end with a small positive alpha, so every sprite is forced fully
		// transparent before destruction.
		foreach (var rend in rends)
		{
			rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0f);
		}

		Destroy(rb2d.gameObject);
	}

	public void effectShadowEnchant()
	{
		shadowEnchant.gameObject.SetActive(true);
		shadowEnchant.Play(true);
	}

	public void setEffectEarthDome(bool visible)
	{
		earthDomeEffect.SetActive(visible);
	}

	public void effectShadowCleave()
	{
		shadowCleave.gameObject.SetActive(true);
		shadowCleave.Play(true);
	}

	public void createShadowProjectile()
	{
		// Creature physics stays off until shootShadowProjectile re-enables it 0.3 s after firing.
		creatureController.rigidBody2D.simulated = false;
		Transform tp = characterHands.FirstOrDefault(x => x.inHand == HeldInHand.Right).transform;
		var go = Instantiate(shadowProjectilePrefab, tp.position, Quaternion.identity);
		shadowProjectileInstance = go;
		Vector2 enemyPosition = creatureController.getOpponent().rigidBody2D.worldCenterOfMass;
		Vector3 enemyPos3D = new Vector3(enemyPosition.x, enemyPosition.y + 0.4f, go.transform.position.z);
		// The look target is at the projectile's own Z and 0.4 above the opponent's center of
		// mass, so the forward axis lies in the 2D plane and shootShadowProjectile can push along
		// it.
		go.transform.LookAt(enemyPos3D);
		StartCoroutine(scaleShadowProjectile());
	}

	public IEnumerator scaleShadowProjectile(float inTime = 0.45f)
	{
		// Waits one frame before reading the new instance's component, and another after spawning,
		// before growing the particle's scale from near zero to 1 over inTime; at 0.225 s of 0.45
		// s the scale is 0.5.
		float timePassed = 0.0001f;
		Vector3 targetScale = Vector3.one;
		yield return null;
		MagicProjectileScript2D projectileParticleScript = shadowProjectileInstance.GetComponent<MagicProjectileScript2D>();
		projectileParticleScript.setDamageType(character.ConjureDamageType);
		projectileParticleScript.spawnProjectile();
		Transform projectileParticle = projectileParticleScript.projectileParticle.transform;
		yield return null;
		while (timePassed < inTime)
		{
			var fraction = timePassed / inTime;
			Vector3 newScale = fraction * targetScale;
			projectileParticle.transform.localScale = newScale;

			timePassed += Time.deltaTime;
			yield return null;
		}

		projectileParticle.transform.localScale = targetScale;
	}

	public void shootShadowProjectile()
	{
		shadowProjectileInstance.GetComponent<Rigidbody2D>().AddForce(shadowProjectileInstance.transform.forward * projectileSpeed);
		// Invoke finds the method by name, so the string must match
		// enableSimulatedCreaturePhysics.
		Invoke("enableSimulatedCreaturePhysics", 0.3f);
	}

	private void enableSimulatedCreaturePhysics()
	{
		creatureController.rigidBody2D.simulated = true;
	}

	public void biteDarkenEnv()
	{
		// The renderer is enabled before the darkening tween; biteLightenEnv only reverses the
		// tween and leaves the renderer on.
		biteDarkenSpriteRenderer.enabled = true;
		biteDarkenTween.PlayForward();
	}

	public void biteLightenEnv()
	{
		biteDarkenTween.PlayReverse();
	}

	public void biteBloodFX()
	{
		FXManager.Instance.spawnBloodBiteFX(creatureController.getOpponent().defaultMessageAnchor);
	}

	public void pickupEnemy()
	{
		creatureController.getOpponent().isPickedUp = true;
	}

	public void releaseEnemy()
	{
		creatureController.getOpponent().isPickedUp = false;
	}

	public void letEnemyRunBackIn()
	{
		// Health is truncated to int, so an opponent at 0.5 counts as 0 and stays put.
		if ((int)creatureController.getOpponent().getCreatureData().Health > 0)
		{
			// Started on this component, so the opponent's run is tied to this object's coroutines
			// rather than its own.
			StartCoroutine(creatureController.getOpponent().runToStartPosRoutine(1f));
		}
	}

	public void playBackstabSmokeFXAtPlayerCurrentPos()
	{
		// Smoke effect 1 is shared by the current-position and start-position variants; effect 2
		// is used behind the enemy.
		backstabSmokeEffectTransform1.position = H.putInVectorAtX(creatureController.transform.position.x, backstabSmokeEffectTransform1.position);
		backstabSmokeEffectFree1.Play();

	}

	public void playBackstabSmokeFXBehindEnemy()
	{
		backstabSmokeEffectTransform2.position = H.putInVectorAtX(creatureController.anchors.opponentBackPosition.position.x, backstabSmokeEffectTransform2.position);
		backstabSmokeEffectFree2.Play();
	}


	public void playBackstabSmokeFXAtPlayerStartPos()
	{
		backstabSmokeEffectTransform1.position = H.putInVectorAtX(creatureController.anchors.creatureStartPosition.position.x, backstabSmokeEffectTransform1.position);
		backstabSmokeEffectFree1.Play();

	}
}
