/*
 * Keeps the registered tutorial steps and the current tutorial state, and builds the animated hand
 * hints the steps show. Start shows order 0. ShowNextTutorial moves to the following order, and
 * when no step has that order all tutorials are marked complete. HideTutorial lets the current
 * step clean up its hints. The Init methods instantiate a hand prefab under the game surface and
 * animate it toward the player's goal, the start button or a category point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class : Setup tutorial view for understanding game mechanics
/// </summary>
public class TutorialManager : MonoBehaviour
{
	private static TutorialManager instance;
	private Tutorial currentTutorial;
	private List<Tutorial> tutorials = new List<Tutorial>();
	/// <summary>
	/// Which tutorial action is active; NULL means none.
	/// </summary>
	private ConstantsManager.GAME_TUTORIAL_STATE runningState;

	public List<Tutorial> GetTutorial ()
	{
		return tutorials;
	}

	/// <summary>
	/// Instance : Return an instance of class TutorialManager
	/// </summary>
	public static TutorialManager Instance
	{
		get
		{
			if(instance == null)
			{
				// Lazily found once and cached for later calls.
				instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Start : This function called when object is initialized
	/// </summary>
	void Start ()
	{ 
		SetNextTutorial(0);
	}
	
	/// <summary>
	/// Update : Update this instance.
	/// </summary>
	void Update ()
	{
	}


	public void CompletedTutorial()
	{
		SetRunningState(ConstantsManager.GAME_TUTORIAL_STATE.NULL);
	}

	public ConstantsManager.GAME_TUTORIAL_STATE GetRunningState()
	{
		return runningState;
	}

	public void SetRunningState(ConstantsManager.GAME_TUTORIAL_STATE _state)
	{
		runningState = _state;
	}

	// Go to Next Tutorial
	public void ShowNextTutorial ()
	{

		if(currentTutorial != null)
			SetNextTutorial(currentTutorial.Order + 1);
	}

	public void HideTutorial()
	{

		if(currentTutorial != null)
			currentTutorial.CheckIfHappening();
	}

	// Set the Next Tutorial based on current order of current tutorial object
	public void SetNextTutorial (int currentOrder)
	{

		currentTutorial = GetTutorialByOrder(currentOrder);

		// Unity's Object check treats both a missing and a destroyed step as absent.
		if(!currentTutorial)
		{
			CompleteAllTutorials();
			return;
		}

		currentTutorial.StartShowing();
	}


	public void CompleteAllTutorials()
	{
		Debug.Log("You have completed all the tutorials, hoerah!");
		SetRunningState(ConstantsManager.GAME_TUTORIAL_STATE.NULL);
	}

	/// <summary>
	/// GetTutorialByOrder : Get the tutorial by order
	/// </summary>
	public Tutorial GetTutorialByOrder (int Order)
	{
		// Returns the first registered step with that order; later duplicates are ignored.
		for (int i = 0; i < tutorials.Count; i++)
		{
			if(tutorials[i].Order == Order)
			{
				return tutorials[i];
			}
		}
		return null;
	}


	/// <summary>
	/// stretching mechanics to extend the directsion way to follow to get the goal
	/// set the left/right by it.
	/// </summary>
	private void Strech(GameObject _sprite, Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ)
	{
		// Places the object at the midpoint and aligns its local x axis with the segment. For
		// example, from (0,0,0) to (2,0,0) it sits at (1,0,0) facing (1,0,0), or (-1,0,0) when
		// mirrored.
		Vector3 centerPos = (_initialPosition + _finalPosition)/2f;
		_sprite.transform.position = centerPos;

		Vector3 direction = _finalPosition - _initialPosition;
		direction = Vector3.Normalize(direction);
		_sprite.transform.right = direction;

		if(_mirrorZ)
		{
			_sprite.transform.right*=-1;
		}
	}


	/// <summary>
	/// load a prefabricated hand sprite to help user set the location which he/she should go next
	/// </summary>
	public GameObject InitLineTutorial(GameObject gameSurface, GameObject player)
	{
		// The hand is created and returned even if the player or goal is missing, but it is only
		// activated and animated when both exist.
		GameObject _goal = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_GOAL_CHARA);

		GameObject _renderHand = GameModelManager.Instance.InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.TUTORIAL_HAND);
		_renderHand.transform.SetParent(gameSurface.transform,false);
		if(player != null && _goal != null )
		{
			Vector3 initPosition;
			Vector3 finalPosition;

			initPosition = new Vector3(player.transform.position.x ,player.transform.position.y-0.2f,player.transform.position.z);
			finalPosition = new Vector3(_goal.transform.position.x, _goal.transform.position.y-0.5f, _goal.transform.position.z);
			// Stretches this manager's own GameObject between points just below the player and the
			// goal, mirrored.
			Strech(this.gameObject ,initPosition , finalPosition, true) ;

			// Local positions with fixed offsets serve as the hand's animation path, because
			// SetParent with false kept the hand in the surface's local space.
			initPosition = new Vector3(player.transform.localPosition.x - 50f
			, player.transform.localPosition.y - 20f 
			,player.transform.localPosition.z);

			finalPosition = new Vector3(_goal.transform.localPosition.x + 50f
			, _goal.transform.localPosition.y - 70f
			, _goal.transform.localPosition.z);
			

			_renderHand.transform.Rotate(0, 0, 60f);
			_renderHand.SetActive(true);
			UIAnimationHandler.Instance.MoveAnimation(_renderHand, initPosition, finalPosition);
		}
		return _renderHand;
	}

	public GameObject InitStartButtonTutorial(GameObject gameSurface, GameObject startButton)
	{

		// Returns null when either object is missing, and callers then add nothing to their keys.
		if(startButton != null && gameSurface!=null )
		{

			GameObject _renderHand = GameModelManager.Instance.InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.TUTORIAL_HAND);
			_renderHand.transform.SetParent(gameSurface.transform,false);
			_renderHand.SetActive(true);

			_renderHand.transform.Rotate(0, 0, 60f);
			// The tap animation runs from 110 to 160 units above the button over the given 0.5
			// duration.
			int margin = 110;
			Vector3 initial = new Vector3(startButton.transform.localPosition.x, startButton.transform.localPosition.y + margin ,startButton.transform.localPosition.z);
			Vector3 finalPosition = new Vector3(startButton.transform.localPosition.x, startButton.transform.localPosition.y + margin + 50 , startButton.transform.localPosition.z )  ;			
			UIAnimationHandler.Instance.ButtonTaperHandAnimation(_renderHand, initial, finalPosition, 0.5f);
			return _renderHand;

		}
		return null;
	}
	public GameObject InitCategoryButtonTutorial(GameObject gameSurface, GameObject startButton)
	{

		if(startButton != null && gameSurface!=null )
		{

			GameObject _renderHand = GameModelManager.Instance.InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.TUTORIAL_HAND);
			_renderHand.transform.SetParent(gameSurface.transform,false);
			_renderHand.SetActive(true);

			_renderHand.transform.Rotate(0, 0, 60f);
			// Here the hand starts at the point itself and rises 80 units.
			int margin = 0;
			Vector3 initial = new Vector3(startButton.transform.localPosition.x, startButton.transform.localPosition.y + margin ,startButton.transform.localPosition.z);
			Vector3 finalPosition = new Vector3(startButton.transform.localPosition.x, startButton.transform.localPosition.y + margin + 80f , startButton.transform.localPosition.z )  ;			
			UIAnimationHandler.Instance.ButtonTaperHandAnimation(_renderHand, initial, finalPosition, 0.5f);
			return _renderHand;

		}
		return null;
	}

}
