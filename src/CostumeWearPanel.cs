using UnityEngine;

/// <summary>
/// Wear list: gives CostumePanel the wear type, the CHARA_BODY key, size and folder, and sends a
/// tapped item to GoToBuyBody.
/// </summary>
public class CostumeWearPanel : CostumePanel {
	protected override ENUM_CATEGORY_TYPE CategoryType {
		get { return ENUM_CATEGORY_TYPE.WEAR; }
	}

	protected override string PrefKey {
		get { return CommonObjectManager.PLAYER_PREF_KEY.CHARA_BODY; }
	}

	protected override int Size {
		get { return CommonObjectManager.Category_Resource_Size.CHARA_BODY; }
	}

	protected override string SpriteFolder {
		get { return ConstantsManager.SpriteLoad.CHARA_BODY_FOLDER; }
	}

	protected override void GoToBuy(GameObject item){
		SingletonMonoBehaviour<CategoryPageEnviroment>.Instance.GoToBuyBody (item);
	}
}
