// Stand-in for uTools (tween scripts): TweenColor, tints a Graphic (else a SpriteRenderer) on the object.
using UnityEngine;

namespace uTools {
	public class TweenColor : Tweener {
		public Color from;
		public Color to;

		protected override void Sample (float t) {
			color = Color.Lerp (from, to, t);
		}
	}
}
