// Stand-in for uTools (tween scripts): TweenScale, scales transform.localScale from -> to.
using UnityEngine;

namespace uTools {
	public class TweenScale : Tweener {
		public Vector3 from;
		public Vector3 to;

		protected override void Sample (float t) {
			transform.localScale = from + (to - from) * t;
		}
	}
}
