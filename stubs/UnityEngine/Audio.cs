// Stand-in for the Unity engine's audio, particle systems and animators: no sound or picture,
// only the state the scripts set and read back.
// Written from the game's callers, not from Unity's source; only the members the scripts use.

namespace UnityEngine {
	// Placeholder sound: a name and a length in seconds.
	public sealed class AudioClip : Object {
		readonly float ownLength;

		internal AudioClip(string name, float length) { this.name = name; ownLength = length; }

		public float length { get { return ownLength; } }
	}

	public sealed class AudioSource : Behaviour {
		float ownVolume = 1f, ownPitch = 1f;
		bool ownLoop, playing;
		float startTime;
		AudioClip ownClip;

		public float volume { get { return ownVolume; } set { ownVolume = value < 0f ? 0f : value > 1f ? 1f : value; } }
		public float pitch { set { ownPitch = value; } }
		public bool loop { set { ownLoop = value; } }
		public AudioClip clip { set { ownClip = value; } }

		// A clip that does not loop stops playing once its length has gone by.
		public bool isPlaying {
			get {
				if(!playing || (object)ownClip == null)
					return false;
				return ownLoop || World.time - startTime < ownClip.length / (ownPitch <= 0f ? 1f : ownPitch);
			}
		}

		public void Play() {
			playing = true;
			startTime = World.time;
		}

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		internal override void CopyTo(Component clone) {
			AudioSource a = (AudioSource)clone;
			a.ownVolume = ownVolume;
			a.ownPitch = ownPitch;
			a.ownLoop = ownLoop;
			a.ownClip = ownClip;
		}
	}

	public sealed class ParticleSystem : Component {
		internal bool playing;

		public void Play() { playing = true; }
		public void Stop() { playing = false; }

		internal override void Attached() {
			if(gameObject.GetComponent<Renderer>() == null)
				gameObject.Attach(new ParticleRenderer());
		}

		internal override void CopyTo(Component clone) { ((ParticleSystem)clone).playing = playing; }
	}

	public sealed class Animator : Behaviour {
		internal string state;
		// The clip the state plays, as the host gives it (EngineHost.SetClip): its length and the
		// animation event at its end.
		internal float clipLength;
		internal string endEvent;

		public void Play(string stateName) {
			state = stateName;
			if(endEvent != null)
				World.ScheduleMessage(gameObject, endEvent, clipLength);
		}

		internal override void CopyTo(Component clone) {
			Animator a = (Animator)clone;
			a.state = state;
			a.clipLength = clipLength;
			a.endEvent = endEvent;
		}
	}
}
