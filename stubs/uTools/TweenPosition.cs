// Stand-in for uTools (tween scripts): TweenPosition, moves transform.localPosition from -> to.
using UnityEngine;

namespace uTools {
	public class TweenPosition : Tweener {
		public Vector3 from;
		public Vector3 to;

		protected override void Sample (float t) {
			transform.localPosition = from + (to - from) * t;
		}
	}
}
