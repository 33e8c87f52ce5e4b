// Stand-in for NGUI's helpers (NGUITools, NGUIMath, UICamera, UIGrid, UITable): children made and destroyed, widget bounds, the last touch's position; grids and tables lay nothing out.
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab as a child of parent, at the parent's origin, with the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Destroys at the end of the frame, but takes a GameObject out of its parent at once, as NGUI does.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount != 0) Destroy(t.GetChild(0).gameObject);
	}
}

public static class NGUIMath
{
	// The bounds of every widget under trans (trans included), in trans's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			float x = w.width * 0.5f, y = w.height * 0.5f;
			foreach (Vector3 corner in new[] { new Vector3(-x, -y, 0f), new Vector3(-x, y, 0f), new Vector3(x, y, 0f), new Vector3(x, -y, 0f) })
			{
				Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	// Puts trans over target on screen. Nothing is drawn, so world and UI cameras are one space: trans goes where target is.
	public static void OverlayPosition(Transform trans, Transform target)
	{
		trans.position = target.position;
	}
}

public class UICamera : MonoBehaviour
{
	public static Vector3 lastWorldPosition = Vector3.zero;
}

public class UIGrid : MonoBehaviour
{
	// Would have Reposition run on the next frame; Reposition places nothing.
	public bool repositionNow { set { } }

	public Transform GetChild(int index) { return index >= 0 && index < transform.childCount ? transform.GetChild(index) : null; }

	// Would place the children in rows of cells; with nothing drawn it places none.
	public void Reposition() { }
}

public class UITable : MonoBehaviour
{
	// Would place the children in columns by their sizes; with nothing drawn it places none.
	public void Reposition() { }
}
