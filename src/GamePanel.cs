/*
 * Picks the game panel's background sprite from the saved current stage number when the panel
 * starts.
 */
using UnityEngine;

public class GamePanel : SingletonMonoBehaviour<GamePanel> {

	// Use this for initialization
	void Start () {
		Sprite sprite = BackgroundImageReload();
		// If no sprite is found at the built path, the panel keeps its existing image.
		if (sprite != null) {
			GetComponent<UnityEngine.UI.Image> ().sprite = sprite;
		}
	}

	private Sprite BackgroundImageReload() {
		int BGImgName = 0;
		int	current_stage = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref (CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE);
		// Stages are grouped in blocks of ten, with 0–10 in the first. Stage 25 gives 3, loading
		// the background folder path plus "3". Anything above 90, and any negative number, falls
		// to 10.
		if (current_stage >= 0 && current_stage <= 10) {
			BGImgName = 1;
		} else if (current_stage >= 11 && current_stage <= 20) {
			BGImgName = 2;
		} else if (current_stage >= 21 && current_stage <= 30) {
			BGImgName = 3;
		} else if (current_stage >= 31 && current_stage <= 40) {
			BGImgName = 4;
		} else if (current_stage >= 41 && current_stage <= 50) {
			BGImgName = 5;
		} else if (current_stage >= 51 && current_stage <= 60) {
			BGImgName = 6;
		} else if (current_stage >= 61 && current_stage <= 70) {
			BGImgName = 7;
		} else if (current_stage >= 71 && current_stage <= 80) {
			BGImgName = 8;
		} else if (current_stage >= 81 && current_stage <= 90) {
			BGImgName = 9;
		} else {
			BGImgName = 10;
		}
		Sprite sprite = Resources.Load<Sprite>(ConstantsManager.SpriteLoad.BG_IMAGE_FOLDER + BGImgName);
		return sprite;
	}
}
