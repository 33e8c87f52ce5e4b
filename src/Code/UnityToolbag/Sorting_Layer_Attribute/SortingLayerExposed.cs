using UnityEngine;

namespace UnityToolbag
{
	/// <summary>
	/// Exposes a sorting layer as a SortingLayer ID field in the inspector window.
	/// </summary>
	[AddComponentMenu("UnityToolbag/Sorting Layer Exposed")]
	public class SortingLayerExposed : MonoBehaviour
	{
	    /// <summary>
	    /// Unity creates this component itself; the constructor does no setup.
	    /// </summary>
	    public SortingLayerExposed() { }
	}
}
