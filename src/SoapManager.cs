/*
 * Chooses the next soap ID, hands out soap and gift objects, and keeps every soap animator and the
 * playing music in step with one speed. The caller holds soapSpeed, and animators run at
 * speedBasic times it. Music pitch rises half as fast: soapSpeed 1.2 gives pitch 1.1. In
 * tutorials, soapClasses is walked in order between the bounds that SetTutorialMode sets. Start
 * must run first, since it caches GameLogic.
 */
using UnityEngine;

public class SoapManager : MonoBehaviour
{
	public SoapClass[] soapClasses;

	public SoapClass[] giftSoap;

	private int bombProb;

	private float acceleration;

	private int tutorialNum;

	private int endNum;

	private float speedBasic;

	private GameLogic gamelogic;

	public int GetTutorialNum
	{
		get
		{
			// Because GetSoapTutorial post-increments, this is the index of the soap it last
			// returned.
			return tutorialNum - 1;
		}
		set
		{
			tutorialNum = value;
		}
	}

	public int GetEndNum
	{
		get
		{
			return endNum;
		}
	}

	private void Start()
	{
		gamelogic = GameLogic.Instance;
		bombProb = 2;
		speedBasic = 1f;
	}

	private void Update()
	{
	}

	public int GetSoapID(int round)
	{
		// The int Range excludes its upper bound, so the threshold is 5 to 10, redrawn each call;
		// rounds below 5 always yield 0 or 2.
		if (round < Random.Range(5, 11))
		{
			if (Random.Range(0, 2) == 0)
			{
				return 0;
			}
			return 2;
		}
		if (gamelogic.userInfo.GetCurrentBg == "background1")
		{
			return Random.Range(0, 3);
		}
		// The chance of ID 3 is bombProb percent: 2, then 7, 12 and so on after each miss, back to
		// 2 when hit.
		if (Random.Range(0, 100) < bombProb)
		{
			bombProb = 2;
			return 3;
		}
		bombProb += 5;
		return Random.Range(0, 3);
	}

	public SoapClass GetSoap(int i)
	{
		return soapClasses[i];
	}

	public SoapClass GetGift()
	{
		switch (gamelogic.userInfo.GetCurrentBg)
		{
		case "background1":
			return giftSoap[0];
		case "background2":
			return giftSoap[1];
		default:
			// Backgrounds other than these two have no gift.
			return null;
		}
	}

	public void SetVelocity(float soapSpeed)
	{
		foreach (SoapClass soapClass in soapClasses)
		{
			soapClass.getAnimator.speed = speedBasic * soapSpeed;
		}
		foreach (SoapClass soapClass in giftSoap)
		{
			soapClass.getAnimator.speed = speedBasic * soapSpeed;
		}
		gamelogic.audioManager.GetPlayingAudioSource().pitch = 1f + (soapSpeed - 1f) / 2f;
	}

	public void VelocityUp(ref float soapSpeed, int isSlow)
	{
		// A positive isSlow gives the smaller step.
		acceleration = isSlow <= 0 ? 0.1f : 0.08f;
		soapSpeed += acceleration;
		foreach (SoapClass soapClass in soapClasses)
		{
			soapClass.getAnimator.speed = speedBasic * soapSpeed;
		}
		foreach (SoapClass soapClass in giftSoap)
		{
			soapClass.getAnimator.speed = speedBasic * soapSpeed;
		}
		gamelogic.audioManager.GetPlayingAudioSource().pitch = 1f + (soapSpeed - 1f) / 2f;
	}

	public SoapClass GetSoapTutorial()
	{
		// Mode 1 yields indices 0,1,2 then 0 again; mode -1 yields 0 to 3; mode 2 yields 3 and
		// then wraps to 0.
		if (tutorialNum > endNum)
		{
			tutorialNum = 0;
		}
		return soapClasses[tutorialNum++];
	}

	public void SetSpeedBasic()
	{
		// A new speedBasic takes effect only at the next SetVelocity or VelocityUp.
		switch (gamelogic.userInfo.GetCurrentBg)
		{
		case "background1":
			speedBasic = 1f;
			break;
		case "background2":
			speedBasic = 1.15f;
			break;
		}
	}

	public void SetTutorialMode()
	{
		switch (gamelogic.tutorialManager.GetMode)
		{
		case -1:
			tutorialNum = 0;
			endNum = 3;
			break;
		case 1:
			tutorialNum = 0;
			endNum = 2;
			break;
		case 2:
			tutorialNum = 3;
			endNum = 3;
			break;
		}
	}
}
