// Stand-in for uTools (tween scripts): TweenColor, tints a Graphic (else a SpriteRenderer) on the object.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class TweenColor : Tweener {
		public Color from;
		public Color to;

		protected override void Sample (float t) {
			Color color = Color.Lerp (from, to, t);
			Graphic graphic = GetComponent<Graphic> ();
			if (graphic != null) {
				graphic.color = color;
				return;
			}
			SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
			if (sprite != null)
				sprite.color = color;
		}
	}
}
