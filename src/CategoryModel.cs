/// <summary>
/// Costume kinds and one costume's list index, image, price, and bought and worn flags.
/// </summary>
public enum ENUM_CATEGORY_TYPE {
	FACE, HAIR, WEAR
}

public class CategoryModel {
	public int listIndex;
	public ENUM_CATEGORY_TYPE categoryType;
	public string categoryImage;
	public int categoryPrice;
	public bool categorySoled;
	public bool categoryUsed;
}
