// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): no pointer input here, so nothing is ever selected.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; }
	}
}
