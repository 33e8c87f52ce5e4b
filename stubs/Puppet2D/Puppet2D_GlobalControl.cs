// Stand-in for Puppet2D's Puppet2D_GlobalControl (Puppet2D): the rig's flip switch, kept; nothing is drawn.
using UnityEngine;

namespace Puppet2D
{
	public class Puppet2D_GlobalControl : MonoBehaviour
	{
		public bool flip;
	}
}
