/*
 * Shows the "visited" child and hides "notvisited" once the character has visited this world part,
 * otherwise the reverse; a missing child is skipped.
 */
using UnityEngine;
public class MapLocation : MonoBehaviour
{
	public WorldPartId worldPartId;

	public void Setup()
	{
		if(Singleton<Character>.Instance.HaveVisitedPlace(this.worldPartId))
		{
			this.ToogleGameObjects(false, true);
		}
		else
		{
			this.ToogleGameObjects(true, false);
		}
	}

	public void ToogleGameObjects(bool notVisited, bool visited)
	{
		Transform t = this.transform.Find("notvisited");
		Transform v = this.transform.Find("visited");

		if(t != null) t.gameObject.SetActive(notVisited);
		if(v != null) v.gameObject.SetActive(visited);
	}
}
