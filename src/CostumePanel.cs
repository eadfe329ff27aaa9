/*
 * Fills the costume list of one category. Init destroys the existing items and asks
 * CategoryPageEnviroment for this category's costumes. It then makes one item from the prefab for
 * each, names it, sets its icon, price and worn mark, and binds its tap to the subclass's GoToBuy.
 * Each subclass supplies only the type, key, size, folder and buy call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*Shared by the face, hair and wear lists of the costume page*/
public abstract class CostumePanel : MonoBehaviour {

	[SerializeField]
	public GameObject _costumeItem;
	[SerializeField]
	public GameObject _content;

	protected abstract ENUM_CATEGORY_TYPE CategoryType { get; }
	protected abstract string PrefKey { get; }
	protected abstract int Size { get; }
	protected abstract string SpriteFolder { get; }
	protected abstract void GoToBuy(GameObject item);

	public void Init(){
		// Destroy takes effect at the end of the frame, so the old items stay beside the new ones
		// until then.
		for (int i = _content.transform.childCount - 1; i >= 0; i--) {
			Destroy (_content.transform.GetChild (i).gameObject);
		}
		Dictionary<int, CategoryModel> costumes = SingletonMonoBehaviour<CategoryPageEnviroment>.Instance.GetCostumeInfomationByType ((int)CategoryType, PrefKey, Size);
		for (int i = 0; i < costumes.Count; i++) {
			// The dictionary is read by keys 0 to Count - 1. A missing key throws
			// KeyNotFoundException.
			CategoryModel model = costumes [i];
			GameObject item = Instantiate (_costumeItem);
			item.transform.SetParent (_content.transform, false);
			// image, type and list index, read back by CategoryPageEnviroment
			item.name = model.categoryImage + ConstantsManager.CATEGORY_HEAD_SEPARATOR + (int)model.categoryType
				+ ConstantsManager.CATEGORY_HEAD_SEPARATOR + model.listIndex;
			// body children: 0 Bg, 1 Icon, 2 Price, 3 Worn mark
			Transform body = item.transform.GetChild (0).GetChild (0);
			body.GetChild (1).GetComponent<Image> ().sprite = Resources.Load<Sprite> (SpriteFolder + "/" + model.categoryImage);
			GameObject price = body.GetChild (2).gameObject;
			// The price is shown only while the costume has not been bought.
			price.SetActive (!model.categorySoled);
			// "#,0" groups the thousands by the current culture, so 12000 shows as 12,000 under
			// English.
			price.transform.GetChild (1).GetComponent<Text> ().text = model.categoryPrice.ToString ("#,0");
			body.GetChild (3).gameObject.SetActive (model.categoryUsed);
			// Item is declared inside the loop, so each listener passes its own item.
			item.GetComponent<Button> ().onClick.AddListener (delegate { GoToBuy (item); });
		}
	}
}
