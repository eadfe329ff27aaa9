/*
 * An EnemyShooter firing the SHOOTWIND prefab, whose WindShoots component it starts with the
 * target and csvShootsSpeed.
 */
using UnityEngine;

public class WindShooter : EnemyShooter {
	protected override string ShotPath {
		get { return ConstantsManager.GamePrefab.SHOOTWIND; }
	}

	protected override void InitShot(GameObject shot, Vector2 target){
		shot.GetComponent<WindShoots> ().Init (target, csvShootsSpeed);
	}
}
