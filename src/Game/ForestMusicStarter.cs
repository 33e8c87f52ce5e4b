/*
 * Waits secondsToWait after Start, then triggers the track playlist clip unless a listed sound
 * group or any playlist song is playing. The check runs once, at the end of the wait.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

public class ForestMusicStarter : MonoBehaviour {

    public string[] dontStartIfTheseSoundsPlay;
    public int secondsToWait = 4;
	public string track = "woods";

	void OnTriggerEnter2D(Collider2D collision) {
	}

	void Start () {
		StartCoroutine (checkIfShouldPlay ());
	}

	IEnumerator checkIfShouldPlay() {
		
		yield return new WaitForSeconds (secondsToWait);
        foreach(string sound in dontStartIfTheseSoundsPlay) {
            if (MasterAudio.IsSoundGroupPlaying(sound)) {
                yield break;
            }
        }
		if (MasterAudio.OnlyPlaylistController.IsAnySongPlaying ()) {
			yield break;
		}
		MasterAudio.TriggerPlaylistClip(track);
	
	}
}
