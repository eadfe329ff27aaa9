using UnityEngine;
using UnityEngine.UI;

public class StarProgressBarHandler : SingletonMonoBehaviour<StarProgressBarHandler> {

	[SerializeField]
	public StarLoadBar _starLoadBar;
	[SerializeField]
	public Text _stageText;
	[SerializeField]
	public Text _timerText;

	// the stage's EVOLUTION value: how fast a line drains the ink
	public float csvEve = 1f;

	public void UploadProgressBar(float amount){
		_starLoadBar.health = Mathf.Max (_starLoadBar.health - amount * csvEve, 0f);
	}

	public int GetPercentage(){
		return (int)(_starLoadBar.health / _starLoadBar.maxHealth * 100f);
	}

	public int GetStarCount(){
		float ratio = _starLoadBar.health / _starLoadBar.maxHealth;
		if (ratio <= 0f) {
			return 0;
		} else if (ratio > 2f / 3f) {
			return 3;
		} else if (ratio > 1f / 3f) {
			return 2;
		}
		return 1;
	}

	public void RefileFull(){
		_starLoadBar.health = _starLoadBar.maxHealth;
	}

	public void ShowStageNumber(int stageNumber){
		_stageText.text = ConstantsManager.TITLE.TEXT_LV + stageNumber;
	}

	public void CountDownTimerUpdate(string timer){
		_timerText.text = timer;
	}

	/*The bar's object stays active: its star count is still read after the result*/
	public void ResultMenuVisible(){
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}
}
