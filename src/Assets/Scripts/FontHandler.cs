using System.Linq;
using UnityEngine;

// Puts a font that has the letters of every language (Cyrillic, accents) on all labels, for a translated game.
public class FontHandler : MonoSingleton<FontHandler>
{
	public Font unicodeFont;

	public void ReplaceAllFonts()
	{
		if (unicodeFont == null)
		{
			unicodeFont = Resources.Load<Font>("Fonts/Unicode");
		}
		foreach (Transform root in FindObjectsOfType<Transform>().Select(t => t.root).Distinct())
		{
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true))
			{
				label.trueTypeFont = unicodeFont;
			}
		}
	}
}
