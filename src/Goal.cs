/*
 * Handles the stage goal. Half a second after start it shows its indicator child for one second.
 * On the first collision with the player it reports the stage clear and then releases 15 flying
 * coins, one every 0.05 seconds, at random panel positions. One of those coins also shows the star
 * count.
 */
using System;
using UnityEngine;
using UniRx;
using UnityEngine.UI;

public class Goal : MonoBehaviour {

	/// <summary>
	/// Guards against repeated player collisions triggering StageClear and the coin burst more than
	/// once.
	/// </summary>
	private	bool	_collision;
	private	int 	counter;
	private	int 	starCount;
	private	int 	maxFlyCoinItem = 15;

	void Start() {
		counter = maxFlyCoinItem;
		Invoke ("ShowIndicator", 0.5f);
	}

	private	void ShowIndicator() {
		transform.GetChild (1).gameObject.SetActive (true);
		// The timer subscription is tied to this object, so it is disposed if the goal is
		// destroyed first.
		Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => {
			transform.GetChild(1).gameObject.SetActive(false);
		}).AddTo(gameObject);
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.tag == ConstantsManager.TAG_PLAYER_CHARA && !_collision) {
			_collision = true;
			SingletonMonoBehaviour<GameEventManager>.Instance.StageClear ();
			// Read after StageClear so the count reflects the finished stage.
			starCount = SingletonMonoBehaviour<GameEventManager>.Instance.GetStarCount();
			Spawn();
		}
	}
		
	public void Spawn() {
		InvokeRepeating ("Repeating", 0f, 0.05f);
	}

	void Repeating() {
		// If Max Value of instantations
		if (counter == 0) {
			CancelInvoke ();
			return;
		}
		counter--;
		// Generate random game object attached with the value of the randomly created number
		GameObject goalCoin	= SingletonMonoBehaviour<GameModelManager>.Instance.InstantiateGameObjectFromPrefeb (ConstantsManager.GamePrefab.FLY_COIN);
		//ゲ`トテ`ブルにつけるの
		goalCoin.transform.SetParent (SingletonMonoBehaviour<GameModelManager>.Instance.GetSurfacePanel().transform, false);
		// The counter starts at 15 and is decremented before this check, so 15 / 2 = 7 matches the
		// 8th coin, which shows the star count.
		if (counter == (maxFlyCoinItem / 2)) {
			goalCoin.GetComponent<CoinFlyToBox> ().CoinCountFlyShow (starCount);
		}
		// random creating in transform
		Vector3 tempos = new Vector3 (SingletonMonoBehaviour<CommonObjectManager>.Instance.CreateANumberBetweenRange(-300f, 300f), 
			SingletonMonoBehaviour<CommonObjectManager>.Instance.CreateANumberBetweenRange(-300f, 300f), -10);
		goalCoin.transform.localPosition = tempos;
	}
}
