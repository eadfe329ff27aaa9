// Stand-in for the Spine runtime (skeleton animation): an animation state whose animations play for a fixed time.
using System.Collections.Generic;

namespace Spine {
	public class TrackEntry {
		public float TrackTime { get; internal set; }

		internal readonly bool loop;
		internal int laps;
		internal bool done;

		internal TrackEntry (bool loop) {
			this.loop = loop;
		}
	}

	public class AnimationState {
		// every animation lasts this long here; there are no skeleton data
		const float AnimationDuration = 1.5f;

		public delegate void TrackEntryDelegate (TrackEntry trackEntry);

		public event TrackEntryDelegate Complete;

		readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry> ();

		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			TrackEntry entry = new TrackEntry (loop);
			tracks[trackIndex] = entry;
			return entry;
		}

		internal void Update (float delta) {
			foreach (TrackEntry entry in new List<TrackEntry> (tracks.Values)) {
				if (entry.done)
					continue;
				entry.TrackTime += delta;
				if (entry.TrackTime < AnimationDuration * (entry.laps + 1))
					continue;
				entry.laps++;
				entry.done = !entry.loop;
				if (Complete != null)
					Complete (entry);
			}
		}
	}
}
