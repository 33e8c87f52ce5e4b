/*
 * Spawns blood effects through FXPrefabSpawner components and drives two bat swarm particle
 * effects. Each swarm starts at whichever of two start markers is nearer the enemy and flies to
 * the enemy. Callers yield on these coroutines. batSwarmEnemyFXHide sends the enemy swarm back to
 * the marker nearest its current position, then stops and deactivates it.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class FXManager : MonoSingleton<FXManager> {
	public FXPrefabSpawner bloodFX;
	public FXPrefabSpawner bloodCritFX;
	public FXPrefabSpawner bloodBiteFX;
	public ParticleSystem batSwarmEnemyFX;
	public ParticleSystem batSwarmStartFX;
	public Transform batEnemyFXSStartPosRight;
	public Transform batEnemyFXSStartPosLeft;
	public GameObject qualityFX1;
	public GameObject qualityFX2;
	public GameObject qualityFX3;

	public void spawnBloodFX(Transform position)
	{
		bloodFX.Spawn(position);
	}

	public void spawnBloodCritFX(Transform position)
	{
		bloodCritFX.Spawn(position);
	}

	public void spawnBloodBiteFX(Transform position)
	{
		bloodBiteFX.Spawn(position, true);
	}

	public IEnumerator batSwarmEnemyFXMoveToEnemy(Transform enemyTransform)
	{
		batSwarmEnemyFX.gameObject.SetActive (true);
		batSwarmEnemyFX.transform.position = getClosestBatSwarmStartPos (enemyTransform).position;
		// Waits one frame after activating and placing the swarm before the sound and particles
		// start.
		yield return null;
		MasterAudio.PlaySound ("bats");
		batSwarmEnemyFX.Play(true);
		// The enemy position is captured once, so the swarm flies over 0.3 seconds to where the
		// enemy was at that moment.
		Vector3 target = enemyTransform.position;
		yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ (batSwarmEnemyFX.transform, target, .3f));
	}

	public IEnumerator batSwarmEnemyFXHide() {
		Vector3 target = getClosestBatSwarmStartPos (batSwarmEnemyFX.transform).position;
		yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ (batSwarmEnemyFX.transform, target, .3f));
		batSwarmEnemyFX.Stop (true);
		batSwarmEnemyFX.gameObject.SetActive (false);
	}

	public IEnumerator batSwarmStartFXPlay(Transform enemyTransform)
	{
		batSwarmStartFX.gameObject.SetActive (true);
		batSwarmStartFX.transform.position = getClosestBatSwarmStartPos (enemyTransform).position;
		yield return null;
		MasterAudio.PlaySound ("bats");
		batSwarmStartFX.Play(true);
		Vector3 target = enemyTransform.position;
		yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ (batSwarmStartFX.transform, target, .3f));
	}

	private Transform getClosestBatSwarmStartPos(Transform enemyTransform)
	{
		// Only x and y count toward distance. On a tie the left marker wins.
		Vector2 enemyVector = new Vector2 (enemyTransform.position.x, enemyTransform.position.y);
		Vector2 right = new Vector2 (batEnemyFXSStartPosRight.position.x, batEnemyFXSStartPosRight.position.y);
		Vector2 left = new Vector2 (batEnemyFXSStartPosLeft.position.x, batEnemyFXSStartPosLeft.position.y);
		float distanceRight = Vector2.Distance (enemyVector, right);
		float distanceLeft = Vector2.Distance (enemyVector, left);
		if (distanceRight < distanceLeft) {
			return batEnemyFXSStartPosRight;
		} else {
			return batEnemyFXSStartPosLeft;
		}
	}
}
