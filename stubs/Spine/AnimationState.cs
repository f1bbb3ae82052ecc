// Stand-in for the Spine runtime's animation state in the game's build. There is no skeleton
// data here, so every animation lasts one second of frame time; the tracks, the queue and the
// Start/Complete events behave as the game's handlers expect.
using System.Collections.Generic;

namespace Spine
{
	public delegate void StartEndDelegate(AnimationState state, int trackIndex);
	public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

	/// <summary>One animation on a track: its name, whether it loops and how far it has played.</summary>
	public class TrackEntry
	{
		internal const float Duration = 1f;

		public string Animation { get; private set; }
		internal bool Loop { get; private set; }
		internal float Time { get; set; }
		/// <summary>Completions reported so far (a non-looping entry reports one).</summary>
		internal int LoopCount { get; set; }
		/// <summary>For a queued entry: seconds after the previous entry began at which it starts.</summary>
		internal float StartAfter;

		internal TrackEntry(string animation, bool loop)
		{
			Animation = animation;
			Loop = loop;
		}
	}

	public class AnimationState
	{
		class Track
		{
			public TrackEntry Current;
			public readonly List<TrackEntry> Queue = new List<TrackEntry>();
		}

		readonly SortedDictionary<int, Track> tracks = new SortedDictionary<int, Track>();

		public event StartEndDelegate Start;
		public event CompleteDelegate Complete;

		/// <summary>The entry playing on a track, or null (for tests: what is playing).</summary>
		public TrackEntry GetCurrent(int trackIndex)
		{
			Track track;
			return tracks.TryGetValue(trackIndex, out track) ? track.Current : null;
		}

		/// <summary>Plays the animation on the track at once, dropping what played or waited there.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var track = GetTrack(trackIndex);
			track.Queue.Clear();
			var entry = new TrackEntry(animationName, loop);
			Begin(trackIndex, track, entry);
			return entry;
		}

		/// <summary>
		/// Queues the animation after the last entry of the track: a delay of 0 or less starts it
		/// when that entry reaches its end (plus the delay), a positive delay that many seconds after
		/// that entry began. On an empty track it starts at once.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			var track = GetTrack(trackIndex);
			var entry = new TrackEntry(animationName, loop);
			if (track.Current == null)
			{
				Begin(trackIndex, track, entry);
				return entry;
			}
			entry.StartAfter = delay > 0 ? delay : System.Math.Max(0f, TrackEntry.Duration + delay);
			track.Queue.Add(entry);
			return entry;
		}

		public void ClearTracks()
		{
			tracks.Clear();
		}

		/// <summary>
		/// Advances every track by the given seconds, raising Complete at each end of an animation
		/// and Start when a queued entry takes over. Handlers may change the tracks meanwhile.
		/// </summary>
		public void Update(float delta)
		{
			// Only the entries playing now advance; ones a handler starts wait for the next update.
			var playing = new List<KeyValuePair<int, TrackEntry>>();
			foreach (var pair in tracks)
				if (pair.Value.Current != null) playing.Add(new KeyValuePair<int, TrackEntry>(pair.Key, pair.Value.Current));

			foreach (var pair in playing)
			{
				int index = pair.Key;
				var entry = pair.Value;
				Track track;
				if (!tracks.TryGetValue(index, out track) || track.Current != entry) continue;
				entry.Time += delta;
				while (true)
				{
					// Still the same entry on the same track? A handler may have replaced it.
					if (!tracks.TryGetValue(index, out track) || track.Current != entry) break;
					bool completes = entry.Loop
						? entry.Time >= (entry.LoopCount + 1) * TrackEntry.Duration
						: entry.LoopCount == 0 && entry.Time >= TrackEntry.Duration;
					if (completes)
					{
						entry.LoopCount++;
						var complete = Complete;
						if (complete != null) complete(this, index, entry.LoopCount);
						continue;
					}
					if (track.Queue.Count > 0 && entry.Time >= track.Queue[0].StartAfter)
					{
						var next = track.Queue[0];
						track.Queue.RemoveAt(0);
						next.Time = entry.Time - next.StartAfter;
						Begin(index, track, next);
						entry = next;
						continue;
					}
					break;
				}
			}
		}

		Track GetTrack(int trackIndex)
		{
			Track track;
			if (!tracks.TryGetValue(trackIndex, out track))
			{
				track = new Track();
				tracks[trackIndex] = track;
			}
			return track;
		}

		void Begin(int trackIndex, Track track, TrackEntry entry)
		{
			track.Current = entry;
			var start = Start;
			if (start != null) start(this, trackIndex);
		}
	}
}
