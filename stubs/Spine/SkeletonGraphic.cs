// Stand-in for Spine.Unity's SkeletonGraphic (a skeleton drawn in uGUI): runs its AnimationState on the frame clock.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonGraphic : MonoBehaviour {
		public float timeScale = 1f;
		public bool startingLoop;
		public string startingAnimation;
		public bool freeze;

		AnimationState state;

		public AnimationState AnimationState {
			get {
				Initialize (false);
				return state;
			}
		}

		void Awake () {
			Initialize (false);
		}

		public void Initialize (bool overwrite) {
			if (state != null && !overwrite)
				return;
			state = new AnimationState ();
			if (!string.IsNullOrEmpty (startingAnimation))
				state.SetAnimation (0, startingAnimation, startingLoop);
		}

		void Update () {
			if (!freeze)
				AnimationState.Update (Time.deltaTime * timeScale);
		}
	}
}
