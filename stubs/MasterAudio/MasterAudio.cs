// Stand-in for Dark Tonic's Master Audio (DarkTonic.MasterAudio): there is no sound device, so every call is taken and nothing plays.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		static PlaylistController onlyPlaylistController;

		/// <summary>The scene's playlist controller; one that plays nothing is made when the scene holds none.</summary>
		public static PlaylistController OnlyPlaylistController
		{
			get
			{
				if (onlyPlaylistController == null) onlyPlaylistController = FindObjectOfType<PlaylistController>();
				if (onlyPlaylistController == null)
				{
					var go = new GameObject("PlaylistController");
					DontDestroyOnLoad(go);
					onlyPlaylistController = go.AddComponent<PlaylistController>();
				}
				return onlyPlaylistController;
			}
		}

		public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null) { return false; }

		public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false) { return null; }

		public static bool IsSoundGroupPlaying(string sType) { return false; }

		public static void TriggerPlaylistClip(string clipName) { }

		public static void FadePlaylistToVolume(float targetVolume, float fadeTime) { OnlyPlaylistController.FadeToVolume(targetVolume, fadeTime); }

		public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime)
		{
			foreach (PlaylistController p in FindObjectsOfType<PlaylistController>()) p.FadeToVolume(targetVolume, fadeTime);
		}
	}

	/// <summary>What PlaySound reports; no sound is ever played here, so PlaySound gives null as Master Audio does when nothing plays.</summary>
	public class PlaySoundResult
	{
	}
}
