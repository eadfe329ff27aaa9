using UnityEngine;

/// <summary>
/// Hair list: gives CostumePanel the hair type, pref key, size and sprite folder, and sends a
/// tapped item to GoToBuyHair.
/// </summary>
public class CostumeHairPanel : CostumePanel {
	protected override ENUM_CATEGORY_TYPE CategoryType {
		get { return ENUM_CATEGORY_TYPE.HAIR; }
	}

	protected override string PrefKey {
		get { return CommonObjectManager.PLAYER_PREF_KEY.CHARA_HAIR; }
	}

	protected override int Size {
		get { return CommonObjectManager.Category_Resource_Size.CHARA_HAIR; }
	}

	protected override string SpriteFolder {
		get { return ConstantsManager.SpriteLoad.CHARA_HAIR_FOLDER; }
	}

	protected override void GoToBuy(GameObject item){
		SingletonMonoBehaviour<CategoryPageEnviroment>.Instance.GoToBuyHair (item);
	}
}
