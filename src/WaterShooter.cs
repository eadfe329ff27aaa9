/// <summary>
/// An EnemyShooter that only swaps its shot prefab path to SHOOTWATER.
/// </summary>
public class WaterShooter : EnemyShooter {
	protected override string ShotPath {
		get { return ConstantsManager.GamePrefab.SHOOTWATER; }
	}
}
