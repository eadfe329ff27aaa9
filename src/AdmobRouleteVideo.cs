/// <summary>
/// Rewarded video for the roulette, giving AdmobVideo the roulette's unit.
/// </summary>
public class AdmobRouleteVideo : AdmobVideo<AdmobRouleteVideo> {
	protected override string AdUnitId {
		get { return ConstantsManager.adVideoRouletteId; }
	}
}
