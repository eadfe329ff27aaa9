// Stand-in for uTools (tween scripts): the base of every tween, its delay, ease, style and onFinished.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uTools {
	public enum EaseType {
		Linear,
		EaseOutBack
	}

	public abstract class Tweener : MonoBehaviour {
		public enum Style {
			Once,
			PingPong
		}

		public float delay;
		public float duration = 1f;
		public EaseType method;
		public Style style;
		public UnityEvent onFinished = new UnityEvent ();

		float factor;
		float waited;
		bool delayDone;
		bool forward = true;

		public void ResetToBeginning () {
			factor = forward ? 0f : 1f;
			waited = 0f;
			delayDone = false;
			Sample (Ease (factor));
		}

		public void Play (bool forward) {
			this.forward = forward;
			enabled = true;
		}

		public void PlayReverse () {
			Play (false);
		}

		void Update () {
			if (!delayDone) {
				waited += Time.deltaTime;
				if (waited < delay)
					return;
				delayDone = true;
			}
			float step = duration > 0f ? Time.deltaTime / duration : 1f;
			factor += forward ? step : -step;
			if (style == Style.Once) {
				if (forward ? factor >= 1f : factor <= 0f) {
					factor = Mathf.Clamp01 (factor);
					Sample (Ease (factor));
					enabled = false;
					onFinished.Invoke ();
					return;
				}
			} else if (factor > 1f) {
				factor = Mathf.Clamp01 (2f - factor);
				forward = false;
			} else if (factor < 0f) {
				factor = Mathf.Clamp01 (-factor);
				forward = true;
			}
			Sample (Ease (factor));
		}

		float Ease (float t) {
			if (method == EaseType.EaseOutBack) {
				const float s = 1.70158f;
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			}
			return t;
		}

		// the colour of the Graphic on the object, else of its SpriteRenderer
		protected Color color {
			get {
				Graphic graphic = GetComponent<Graphic> ();
				SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
				return graphic != null ? graphic.color : sprite != null ? sprite.color : Color.white;
			}
			set {
				Graphic graphic = GetComponent<Graphic> ();
				SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
				if (graphic != null) {
					graphic.color = value;
				} else if (sprite != null) {
					sprite.color = value;
				}
			}
		}

		// t is the eased factor: 0 at from, 1 at to (EaseOutBack overshoots a little)
		protected abstract void Sample (float t);
	}
}
