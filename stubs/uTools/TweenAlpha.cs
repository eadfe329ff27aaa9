// Stand-in for uTools (tween scripts): TweenAlpha, fades the colour of a Graphic (else a SpriteRenderer) on the object.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class TweenAlpha : Tweener {
		public float from;
		public float to;

		protected override void Sample (float t) {
			float alpha = Mathf.Lerp (from, to, t);
			Graphic graphic = GetComponent<Graphic> ();
			if (graphic != null) {
				Color color = graphic.color;
				color.a = alpha;
				graphic.color = color;
				return;
			}
			SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
			if (sprite != null) {
				Color color = sprite.color;
				color.a = alpha;
				sprite.color = color;
			}
		}
	}
}
