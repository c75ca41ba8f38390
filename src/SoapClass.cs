/*
 * Tracks where one soap's animation stands, so callers can judge how well a move was timed. Each
 * check reads the normalized time of the current state on base layer 0 and compares it with a
 * window from timeStart to timeEnd. SoapInit shows the soap at the origin and starts its
 * animation, and SoapClose hides it by zeroing its scale. Start must run before any check, since
 * it fetches the Animator and sets the window.
 */
using UnityEngine;

public class SoapClass : MonoBehaviour
{
	private Animator anim;

	private float timeStart;

	private float timeEnd;

	public Animator getAnimator
	{
		get
		{
			return anim;
		}
		set
		{
			anim = value;
		}
	}

	private void Start()
	{
		anim = GetComponent<Animator>();
		SetTime();
	}

	private void Update()
	{
	}

	public void SetTime()
	{
		// For "down" the checks read: Fast below 0.6, Right in [0.6, 1), Valid from 0.5, Auto from
		// 0.85, Slow from 0.95; other names shift the start-based checks up 0.1.
		timeStart = gameObject.name == "down" ? 0.6f : 0.7f;
		timeEnd = 1f;
	}

	public bool SoapIsValid()
	{
		// Counts only while the soap is at scale one (SoapInit sets it, SoapClose zeroes it) and
		// the state is tagged "valid".
		return transform.localScale == Vector3.one && anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= timeStart - 0.1f && anim.GetCurrentAnimatorStateInfo(0).IsTag("valid");
	}

	public bool SoapIsFast()
	{
		return anim.GetCurrentAnimatorStateInfo(0).normalizedTime < timeStart;
	}

	public bool SoapIsRight()
	{
		float normalizedTime = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
		return normalizedTime >= timeStart && normalizedTime < timeEnd;
	}

	public bool SoapIsSlow()
	{
		return anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= timeEnd - 0.05f;
	}

	public bool SoapIsAuto()
	{
		return anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= timeEnd - 0.15f;
	}

	public bool SoapTutorial()
	{
		return transform.localScale == Vector3.one && anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= timeEnd - 0.1f && anim.GetCurrentAnimatorStateInfo(0).IsTag("valid");
	}

	public virtual void SoapInit()
	{
		transform.localScale = Vector3.one;
		// The Animator needs a state named exactly like this GameObject.
		anim.Play(gameObject.name);
		transform.position = Vector3.zero;
	}

	public virtual void SoapClose()
	{
		GetComponent<SpriteRenderer>().color = Color.white;
		transform.localScale = Vector3.zero;
	}
}
