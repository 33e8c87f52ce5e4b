/*
 * Keeps the battle's over-time effect icons, children of this object, in step with the elements
 * list. Entries are looked up by skill or ability id. An insert either instantiates a Resources
 * prefab or updates the existing element in place. Every add and removal schedules a table
 * reposition for the next frame. Removal must go through removeElement so the list and the
 * children stay matched.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class OverTimeElemntsManager : MonoBehaviour
{
	public UITable table;

	public List<OverTimeEffectElement> elements = new List<OverTimeEffectElement>();

	void Start() 
	{
		// Removes children left in the scene so the list starts out matching the hierarchy.
		NGUITools.DestroyChildren(transform);
		elements = new List<OverTimeEffectElement>();
	}

	public void clear() 
	{
		// Iterates over a copy because removeElement removes entries from elements during the
		// loop.
		foreach (var e in elements.ToArray())
			removeElement(e);

		elements.Clear();
	}

	public void insert(SkillId skill)
	{
		if (elements.FirstOrDefault(x=>x.skill == skill) == null)
		{
			string prefabName = prefabNameFromSkillId(skill);
			// Skills have no turn count here, so they always display 99.
			insertNew(prefabName, 99);
		}
		else
		{
			elements.FirstOrDefault(x=>x.skill == skill).setData(99);
		}
	}
		
	void insertNew (string prefabName, int turns)
	{
		// The prefab must exist under Resources and carry an OverTimeEffectElement component.
		OverTimeEffectElement el = (Instantiate(Resources.Load(prefabName) as GameObject)).GetComponent <OverTimeEffectElement> ();
		el.transform.parent = transform;
		el.transform.localScale = Vector3.one;
		el.setData(turns);
		repositionTable();

		elements.Add(el);
	}

	void insertNewFracture(string prefabName, string label)
	{
		OverTimeEffectElement el = (Instantiate(Resources.Load(prefabName) as GameObject)).GetComponent <OverTimeEffectElement> ();
		el.transform.parent = transform;
		el.transform.localScale = Vector3.one;
		el.setData(label);
		repositionTable();

		elements.Add(el);
	}

	public void insertPVPHealthBuff()
	{
		insertNew ("OverTimeEffectElementPVPHealth", 1000);
	}

	public void insert(AbilityId ability, int turns)
	{
		if (elements.FirstOrDefault(x=>x.ability == ability) == null)
		{
			string prefabName = prefabNameFromAbilityId(ability);
			insertNew(prefabName, turns);
		}
		else
		{
			elements.FirstOrDefault(x=>x.ability == ability).setData(turns);
		}
	}

	public void insertFracture(AbilityId ability, int turns, string reduction)
	{
		if (elements.FirstOrDefault(x=>x.ability == ability) == null)
		{
			string prefabName = prefabNameFromAbilityId(ability);
			insertNewFracture(prefabName, reduction);
		}
		else
		{
			elements.FirstOrDefault(x=>x.ability == ability).setData(reduction);
		}
	}

	void repositionTable()
	{
		StartCoroutine (repositionTableRoutine());
	}

	IEnumerator repositionTableRoutine() 
	{
		// Waits one frame because Destroy is deferred to the end of the frame. New children also
		// need to be in place before Reposition lays out the table.
		yield return null;
		table.Reposition();
	}

	public void removeElement(OverTimeEffectElement el)
	{
		elements.Remove(el);
		Destroy(el.gameObject);
		repositionTable();
	}

	public void removeElement(AbilityId ability)
	{
		removeElement(elements.FirstOrDefault(x=>x.ability == ability));
	}

	public void removeElement(SkillId skill)
	{
		removeElement(elements.FirstOrDefault(x=>x.skill == skill));
	}

	public void turn(AbilityId ability, int count)
	{
		// The ability must already have an element, since the lookup result is used directly.
		elements.FirstOrDefault(x=>x.ability == ability).setData(count);
	}

	string prefabNameFromAbilityId(AbilityId ability) 
	{
		// The enum name with spaces stripped, prefixed with "OverTimeEffectElement", must match a
		// prefab name.
		return "OverTimeEffectElement" + ability.ToString ().Replace (" ", string.Empty);
	}		

	string prefabNameFromSkillId(SkillId skill) 
	{
		return "OverTimeEffectElement" + skill.ToString ().Replace (" ", string.Empty);
	}
}
