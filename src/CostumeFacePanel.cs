/*
 * Face list: gives CostumePanel the face type, pref key, size and sprite folder, and sends a
 * tapped item to GoToBuyFace.
 */
using UnityEngine;

public class CostumeFacePanel : CostumePanel {
	protected override ENUM_CATEGORY_TYPE CategoryType {
		get { return ENUM_CATEGORY_TYPE.FACE; }
	}

	protected override string PrefKey {
		get { return CommonObjectManager.PLAYER_PREF_KEY.CHARA_FACE; }
	}

	protected override int Size {
		get { return CommonObjectManager.Category_Resource_Size.CHARA_FACE; }
	}

	protected override string SpriteFolder {
		get { return ConstantsManager.SpriteLoad.CHARA_FACE_FOLDER; }
	}

	protected override void GoToBuy(GameObject item){
		SingletonMonoBehaviour<CategoryPageEnviroment>.Instance.GoToBuyFace (item);
	}
}
