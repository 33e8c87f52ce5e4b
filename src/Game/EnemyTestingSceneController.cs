/*
 * Lets a test scene browse the enemy prefabs in Resources/Generics and the animation clips of each
 * one. Start loads the first prefab. The next and previous handlers step through the list with
 * wraparound, and each switch replaces the single instance under EnemyHolderParent and resets to
 * its first clip. Clip stepping plays the chosen clip by name on the current Animator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyTestingSceneController : MonoBehaviour {

	public GameObject EnemyHolderParent;

	List<GameObject> prefabs;
	GameObject currentPrefab;
	GameObject currentInstance;
	List<AnimationClip> clips;
	AnimationClip currentClip;
    Animator animator;

    public UILabel enemyNameLabel;
	public UILabel currentAnimationLabel;
	void Start () {
		// First throws if the folder holds no GameObjects, so at least one prefab must exist
		// there.
		prefabs = Resources.LoadAll<GameObject>("Generics").ToList();
		currentPrefab = prefabs.First<GameObject>();
		loadPrefab(currentPrefab);
	}

	private void loadPrefab(GameObject original) {
		NGUITools.DestroyChildren(EnemyHolderParent.transform);
		currentInstance = Instantiate (original, EnemyHolderParent.transform);
		currentInstance.transform.localPosition = Vector3.zero;
		// Each prefab needs an EnemyController and an Animator whose controller has at least one
		// clip, or the lines below fail.
		EnemyData data = currentInstance.GetComponent<EnemyController> ().enemyData;
		enemyNameLabel.text = data.Name;
        animator = currentInstance.GetComponent<Animator>();
		clips = animator.runtimeAnimatorController.animationClips.ToList();
		currentClip = clips.First();
		loadAnimation (currentClip);
	}

	private void loadAnimation(AnimationClip clip) {
        
		animator.Play (currentClip.name);
		currentAnimationLabel.text = clip.name;
	}

	/// <summary>
	/// Finds the current position by reference, then wraps: with 5 prefabs, index 4 goes to 0, and
	/// previousEnemyClicked takes 0 to 4.
	/// </summary>
	public void nextEnemyClicked() {
		int index = prefabs.IndexOf (currentPrefab);
		index ++;
		if (index >= prefabs.Count) {
			index = 0;
		}
		currentPrefab = prefabs [index];
		loadPrefab (currentPrefab);
	}

	public void previousEnemyClicked() {
		int index = prefabs.IndexOf (currentPrefab);
		index --;
		if (index < 0) {
			index = prefabs.Count-1;
		}
		currentPrefab = prefabs [index];
		loadPrefab (currentPrefab);
	}

	public void nextAnimationClicked() {
		int index = clips.IndexOf (currentClip);
		index ++;
		if (index >= clips.Count) {
			index = 0;
		}
		currentClip = clips [index];
		loadAnimation (currentClip);
	}

	public void previousAnimationClicked() {
		int index = clips.IndexOf (currentClip);
		index --;
		if (index < 0) {
			index = clips.Count-1;
		}
		currentClip = clips [index];
		loadAnimation (currentClip);
	}

	public void playCurrentAnimation() {
		animator.Play (currentClip.name);
	}

}
