// Stand-in for the SpriteGlow package's SpriteGlowEffect (SpriteGlow): keeps the outline settings; nothing is drawn.
using UnityEngine;

namespace SpriteGlow
{
	public class SpriteGlowEffect : MonoBehaviour
	{
		public Color GlowColor { get; set; } = Color.white;
		public float GlowBrightness { get; set; } = 2f;
		public int OutlineWidth { get; set; } = 1;
		public float AlphaThreshold { get; set; } = .01f;
		public bool DrawOutside { get; set; }
	}
}
