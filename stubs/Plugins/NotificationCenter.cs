// Stand-in for the NotificationCenter script: named notifications delivered to observers with SendMessage.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter {

	static readonly NotificationCenter defaultCenter = new NotificationCenter();
	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	static NotificationCenter() {
		Host.Resetting += () => defaultCenter.observers.Clear();
	}

	public static NotificationCenter DefaultCenter {
		get { return defaultCenter; }
	}

	public void AddObserver(Component observer, string name) {
		List<Component> list;
		if (!observers.TryGetValue(name, out list)) {
			observers[name] = list = new List<Component>();
		}
		if (!list.Contains(observer)) {
			list.Add(observer);
		}
	}

	public void PostNotification(Component sender, string name) {
		PostNotification(sender, name, null);
	}

	public void PostNotification(Component sender, string name, Hashtable data) {
		List<Component> list;
		if (!observers.TryGetValue(name, out list)) {
			return;
		}
		list.RemoveAll(observer => observer == null);
		var notification = new Notification(sender, name, data);
		foreach (var observer in list.ToArray()) {
			if (observer != null) {
				observer.SendMessage(name, notification);
			}
		}
	}
}

public class Notification {
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component sender, string name, Hashtable data) {
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
