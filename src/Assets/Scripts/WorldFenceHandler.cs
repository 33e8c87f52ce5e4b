/*
 * Declares the FenceHandler component, whose Awake and InitUnlock do nothing.
 */
using UnityEngine;

public class FenceHandler : MonoBehaviour
{
    void Awake ()
    {
	    
    }

    void InitUnlock ()
    {
    }
}
