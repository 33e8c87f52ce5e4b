/*
 * Shows one child object per lineage by activating only the child at the selected index, and holds
 * the chosen lineage for CreateCharacterController. The index comes from casting currentLineage to
 * int, so the lineages array, child order and enum values must line up.
 */
using UnityEngine;

public class LineageSelector : MonoBehaviour
{
    public LineageEnum currentLineage;

	[HideInInspector]
	public LineageEnum[] lineages;

	// Use this for initialization
	void Start ()
	{
        currentLineage = LineageEnum.Nosferatu;
        lineages = new LineageEnum[] { LineageEnum.Nosferatu, LineageEnum.Magistrav, LineageEnum.Ranjeni, LineageEnum.Equides};
		setLineage((int)currentLineage);
	}
	
	public void setLineage(int index)
	{
		H.print("index: " + index);
		currentLineage = lineages[index];
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		transform.GetChild(index).gameObject.SetActive(true);
	}

	public void changeToNext()
	{
		var index = (int)currentLineage;
		index++;
		// With four children, index 3 steps to 4 and wraps to 0.
		if(transform.childCount <= index)
		{
			index = 0;
		}
		setLineage(index);
	}

	public void changeToPrevious()
	{
		var index = (int)currentLineage;
		index--;
		if (index < 0)
		{
			index = transform.childCount -1;
		}
		setLineage(index);
	}
}
