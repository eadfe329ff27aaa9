/*
 * Moves a coin toward the header's coin button at 15 units a second in x and y, keeping its own z,
 * and destroys it once within 0.001. CoinCountFlyShow shows ten coins per star on its first child,
 * so 3 stars show 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinFlyToBox : MonoBehaviour {
	private const float FLY_SPEED = 15f;

	private Vector3 _target;

	void Start () {
		// The target is read once at Start, so a later move of the button is not followed.
		_target = SingletonMonoBehaviour<HeaderPanel>.Instance._coinButton.transform.position;
	}

	void Update () {
		Vector2 next = Vector2.MoveTowards (transform.position, _target, FLY_SPEED * Time.deltaTime);
		transform.position = new Vector3 (next.x, next.y, transform.position.z);
		if (Vector2.Distance (next, _target) < 0.001f) {
			Destroy (gameObject);
		}
	}

	public void CoinCountFlyShow(int starCount){
		GameObject countObj = transform.GetChild (0).gameObject;
		countObj.SetActive (true);
		countObj.GetComponent<Text> ().text = (starCount * 10).ToString ();
	}
}
