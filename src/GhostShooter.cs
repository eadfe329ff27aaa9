using UnityEngine;

/// <summary>
/// Ghost shots are started through their GhostShoot component instead of the base Shoots component.
/// </summary>
public class GhostShooter : EnemyShooter {
	protected override string ShotPath {
		get { return ConstantsManager.GamePrefab.SHOOTGhost; }
	}

	protected override void InitShot(GameObject shot, Vector2 target){
		shot.GetComponent<GhostShoot> ().Init (target, csvShootsSpeed);
	}
}
