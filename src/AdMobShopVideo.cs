/// <summary>
/// Rewarded video for the coin shop, giving AdmobVideo the shop's ad unit.
/// </summary>
public class AdMobShopVideo : AdmobVideo<AdMobShopVideo> {
	protected override string AdUnitId {
		get { return ConstantsManager.adShopVideoId; }
	}
}
