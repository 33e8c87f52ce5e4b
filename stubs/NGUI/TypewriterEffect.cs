// Stand-in for NGUI's TypewriterEffect: reveals its UILabel's text a character at a time at charsPerSecond in game time, pausing after sentence ends;
// onFinished runs when the text is all shown (and, as in NGUI, when a reset or Finish cuts a running one short).
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public float delayOnPeriod;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[System.NonSerialized] UILabel mLabel;
	[System.NonSerialized] string mFullText = "";
	[System.NonSerialized] int mCurrentOffset;
	[System.NonSerialized] float mNextChar;
	[System.NonSerialized] bool mReset = true;
	[System.NonSerialized] bool mActive;

	void OnEnable() { mReset = true; mActive = true; }

	// Starts over with the label's current text.
	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
		mNextChar = 0f;
		mCurrentOffset = 0;
		Update();
	}

	// Shows the whole text at once.
	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (!mReset) { mCurrentOffset = mFullText.Length; mLabel.text = mFullText; }
		EventDelegate.Execute(onFinished);
	}

	void Update()
	{
		if (!mActive) return;
		if (mReset)
		{
			mCurrentOffset = 0;
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel != null ? mLabel.text : "";
			mNextChar = 0f;
		}
		if (mLabel == null) { mActive = false; return; }
		while (mCurrentOffset < mFullText.Length && mNextChar <= Time.time)
		{
			int last = mCurrentOffset;
			float delay = 1f / Mathf.Max(1, charsPerSecond);
			char c = mFullText[last];
			if (c == '[')
			{
				int end = mFullText.IndexOf(']', last);
				if (end > last && end - last <= 10) { mCurrentOffset = end + 1; continue; }
			}
			++mCurrentOffset;
			if (mCurrentOffset == mFullText.Length || mFullText[mCurrentOffset] <= ' ')
			{
				if (c == '.' || c == '!' || c == '?') delay += delayOnPeriod;
			}
			mNextChar = mNextChar == 0f ? Time.time + delay : mNextChar + delay;
		}
		mLabel.text = mFullText.Substring(0, mCurrentOffset);
		if (mCurrentOffset >= mFullText.Length) Finish();
	}
}
