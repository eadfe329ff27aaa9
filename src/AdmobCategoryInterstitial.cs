/// <summary>
/// Interstitial for the costume page, giving AdmobInterstitial the category unit.
/// </summary>
public class AdmobCategoryInterstitial : AdmobInterstitial<AdmobCategoryInterstitial> {
	protected override string AdUnitId {
		get { return ConstantsManager.adCategoryInterstitialId; }
	}
}
