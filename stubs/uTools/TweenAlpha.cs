// Stand-in for uTools (tween scripts): TweenAlpha, fades the colour of a Graphic (else a SpriteRenderer) on the object.
using UnityEngine;

namespace uTools {
	public class TweenAlpha : Tweener {
		public float from;
		public float to;

		protected override void Sample (float t) {
			Color faded = color;
			faded.a = Mathf.Lerp (from, to, t);
			color = faded;
		}
	}
}
