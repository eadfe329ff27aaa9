/// <summary>
/// Shooting enemy whose shots come from the SHOOTFIRE prefab.
/// </summary>
public class FireShooter : EnemyShooter {
	protected override string ShotPath {
		get { return ConstantsManager.GamePrefab.SHOOTFIRE; }
	}
}
