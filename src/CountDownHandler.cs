using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts 3, 2, 1 on the first child over 2.3 seconds and then hides it. A start while a count is
/// running returns false and changes nothing.
/// </summary>
public class CountDownHandler : MonoBehaviour {
	private const float COUNT_DOWN_TIME = 2.3f;
	private const int COUNT_FROM = 3;

	private bool _running;
	private float _time;

	public bool StartCountDown(bool fromInactivity){
		if (_running) {
			return false;
		}
		_running = true;
		_time = 0f;
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (0).GetComponent<Text> ().text = COUNT_FROM.ToString ();
		return true;
	}

	public void DisableCountDown(){
		_running = false;
		transform.GetChild (0).gameObject.SetActive (false);
	}

	void Update () {
		if (!_running) {
			return;
		}
		_time += Time.deltaTime;
		if (_time >= COUNT_DOWN_TIME) {
			DisableCountDown ();
			return;
		}
		// Each number lasts 2.3 / 3, about 0.767 seconds. At 0.8 seconds the floor is 1, showing
		// 2. At 2.0 seconds it is 2, showing 1.
		int count = COUNT_FROM - Mathf.FloorToInt (_time / (COUNT_DOWN_TIME / COUNT_FROM));
		transform.GetChild (0).GetComponent<Text> ().text = count.ToString ();
	}
}
