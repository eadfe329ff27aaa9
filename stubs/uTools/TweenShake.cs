// Stand-in for uTools (tween scripts): TweenShake, jiggles transform.localPosition around where it started.
using UnityEngine;

namespace uTools {
	public class TweenShake : Tweener {
		const float Amount = 5f;

		Vector3 origin;
		bool shaking;

		protected override void Sample (float t) {
			if (!shaking) {
				origin = transform.localPosition;
				shaking = true;
			}
			// strongest mid-way, still at both ends
			float strength = Amount * Mathf.Sin (Mathf.Clamp01 (t) * Mathf.PI);
			transform.localPosition = origin + new Vector3 (Random.Range (-strength, strength), Random.Range (-strength, strength), 0f);
		}

		void OnDisable () {
			if (shaking)
				transform.localPosition = origin;
			shaking = false;
		}
	}
}
