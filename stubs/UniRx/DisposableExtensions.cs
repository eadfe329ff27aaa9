// Stand-in for UniRx (Reactive Extensions for Unity): AddTo, which disposes a subscription with its GameObject.
using System;
using UnityEngine;

namespace UniRx {
	public static class DisposableExtensions {
		public static T AddTo<T> (this T disposable, GameObject gameObject) where T : IDisposable {
			if (gameObject == null) {
				disposable.Dispose ();
				return disposable;
			}
			gameObject.WhenDestroyed (() => disposable.Dispose ());
			return disposable;
		}
	}
}
