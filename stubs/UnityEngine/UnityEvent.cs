// Stand-in for UnityEngine.Events: listener lists that Instantiate copies with their targets remapped.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		/// <summary>
		/// Only listeners added in code exist here; Unity also keeps persistent listeners set in
		/// the Inspector.
		/// </summary>
		internal List<Delegate> listeners = new List<Delegate>();

		public void RemoveAllListeners() { listeners.Clear(); }

		internal UnityEventBase Clone(Func<Delegate, Delegate> remap) {
			var copy = (UnityEventBase)MemberwiseClone();
			copy.listeners = listeners.Select(remap).ToList();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}

	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}
