/// <summary>
/// Asset and enemy kinds, plus StageInformation: one stage object's kind, subkind, x/y/z
/// coordinates, speed, shot speed and interval, and anyConstantValue.
/// </summary>
public enum ENUM_ASSET_TYPE {
	PLAYER, GOAL, ENEMY, STAGE_MATERIAL, OTHERS
}

public enum ENUM_ENEMY_SUB_TYPE {
	NORMAL, FIRE, GHOST, EATER, WATER, WIND, WATER_DROP, HORIZONTAL_BAR, VERTICAL_BAR, EVOLUTION, COUNTDOWN_TIMER, STAGE_WATER
}

public class StageInformation {
	public ENUM_ASSET_TYPE assetType;
	public ENUM_ENEMY_SUB_TYPE assetSubType;
	public float xCoordinate;
	public float yCoordinate;
	public float zCoordinate;
	public float speed;
	public float shootSpeed;
	public float shootInterval;
	public float anyConstantValue;
}
