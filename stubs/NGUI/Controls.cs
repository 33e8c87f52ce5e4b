// Stand-in for NGUI's controls (UIButton, UIToggle, UIInput, UIPopupList, UISlider, UIScrollView, UIScrollBar, UIDragScrollView, UIDragDropItem): they hold their state and call their handlers.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	[SerializeField] bool mDisabled;
	[SerializeField] string mNormalSprite;
	[System.NonSerialized] Color mDefaultColor;
	[System.NonSerialized] bool mInitDone;

	public bool isEnabled
	{
		get { return enabled && !mDisabled; }
		set { if (mDisabled != !value) { mDisabled = !value; UpdateColor(false); } }
	}

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; UpdateColor(false); }
	}

	public string normalSprite
	{
		get { if (mNormalSprite == null) { UISprite s = GetComponent<UISprite>(); if (s != null) return s.spriteName; } return mNormalSprite; }
		set { mNormalSprite = value; UISprite s = GetComponent<UISprite>(); if (s != null && isEnabled) s.spriteName = value; }
	}

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		UIWidget w = GetComponent<UIWidget>();
		mDefaultColor = w != null ? w.color : Color.white;
	}

	// Sets the button's widget to the colour of its state: at once, or over the button's duration.
	public void UpdateColor(bool instant)
	{
		Init();
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) return;
		Color c = isEnabled ? mDefaultColor : disabledColor;
		if (instant || duration <= 0f) { w.color = c; TweenColor tc = GetComponent<TweenColor>(); if (tc != null) tc.enabled = false; }
		else TweenColor.Begin(gameObject, duration, c);
	}

	// NGUI's UICamera sends OnClick to the tapped object.
	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public bool startsActive;
	public int group; // toggles of one nonzero group: switching one on switches the others off
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) startsActive = value; else Set(value); }
	}

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0) foreach (UIToggle t in FindObjectsOfType<UIToggle>()) if (t != this && t.group == group) t.value = false;
		mIsActive = state;
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mValue = "";

	public string value { get { return mValue; } set { Set(value, true); } }

	public void Set(string value, bool notify = true)
	{
		mValue = value ?? "";
		if (label != null) label.text = mValue;
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem = "";

	public string value { get { return mSelectedItem; } set { if (mSelectedItem != value) { mSelectedItem = value; EventDelegate.Execute(onChange); } } }
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollView : MonoBehaviour
{
	[System.NonSerialized] bool mStartSaved;
	[System.NonSerialized] Vector3 mStartPosition;

	public bool isDragging { get; private set; }

	void Awake() { SaveStart(); }

	void SaveStart()
	{
		if (mStartSaved) return;
		mStartSaved = true;
		mStartPosition = transform.localPosition;
	}

	// Scrolls back to where the view began: its first content in sight.
	public void ResetPosition()
	{
		SaveStart();
		transform.localPosition = mStartPosition;
	}
}

public class UIScrollBar : MonoBehaviour
{
	// Redraws the bar's thumb from its value; there is nothing drawn to redraw.
	public void ForceUpdate() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIDragDropItem : MonoBehaviour
{
	[System.NonSerialized] protected GameObject clone;
	[System.NonSerialized] protected bool mDragging;

	protected virtual void OnPress(bool isDown) { }

	// Starts a drag: a copy of the item is made beside it, and the copy is what moves.
	public virtual void StartDragging()
	{
		if (mDragging) return;
		clone = NGUITools.AddChild(transform.parent != null ? transform.parent.gameObject : null, gameObject);
		clone.transform.position = transform.position;
		clone.GetComponent<UIDragDropItem>().mDragging = true;
	}

	// Ends the drag over the given surface (null: over nothing), as the touch's release does.
	public void StopDragging(GameObject surface)
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(surface);
		if (surface != null) surface.SendMessage("OnDrop", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	protected virtual void OnDragDropRelease(GameObject surface) { NGUITools.Destroy(gameObject); }
}
