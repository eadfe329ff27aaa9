public class AdmobLosingInterstitial : AdmobInterstitial<AdmobLosingInterstitial> {
	protected override string AdUnitId {
		get { return ConstantsManager.adAfterLosing3TimesInterstitialId; }
	}

	/*Counts every play: shows on every second one*/
	public override bool ShowInterstitial(){
		if (!SingletonMonoBehaviour<CommonObjectManager>.Instance.IsResultInterstatialShow (1)) {
			return false;
		}
		return base.ShowInterstitial ();
	}
}
