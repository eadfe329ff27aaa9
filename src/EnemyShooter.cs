/*
 * Each frame, unless the game is paused, moves the enemy up and down around its starting local
 * position within a range of 100. Every startTimeBtwShoots seconds it spawns its subclass's shot
 * prefab under the surface panel, at the enemy's world position and aimed at where the player
 * stands. InitShot starts the shot's Shoots component and can be overridden. Pausing stops both
 * timers.
 */
using UnityEngine;

/*Shared by every shooting enemy: moves up and down and fires its kind's shot at the player*/
public abstract class EnemyShooter : MonoBehaviour {
	private const float MOVE_RANGE = 100f;

	public float csvSpeed;
	public float csvShootsSpeed;
	public float startTimeBtwShoots;

	private Vector3 _startPosition;
	private float _moveTime;
	private float _shootTime;

	protected abstract string ShotPath { get; }

	protected virtual void InitShot(GameObject shot, Vector2 target){
		shot.GetComponent<Shoots> ().Init (target, csvShootsSpeed);
	}

	void Start () {
		_startPosition = transform.localPosition;
	}

	void Update () {
		if (SingletonMonoBehaviour<GameEventManager>.Instance.GetPause ()) {
			return;
		}
		// starts at its place, half the range above and below it
		_moveTime += Time.deltaTime;
		// PingPong(t · csvSpeed + 50, 100) - 50: with csvSpeed 25 the offset is 0 at 0 s, +50 at 2
		// s, 0 at 4 s and -50 at 6 s.
		float offset = Mathf.PingPong (_moveTime * csvSpeed + MOVE_RANGE / 2f, MOVE_RANGE) - MOVE_RANGE / 2f;
		transform.localPosition = new Vector3 (_startPosition.x, _startPosition.y + offset, _startPosition.z);

		_shootTime += Time.deltaTime;
		if (_shootTime >= startTimeBtwShoots) {
			// The timer goes back to zero, so any time past the interval is dropped.
			_shootTime = 0f;
			Fire ();
		}
	}

	void Fire(){
		GameObject player = SingletonMonoBehaviour<GameEventManager>.Instance.GetPlayer ();
		if (player == null) {
			// With no player no shot is made, and the timer has already been reset.
			return;
		}
		GameObject shot = SingletonMonoBehaviour<GameModelManager>.Instance.InstantiateGameObjectFromPrefeb (ShotPath);
		shot.transform.SetParent (SingletonMonoBehaviour<GameModelManager>.Instance.GetSurfacePanel ().transform, false);
		// The world position is set after parenting so the shot appears on the enemy, whatever the
		// parent's scale.
		shot.transform.position = transform.position;
		InitShot (shot, player.transform.position);
	}
}
