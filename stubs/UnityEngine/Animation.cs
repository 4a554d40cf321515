// Stand-in for the Unity 4 engine (not the engine itself): clips that only keep time and fire
// their events, an animator that fires the events its states would, particles and silent audio.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>A clip: a length in seconds and events (time, function name).</summary>
	public class AnimationClip : Object {
		public float length { get; set; }
		public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
	}

	public class Animation : Behaviour {
		public List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip { get; set; }
		AnimationClip _playing;
		float _time;

		public bool Play() { return Start(clip ?? (clips.Count > 0 ? clips[0] : null)); }

		public bool Play(string name) { return Start(clips.Find(c => c.name == name)); }

		bool Start(AnimationClip c) {
			_playing = c;
			_time = 0f;
			return c != null;
		}

		internal override void Tick() {
			if (_playing == null || !enabled) return;
			AnimationClip c = _playing;
			float before = _time;
			_time += Time.deltaTime;
			foreach (var e in c.events) {
				bool passed = e.Key <= _time && (e.Key > before || (before == 0f && e.Key == 0f));
				if (passed && _playing == c && !IsDead) gameObject.SendMessage(e.Value, 0f);
			}
			if (_playing == c && _time >= c.length) _playing = null;
		}
	}

	/// <summary>Bools, and the events that a state fires some time after a bool takes a value.</summary>
	public class Animator : Behaviour {
		Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		List<KeyValuePair<float, string>> _pending = new List<KeyValuePair<float, string>>();
		public List<AnimatorEvent> events = new List<AnimatorEvent>();

		public bool GetBool(string name) { return _bools.TryGetValue(name, out bool v) && v; }

		/// <summary>
		/// A name that was never declared is simply stored and can be read back later; Unity's
		/// Animator logs a warning that the parameter does not exist and keeps no value.
		/// </summary>
		public void SetBool(string name, bool value) {
			bool changed = GetBool(name) != value;
			_bools[name] = value;
			if (!changed) return;
			foreach (AnimatorEvent e in events) {
				if (e.parameter == name && e.value == value) _pending.Add(new KeyValuePair<float, string>(e.delay, e.function));
			}
		}

		internal override Component CloneComponent() {
			var copy = (Animator)base.CloneComponent();
			copy._bools = new Dictionary<string, bool>(_bools);
			return copy;
		}

		internal override void Tick() {
			var due = new List<string>();
			for (int i = _pending.Count - 1; i >= 0; i--) {
				float left = _pending[i].Key - Time.deltaTime;
				if (left <= 0f) { due.Add(_pending[i].Value); _pending.RemoveAt(i); }
				else _pending[i] = new KeyValuePair<float, string>(left, _pending[i].Value);
			}
			for (int i = due.Count - 1; i >= 0; i--) if (!IsDead) gameObject.SendMessage(due[i], 0f);
		}
	}

	/// <summary>What a state does: once the bool takes the value, after the delay, the function is sent.</summary>
	public class AnimatorEvent {
		public string parameter;
		public bool value;
		public float delay;
		public string function;
	}

	/// <summary>The legacy particle type; kept for the scripts that declare it.</summary>
	public struct Particle { }

	public class ParticleSystem : Component {
		public struct Particle {
			public Vector3 position { get; set; }
			public float lifetime { get; set; }
			public float startLifetime { get; set; }
			public Color color { get; set; }
		}

		public float emissionRate { get; set; } = 10f;
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; } = 1f;
		public int maxParticles { get; set; } = 1000;
		List<Particle> _particles = new List<Particle>();
		bool _playing = true;
		float _toEmit;

		public int particleCount { get { return _particles.Count; } }

		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }

		public int GetParticles(Particle[] particles) {
			int n = System.Math.Min(particles.Length, _particles.Count);
			_particles.CopyTo(0, particles, 0, n);
			return n;
		}

		public void SetParticles(Particle[] particles, int size) {
			_particles = new List<Particle>(particles);
			if (_particles.Count > size) _particles.RemoveRange(size, _particles.Count - size);
		}

		internal override void Tick() {
			var alive = new List<Particle>();
			foreach (Particle p in _particles) {
				Particle q = p;
				q.lifetime -= Time.deltaTime;
				if (q.lifetime > 0) alive.Add(q);
			}
			_particles = alive;
			if (!_playing) return;
			_toEmit += emissionRate * Time.deltaTime;
			while (_toEmit >= 1f) {
				_toEmit -= 1f;
				if (_particles.Count < maxParticles)
					_particles.Add(new Particle { position = transform.position, lifetime = startLifetime, startLifetime = startLifetime, color = Color.white });
			}
		}
	}

	public class AudioClip : Object { }

	/// <summary>Plays nothing.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }

		public void Play() { }

		/// <summary>
		/// Creates nothing and plays nothing; Unity makes a temporary game object with an
		/// AudioSource at the position, plays the clip and destroys that object when the clip ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}
}
