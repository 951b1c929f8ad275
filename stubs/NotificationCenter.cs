// Stand-in for the NotificationCenter script: named messages from one script to its observers.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter {
	static NotificationCenter defaultCenter;
	public static NotificationCenter DefaultCenter { get { return defaultCenter ?? (defaultCenter = new NotificationCenter()); } }
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey(name)) observers[name] = new List<Component>();
		observers[name].Add(observer);
	}
	// Sends the name to every live observer of it, in the order they were added.
	public void PostNotification (Component sender, string name) {
		if (!observers.TryGetValue(name, out List<Component> list)) return;
		list.RemoveAll(o => o == null);
		foreach (Component observer in list.ToArray()) observer.SendMessage(name);
	}
}
