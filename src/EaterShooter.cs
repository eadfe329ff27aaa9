/// <summary>
/// Shooting enemy whose shots come from the SHOOTEAT prefab.
/// </summary>
public class EaterShooter : EnemyShooter {
	protected override string ShotPath {
		get { return ConstantsManager.GamePrefab.SHOOTEAT; }
	}
}
