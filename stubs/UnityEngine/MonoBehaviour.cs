// Stand-in for UnityEngine.MonoBehaviour and coroutines: magic methods by reflection, coroutines stepped by Host.
using System;
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started, onEnabled;

		internal bool runs { get { return !destroyed && enabled && go.live && go.activeInHierarchy; } }

		internal void Activate() {
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			if (!onEnabled && enabled && !destroyed && go.activeInHierarchy) {
				onEnabled = true;
				Call("OnEnable");
			}
		}

		internal void Deactivate() {
			Disable();
			StopAllCoroutines();
		}

		void Disable() {
			if (!onEnabled) return;
			onEnabled = false;
			Call("OnDisable");
		}

		internal override void EnabledChanged() {
			if (!enabled) Disable();
			else if (Host.building == 0 && go.live && go.activeInHierarchy) Activate();
		}

		internal void Call(string method) {
			var m = Host.Magic(GetType(), method);
			if (m != null && Host.Invoke(this, m, null) is IEnumerator e) StartCoroutine(e);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName) {
			var m = Host.FindMethod(GetType(), methodName, p => p.Length == 0);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine Begin(IEnumerator routine, string name) {
			if (!go.activeInHierarchy || destroyed) {
				Debug.LogWarning("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine, name = name };
			Host.coroutines.Add(c);
			c.MoveNext();
			return c;
		}

		public void StopCoroutine(string methodName) {
			foreach (var c in Host.coroutines) if (ReferenceEquals(c.owner, this) && c.name == methodName) c.done = true;
		}

		public void StopAllCoroutines() {
			foreach (var c in Host.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		Coroutine wait;
		float until;
		int last = -1;

		internal void Tick() {
			if (done || last == Host.frame || (wait != null && !wait.done) || Time.time + 1e-5f < until) return;
			MoveNext();
		}

		internal void MoveNext() {
			wait = null;
			until = 0;
			last = Host.inFrame ? Host.frame : -1;
			try {
				if (!routine.MoveNext()) {
					done = true;
					return;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				done = true;
				return;
			}
			if (done) return;
			object y = routine.Current;
			if (y is IEnumerator nested) y = owner.StartCoroutine(nested);
			// Any other yielded value, null included, resumes the routine on the next frame;
			// Unity's other yield instructions, such as end-of-frame waits, get no special
			// handling here.
			if (y is Coroutine c) wait = c;
			else if (y is WaitForSeconds w) until = Time.time + w.seconds;
		}
	}
}
