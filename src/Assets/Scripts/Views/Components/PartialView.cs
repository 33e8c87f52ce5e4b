using UnityEngine;


/// <summary>
/// Container for scrollview content and nothing else
/// </summary>
public class PartialView : MonoBehaviour {
		
	public PartialView ()
	{
			
	}
		
	/// <summary>
	/// These hooks are empty here, and subclasses override them as needed.
	/// </summary>
	public virtual void Activate ()
	{
			
	}

	public virtual void Init ()
	{
			
	}
}
