// Stand-in for NGUI and its HUD Text add-on: the widgets, tweens and helpers the HUD scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }
public class UISprite : MonoBehaviour { public Color color = Color.white; }
public class UIPanel : MonoBehaviour { public float alpha = 1; }

public class UIProgressBar : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float current;
	public float value {
		get { return current; }
		set {
			float v = Math.Clamp(value, 0f, 1f);
			if (v == current) return;
			current = v;
			EventDelegate.Execute(onChange);
		}
	}
}
public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool current = true;
	public bool value {
		get { return current; }
		set { if (value != current) { current = value; EventDelegate.Execute(onChange); } }
	}
	void OnClick () { value = !value; }
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick () { EventDelegate.Execute(onClick); }
}

public class EventDelegate {
	public delegate void Callback();
	Callback callback;
	public static void Set (List<EventDelegate> list, Callback callback) {
		list.Clear();
		list.Add(new EventDelegate { callback = callback });
	}
	public static void Execute (List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

// Plays from 0 to 1 (forward) or back over its duration, one step each frame.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	public float tweenFactor;
	int direction;
	public void Play (bool forward = true) { direction = forward ? 1 : -1; enabled = true; }
	public void PlayForward () { Play(true); }
	public void PlayReverse () { Play(false); }
	protected void Update () {
		if (direction == 0) return;
		tweenFactor = Math.Clamp(tweenFactor + direction * Time.deltaTime / duration, 0f, 1f);
		if (tweenFactor == 0 || tweenFactor == 1) direction = 0;
		Apply(tweenFactor);
	}
	protected abstract void Apply (float factor);
}
public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Apply (float f) { transform.position = Vector3.Lerp(from, to, f); }
}
public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply (float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
public class TweenAlpha : UITweener {
	public float from, to = 1;
	protected override void Apply (float f) { GetComponent<UIPanel>().alpha = from + (to - from) * f; }
}

public static class NGUITools {
	public static GameObject AddChild (GameObject parent, GameObject prefab) {
		GameObject child = (GameObject)UnityEngine.Object.Instantiate(prefab, parent.transform.position, Quaternion.identity);
		child.transform.SetParent(parent.transform);
		return child;
	}
	public static void PlaySound (AudioClip clip) {
		// This stub prints the clip's name and plays nothing, where NGUI plays the clip through an
		// audio source.
		if (clip != null) Console.WriteLine("sound: " + clip.name);
	}
	public static Camera FindCameraForLayer (int layer) {
		return Engine.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && (c.cullingMask >> layer & 1) == 1);
	}
}

// Reads Localization.txt beside the program: lines KEY,English,Turkish under a header naming the languages.
public static class Localization {
	public static string language = "English";
	static string[][] rows;
	public static string Get (string key) {
		// NGUI loads its table from a Localization asset in Resources rather than from a text
		// file; as in NGUI, an unknown key comes back unchanged.
		if (rows == null) rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt")).Select(l => l.Split(',')).ToArray();
		int column = Array.IndexOf(rows[0], language);
		string[] row = rows.FirstOrDefault(r => r[0] == key);
		return row != null && column > 0 && column < row.Length ? row[column] : key;
	}
}

public class HUDText : MonoBehaviour {
	/// <summary>
	/// This stub prints the text instead of spawning a floating label as HUD Text does, and
	/// stayDuration is ignored.
	/// </summary>
	public void Add (object text, Color color, float stayDuration) { Console.WriteLine("floating text: " + text + " " + color); }
}

public class HUDRoot : MonoBehaviour {
	public static GameObject go;
	void Awake () { go = gameObject; }
}
