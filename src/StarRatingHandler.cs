/*
 * Init shows the first stars children of this object and hides the rest; with animate, each shown
 * star pops up from zero scale.
 */
using UnityEngine;

public class StarRatingHandler : MonoBehaviour {

	public void Init(int stars, bool animate){
		for (int i = 0; i < transform.childCount; i++) {
			GameObject star = transform.GetChild (i).gameObject;
			star.SetActive (i < stars);
			if (animate && i < stars) {
				star.transform.localScale = Vector3.zero;
				SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupAnimate (star);
			}
		}
	}
}
