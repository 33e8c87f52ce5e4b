// Stand-in for Dark Tonic's Master Audio PlaylistController (DarkTonic.MasterAudio): keeps the asked volume, plays no song.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class PlaylistController : MonoBehaviour
	{
		public float PlaylistVolume = 1f;

		/// <summary>No song plays without a sound device.</summary>
		public bool IsAnySongPlaying() { return false; }

		public void FadeToVolume(float targetVolume, float fadeTime) { PlaylistVolume = targetVolume; }
	}
}
