/*
 * Applies a stored face preset: each of the four linked slots is set to its configured variation
 * index for the given character, in the order head shape, eyes, lips, nose.
 */
using UnityEngine;

public class AppearanceFacePreset : MonoBehaviour {
	public AppearanceCustomization headshape;
	public AppearanceCustomization eyes;
	public AppearanceCustomization lips;
	public AppearanceCustomization nose;

	public int headshapeIndex;
	public int eyesIndex;
	public int lipsIndex;
	public int noseIndex;

	public void setFacePreset(Character character){
		headshape.setCustomization (headshapeIndex, character);
		eyes.setCustomization (eyesIndex, character);
		lips.setCustomization (lipsIndex, character);
		nose.setCustomization (noseIndex, character);

	}
}
