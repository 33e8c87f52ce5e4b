using UnityEngine;

namespace UnityToolbag
{
	/// <summary>
	/// Simple property attribute to make a string property into a sorting layer general_use dropdown.
	/// </summary>
	public class SortingLayerAttribute : PropertyAttribute
	{
	    /// <summary>
	    /// Parameterless constructor; the attribute carries no settings of its own.
	    /// </summary>
	    public SortingLayerAttribute() { }
	}
}
