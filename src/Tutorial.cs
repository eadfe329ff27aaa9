/*
 * Defines tutorial steps that register themselves with TutorialManager in Awake and are picked by
 * their Order. KeyTutorial shows a step by setting the manager's running state and spawning hint
 * objects into keys: order 0 for line drawing, 1 for the start button, and 2 for the category
 * button once the result panel shows. CheckIfHappening destroys those hints and marks the tutorial
 * completed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Position in the tutorial sequence; TutorialManager looks steps up by this value.
	/// </summary>
	public int Order;

	void Awake ()
	{
		// Requires a TutorialManager in the scene, because Instance finds it on first use.
		TutorialManager.Instance.GetTutorial().Add(this);
	}

	public virtual void CheckIfHappening ()
	{
	}

	public virtual void StartShowing ()
	{
	}
}

public class KeyTutorial : Tutorial
{
	/// <summary>
	/// Hint objects spawned for the currently shown step.
	/// </summary>
	public List<GameObject> keys = new List<GameObject>();

	public override void CheckIfHappening ()
	{
		base.CheckIfHappening();

		foreach(GameObject key in keys)
		{
			Destroy(key);
		}
		keys.Clear();
		// The list is always empty after Clear, so every call reports completion and resets the
		// running state.
		if(keys.Count == 0)
		{
			TutorialManager.Instance.CompletedTutorial();
		}
	}


	public override void StartShowing ()
	{
		base.StartShowing();
		// Each branch requires an empty keys list, so a step is never shown twice while its hints
		// exist.
		if((Order == 0) && (keys.Count == 0) && TutorialManager.Instance!=null)
		{
			TutorialManager.Instance.SetRunningState(ConstantsManager.GAME_TUTORIAL_STATE.DRAW_LINE);
			// Order 0 reveals its own first child as a hint and adds it to keys, so it is
			// destroyed with the hand.
			transform.GetChild(0).gameObject.SetActive(true);
			keys.Add(transform.GetChild(0).gameObject);

			keys.Add(TutorialManager.Instance.InitLineTutorial(GameModelManager.Instance.GetSurfacePanel(),GameEventManager.Instance.GetPlayer()));
		}
		else if ((Order == 1) && (keys.Count == 0) && TutorialManager.Instance!=null)
		{
			TutorialManager.Instance.SetRunningState(ConstantsManager.GAME_TUTORIAL_STATE.TAP_START);
			GameObject result = TutorialManager.Instance.InitStartButtonTutorial(GameModelManager.Instance.GetSurfacePanel(),GameEventManager.Instance.GetStartButton());
											
			if(result != null)
				keys.Add(result);										
		}
		else if ((Order == 2) && (keys.Count == 0) && TutorialManager.Instance!=null && GameEventManager.Instance._resultPanel.GetComponent<ResultPanel>().isShowing)
		{
			TutorialManager.Instance.SetRunningState(ConstantsManager.GAME_TUTORIAL_STATE.TAP_COSTUME);
			GameObject result = TutorialManager.Instance.InitCategoryButtonTutorial(GameModelManager.Instance.GetSurfacePanel(),GameEventManager.Instance._resultPanel.GetComponent<ResultPanel>().GetPinCategoryPoint());
											
			if(result != null)
				keys.Add(result);										
		}
	}
}
