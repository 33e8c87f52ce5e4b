// Stand-in for Dark Tonic's Master Audio PlaylistController (DarkTonic.MasterAudio): plays no song.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class PlaylistController : MonoBehaviour
	{
		/// <summary>No song plays without a sound device.</summary>
		public bool IsAnySongPlaying() { return false; }

		public void FadeToVolume(float targetVolume, float fadeTime) { }
	}
}
