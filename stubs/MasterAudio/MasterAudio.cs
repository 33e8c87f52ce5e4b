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

		public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f) { return false; }

		public static void PlaySound(string sType) { }

		public static bool IsSoundGroupPlaying(string sType) { return false; }

		public static void TriggerPlaylistClip(string clipName) { }

		public static void FadePlaylistToVolume(float targetVolume, float fadeTime) { }

		public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime) { }
	}
}
