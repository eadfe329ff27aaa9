/*
 * Init rebuilds the stage list: it removes earlier items under _content, then instantiates one
 * _stageItem per stage from the first row's lower bound to its higher bound. Each item shows its
 * number and saved stars, shows a lock when the stage is locked, and on click passes itself to
 * StageEnvironment's GoToGamePlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageDetails : MonoBehaviour {

	[SerializeField]
	public GameObject _stageItem;
	[SerializeField]
	public GameObject _content;

	public void Init(List<string[]> stageData){
		for (int i = _content.transform.childCount - 1; i >= 0; i--) {
			Destroy (_content.transform.GetChild (i).gameObject);
		}
		// Only the first row is read, and an empty list throws here.
		string[] data = stageData [0];
		int lowerStage = int.Parse (data [(int)ConstantsManager.PANEL_STAGE_DATA_LOAD_INDEX.LOWER_STAGE]);
		int higherStage = int.Parse (data [(int)ConstantsManager.PANEL_STAGE_DATA_LOAD_INDEX.HIGHT_STAGE]);
		int completeStage = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref (CommonObjectManager.PLAYER_PREF_KEY.COMPLETE_STAGE);

		// Both bounds are inclusive, so 3 and 5 give items 3, 4 and 5.
		for (int stage = lowerStage; stage <= higherStage; stage++) {
			GameObject item = Instantiate (_stageItem);
			item.transform.SetParent (_content.transform, false);
			item.name = stage.ToString ();
			// body children: 0 Bg, 1 Number, 2 Stars, 3 Frame, 4 Lock
			Transform body = item.transform.GetChild (0).GetChild (0);
			body.GetChild (1).GetComponent<Text> ().text = stage.ToString ();
			int stars = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref (CommonObjectManager.PLAYER_PREF_KEY.current_stage_ratings + stage);
			body.GetChild (2).GetComponent<StarRatingHandler> ().Init (stars, false);
			// Unless STAGE_UNLOCK is set, stages up to one past the last completed stay open: with
			// 4 completed, stage 5 is playable and stage 6 shows the lock.
			body.GetChild (4).gameObject.SetActive (!ConstantsManager.STAGE_UNLOCK && stage > completeStage + 1);
			item.GetComponent<Button> ().onClick.AddListener (delegate { SingletonMonoBehaviour<StageEnvironment>.Instance.GoToGamePlay (item); });
		}
	}
}
