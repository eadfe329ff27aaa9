/*
 * Deactivates its own GameObject after it has stayed active for sixty seconds. IsTimerStop(true)
 * hides it at once, IsTimerStop(false) shows it, and each disable restarts the count from zero.
 */
using UnityEngine;

public class LoadingTimer : MonoBehaviour {
	private bool _stoper;
	private float _time;
	private const float WAIT_TIME = 60f;

	void Start () {
		_time = 0.0f;
	}

	public void IsTimerStop(bool isStop){
		if (isStop) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}
		_stoper = isStop;
	}

	void OnDisable(){
		_time = 0.0f;
	}
	
	void Update () {
		if (this.gameObject.activeSelf && !_stoper) {
			_time += Time.deltaTime;
			if (_time >= WAIT_TIME) {
				this.gameObject.SetActive (false);
				_time = 0.0f;
			}
		}
	}
}
