// Stand-in for uTools (tween scripts): TweenShake, only what the game calls on it (it switches one off); nothing adds one.
using UnityEngine;

namespace uTools {
	public class TweenShake : MonoBehaviour {
	}
}
