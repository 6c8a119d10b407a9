// Stand-in for the Spine runtime (spine-csharp / spine-unity 2.x): AnimationState with its End/Complete events
// (and this game's local RemoveAllEvents) and SkeletonAnimation. There is no skeleton data: every
// animation is a blank placeholder lasting PlaceholderDuration seconds of game time. A looping one raises Complete at
// the end of each cycle; a non-looping one raises Complete then End when it reaches its end, and stops.
// The children of a skeleton's object are its attachments: each is shown only while the animation of its name plays
// (e.g. a monster's weapon collider in a child "attack" swings out with the attack).
using UnityEngine;

namespace Spine
{
	public class AnimationState
	{
		public const float PlaceholderDuration = 0.5f;

		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event StartEndDelegate End;
		public event CompleteDelegate Complete;

		private string current;
		private bool loop;
		private float time;

		public string CurrentAnimation {
			get { return current; }
		}

		// track 0 only: replaces the current animation (End for the old one)
		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			if (current != null) {
				ClearTrack(trackIndex);
			}
			current = animationName;
			this.loop = loop;
			time = 0;
		}

		public void ClearTrack(int trackIndex)
		{
			if (current == null) {
				return;
			}
			current = null;
			if (End != null) {
				End(this, trackIndex);
			}
		}

		public void Update(float delta)
		{
			if (current == null) {
				return;
			}
			// a hair added so that float sums of deltaTime (25 x 0.02) reach 0.5
			float lastCount = (time + 0.00001f) / PlaceholderDuration;
			time += delta;
			float count = (time + 0.00001f) / PlaceholderDuration;
			if (loop) {
				if ((int)lastCount < (int)count) {
					if (Complete != null) {
						Complete(this, 0, (int)count);
					}
				}
			} else if (lastCount < 1 && count >= 1) {
				if (Complete != null) {
					Complete(this, 0, (int)count);
				}
				ClearTrack(0);
			}
		}

		// local modification in this game's copy of the runtime: drops every handler
		public void RemoveAllEvents()
		{
			End = null;
			Complete = null;
		}
	}
}

public class SkeletonAnimation : MonoBehaviour
{
	public bool loop;
	[System.NonSerialized] public Spine.AnimationState state;
	[SerializeField] private string _animationName;

	// as in spine-unity, a new name starts at once on the current state (raising End for the animation it replaces)
	public string AnimationName {
		get { return _animationName; }
		set {
			if (_animationName == value) {
				return;
			}
			_animationName = value;
			if (state == null) {
				return;
			}
			if (value == null || value.Length == 0) {
				state.ClearTrack(0);
			} else {
				state.SetAnimation(0, value, loop);
			}
		}
	}

	// a new state (handlers on the old one are dropped) playing AnimationName with the current loop flag;
	// spine-unity also rebuilds the skeleton here, and there is none
	public void Reset()
	{
		state = new Spine.AnimationState();
		if (_animationName != null && _animationName.Length > 0) {
			state.SetAnimation(0, _animationName, loop);
		}
	}

	private void Awake()
	{
		Reset();
	}

	private void Update()
	{
		if (state != null) {
			state.Update(Time.deltaTime);
		}
		string playing = state != null ? state.CurrentAnimation : null;
		for (int i = 0; i < transform.childCount; ++i) {
			GameObject attachment = transform.GetChild(i).gameObject;
			if (attachment.activeSelf != (attachment.name == playing)) {
				attachment.SetActive(attachment.name == playing);
			}
		}
	}
}
