// Stand-in for UniRx (Reactive Extensions for Unity): Observable.Timer on the frame clock, handed on to System.Reactive.
using System;
using System.Reactive.Concurrency;
using UnityEngine;

namespace UniRx {
	public static class Observable {
		static readonly DateTimeOffset start = new DateTimeOffset (2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
		static HistoricalScheduler clock;

		// a virtual clock that reads Time.time, advanced at the start of every frame
		static IScheduler Clock {
			get {
				if (clock == null) {
					clock = new HistoricalScheduler (Now ());
					Engine.EveryFrame (() => {
						DateTimeOffset now = Now ();
						if (now > clock.Now)
							clock.AdvanceTo (now);
					});
				}
				return clock;
			}
		}

		// counted in whole frames, so that a timer of whole frames ends on its own frame despite float drift
		static DateTimeOffset Now () {
			double frames = Math.Round (Time.time / Time.deltaTime);
			return start + TimeSpan.FromTicks ((long)(frames * Time.deltaTime * TimeSpan.TicksPerSecond));
		}

		public static IObservable<long> Timer (TimeSpan dueTime) {
			return System.Reactive.Linq.Observable.Timer (dueTime, Clock);
		}

		public static IObservable<long> Timer (TimeSpan dueTime, TimeSpan period) {
			return System.Reactive.Linq.Observable.Timer (dueTime, period, Clock);
		}
	}
}
