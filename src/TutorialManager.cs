/*
 * Holds the tutorial flag and mode and shows on-screen hints with a hand pointer. FirstTutorial
 * starts mode 1 only when the PlayerPrefs key is absent. A hint is opened by index, with the hand
 * moved onto it, and it is closed singly or all at once.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public GameObject[] tutorialHint;

	public GameObject handHint;

	private bool isTutorial;

	private int tutorialMode;

	public bool IsTutorial
	{
		get
		{
			return isTutorial;
		}
		set
		{
			isTutorial = value;
		}
	}

	public int GetMode
	{
		get
		{
			return tutorialMode;
		}
		set
		{
			tutorialMode = value;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void FirstTutorial()
	{
		if (!PlayerPrefs.HasKey("tutorial1"))
		{
			isTutorial = true;
			// The key is written at start, so a quit tutorial is not offered again.
			PlayerPrefs.SetInt("tutorial1", 1);
			tutorialMode = 1;
		}
	}

	public void TutorialHintOpen(int tutorialID)
	{
		tutorialHint[tutorialID].SetActive(true);
		handHint.SetActive(true);
		handHint.transform.position = tutorialHint[tutorialID].transform.position;
		// Other IDs show the hand without starting an animation.
		if (tutorialID == 3)
		{
			handHint.GetComponent<Animation>().Play("handslideright");
		}
		else if (tutorialID == 4)
		{
			handHint.GetComponent<Animation>().Play("handslideup");
		}
	}

	/// <summary>
	/// The index must match the one passed to TutorialHintOpen.
	/// </summary>
	public void TutorialHintClose(int soapID)
	{
		tutorialHint[soapID].SetActive(false);
		handHint.SetActive(false);
	}

	public void TutorialHintClose()
	{
		foreach (GameObject hint in tutorialHint)
		{
			hint.SetActive(false);
		}
		handHint.SetActive(false);
	}
}
