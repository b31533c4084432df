/*
 * Stand-in for NGUI 3.0: a small working replacement with only the members the game calls.
 * Widgets keep their values; nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha = 1;
	/// <summary>
	/// Does nothing in this stub; NGUI's MakePixelPerfect adjusts the widget so it lines up with
	/// whole screen pixels.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
	public static UISlider current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float sliderValue = 1;

	/// <summary>Setting a new value runs onChange with current set to this slider.</summary>
	public float value
	{
		get { return sliderValue; }
		set
		{
			// Any float is stored as given; NGUI clamps a slider's value to 0..1 before comparing
			// it with the old one.
			if (sliderValue == value) return;
			sliderValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public Transform cachedTransform { get { return transform; } }
}

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(1, 0, 0);
	public Vector3 currentMomentum;
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

/// <summary>Springs its object's local position to a target.</summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength) { return Begin<SpringPosition>(go, pos, strength); }

	protected static T Begin<T>(GameObject go, Vector3 pos, float strength) where T : SpringPosition, new()
	{
		T sp = go.GetComponent<T>() ?? go.AddComponent<T>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		transform.localPosition = Vector3.Distance(before, target) < 0.01f ? target : Vector3.Lerp(before, target, strength * Time.deltaTime);
		Moved(transform.localPosition - before);
		if (transform.localPosition.Equals(target)) enabled = false;
	}

	protected virtual void Moved(Vector3 delta) { }
}

/// <summary>Springs a draggable panel, shifting its clip range the other way so the view stays put.</summary>
public class SpringPanel : SpringPosition
{
	public static new SpringPanel Begin(GameObject go, Vector3 pos, float strength) { return Begin<SpringPanel>(go, pos, strength); }

	protected override void Moved(Vector3 delta)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipRange = new Vector4(panel.clipRange.x - delta.x, panel.clipRange.y - delta.y, panel.clipRange.z, panel.clipRange.w);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float duration = 1;
	float elapsed;

	/// <summary>Restarts the tween from its beginning.</summary>
	public void Play(bool forward)
	{
		// The forward flag is ignored and the tween always restarts from zero; NGUI's Play
		// continues from the current factor and runs backwards when forward is false.
		elapsed = 0;
		enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed / duration;
		if (style == Style.Once && t >= 1) enabled = false;
		Sample(style == Style.Once ? Mathf.Clamp01(t) : style == Style.Loop ? t % 1 : 1 - Math.Abs(1 - t % 2));
	}

	protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale ts = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		ts.from = go.transform.localScale;
		ts.to = scale;
		ts.duration = duration;
		ts.Play(true);
		return ts;
	}

	protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play(bool forward)
	{
		foreach (UITweener tw in tweenTarget.GetComponentsInChildren<UITweener>()) tw.Play(forward);
	}
}

[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
			.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public static class NGUITools
{
	/// <summary>The last clip played, for the host to read.</summary>
	public static AudioClip lastSound;

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<T>() != null) return t.GetComponent<T>();
		return null;
	}

	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
	/// <summary>
	/// Nothing is played and null is returned; NGUI plays the clip through an AudioSource it keeps
	/// and returns that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip) { lastSound = clip; return null; }
}
