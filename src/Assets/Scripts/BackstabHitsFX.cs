/*
 * Plays and then clears hit-count effects for one to five hits. Each hitsNfx method shows one
 * effect object and plays all of its UITweener components forward. tweenAlphaFinished then takes a
 * finished effect object, waits half a second, rewinds its tweeners and hides it again, so the
 * next hitsNfx call replays it from the start.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class BackstabHitsFX : MonoBehaviour
{
	public GameObject hits1x;

	public GameObject hits2x;

	public GameObject hits3x;

	public GameObject hits4x;

	public GameObject hits5x;

	/// <summary>
	/// Each of these five methods works the same way on its own field, and needs that field
	/// assigned in the Inspector.
	/// </summary>
	public void hits1fx()
	{
		// The object is activated before its tweeners are played.
		this.hits1x.SetActive(true);
		(from x in this.hits1x.GetComponents<UITweener>()
		select x).ToList<UITweener>().ForEach(delegate(UITweener x)
		{
			x.PlayForward();
		});
	}

	public void hits2fx()
	{
		this.hits2x.SetActive(true);
		(from x in this.hits2x.GetComponents<UITweener>()
		select x).ToList<UITweener>().ForEach(delegate(UITweener x)
		{
			x.PlayForward();
		});
	}

	public void hits3fx()
	{
		this.hits3x.SetActive(true);
		(from x in this.hits3x.GetComponents<UITweener>()
		select x).ToList<UITweener>().ForEach(delegate(UITweener x)
		{
			x.PlayForward();
		});
	}

	public void hits4fx()
	{
		this.hits4x.SetActive(true);
		(from x in this.hits4x.GetComponents<UITweener>()
		select x).ToList<UITweener>().ForEach(delegate(UITweener x)
		{
			x.PlayForward();
		});
	}

	public void hits5fx()
	{
		this.hits5x.SetActive(true);
		(from x in this.hits5x.GetComponents<UITweener>()
		select x).ToList<UITweener>().ForEach(delegate(UITweener x)
		{
			x.PlayForward();
		});
	}

	public void tweenAlphaFinished(GameObject go)
	{
		// This is run as a coroutine so the wait below does not block the caller.
		base.StartCoroutine(this.tweenAlphaFinishedRoutine(go));
	}

	public IEnumerator tweenAlphaFinishedRoutine(GameObject go)
	{
		// The half-second delay keeps the finished effect on screen briefly before it is reset.
		yield return new WaitForSeconds(0.5f);
		(from x in go.GetComponents<UITweener>()
		select x).ToList<UITweener>().ForEach(delegate(UITweener x)
		{
			// Rewinding every tweener means the next PlayForward starts from the first frame, not
			// the last.
			x.ResetToBeginning();
		});
		// The object is hidden only after its tweeners are reset, ready to be shown again by the
		// matching hitsNfx method.
		go.SetActive(false);
	}
}
