using UnityEngine;

public class ClickManager : SingletonMonoBehaviour<ClickManager> {
	private const float CLICK_INTERVAL = 0.2f;
	private float _lastClickTime = -1f;

	/*A repeated tap within CLICK_INTERVAL is ignored*/
	public bool isClickEvent () {
		if (Time.time - _lastClickTime < CLICK_INTERVAL) {
			return false;
		}
		_lastClickTime = Time.time;
		return true;
	}
}
