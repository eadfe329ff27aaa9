// Stand-in for RainMaker (DigitalRuby's rain effect asset): RainScript2D keeps the rain intensity; nothing is drawn.
using UnityEngine;

namespace DigitalRuby.RainMaker {
	public class RainScript2D : MonoBehaviour {
		public float RainIntensity;
	}
}
