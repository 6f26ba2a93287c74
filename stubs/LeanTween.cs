// Stand-in for the LeanTween plug-in: the overloads the game calls, tweening real values each
// frame (scaled time unless setUseEstimatedTime) and running setOnComplete at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
	easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo,
	easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack,
	easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

public class LTDescr
{
	internal GameObject target;
	internal float time, delay, passed;
	internal bool started, useEstimatedTime, pingPong, forward = true;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action<float> apply;
	internal Action begin;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
	public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { return setUseEstimatedTime(useUnScaledTime); }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }

	/// <summary>Advances the tween; true when it has finished.</summary>
	internal bool Advance(float scaled, float unscaled)
	{
		float dt = useEstimatedTime ? unscaled : scaled;
		if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
		if (!started) { started = true; begin(); }
		passed += dt;
		float t = time <= 0 ? 1 : Mathf.Clamp01(passed / time);
		apply(Ease(forward ? t : 1 - t));
		if (t < 1) return false;
		if (!pingPong) return true;
		forward = !forward;
		passed = 0;
		return false;
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: return 1 - Mathf.Pow(1 - t, 3);
			case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case LeanTweenType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
			case LeanTweenType.easeInExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
			case LeanTweenType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case LeanTweenType.easeInOutExpo:
				if (t <= 0 || t >= 1) return t;
				return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
			case LeanTweenType.easeOutBounce: return Bounce(t);
			case LeanTweenType.easeInBounce: return 1 - Bounce(1 - t);
			case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
			case LeanTweenType.easeOutBack: return 1 + 2.70158f * Mathf.Pow(t - 1, 3) + 1.70158f * Mathf.Pow(t - 1, 2);
			case LeanTweenType.easeInBack: return 2.70158f * t * t * t - 1.70158f * t * t;
			case LeanTweenType.easeSpring:
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
			// Ease types not listed above fall back to linear here, unlike the LeanTween plug-in,
			// which gives each its own curve. These include the quart, quint, circ and elastic
			// families, easeInOutCubic, easeInOutBack, punch and easeShake.
			default: return t;
		}
	}

	static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float time, Action begin, Action<float> apply)
	{
		var d = new LTDescr { target = target, time = time, begin = begin, apply = apply };
		tweens.Add(d);
		return d;
	}

	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	static LTDescr Vector(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
	{
		var from = Vector3.zero;
		return Add(go, time, () => from = get(), t => set(Lerp(from, to, t)));
	}

	static LTDescr Axis(GameObject go, float time, Func<float> get, Action<float> set, float to)
	{
		float from = 0;
		return Add(go, time, () => from = get(), t => set(Lerp(from, to, t)));
	}

	static LTDescr Angle(GameObject go, float time, Func<float> get, Action<float> set, float to)
	{
		float from = 0, target = to;
		return Add(go, time, () =>
		{
			from = get();
			target = to;
			while (target - from > 180) target -= 360;
			while (from - target > 180) target += 360;
		}, t => set(Lerp(from, target, t)));
	}

	public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
	{
		return Vector(rectTrans.gameObject, time, () => rectTrans.anchoredPosition3D, v => rectTrans.anchoredPosition3D = v, to);
	}
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Vector(gameObject, time, () => t.position, v => t.position = v, to);
	}
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Vector(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
	}
	public static LTDescr moveX(RectTransform rectTrans, float to, float time)
	{
		return Axis(rectTrans.gameObject, time, () => rectTrans.anchoredPosition3D.x, x => { var p = rectTrans.anchoredPosition3D; p.x = x; rectTrans.anchoredPosition3D = p; }, to);
	}
	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Axis(gameObject, time, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, to);
	}
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Axis(gameObject, time, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, to);
	}
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Vector(gameObject, time, () => t.localScale, v => t.localScale = v, to);
	}
	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return scale(rectTrans.gameObject, to, time); }
	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Axis(gameObject, time, () => t.localScale.x, x => { var s = t.localScale; s.x = x; t.localScale = s; }, to);
	}
	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Axis(gameObject, time, () => t.localScale.y, y => { var s = t.localScale; s.y = y; t.localScale = s; }, to);
	}
	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Angle(gameObject, time, () => t.localEulerAngles.z, z => { var e = t.localEulerAngles; e.z = z; t.localEulerAngles = e; }, to);
	}
	public static LTDescr rotateY(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Angle(gameObject, time, () => t.localEulerAngles.y, y => { var e = t.localEulerAngles; e.y = y; t.localEulerAngles = e; }, to);
	}
	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Vector(gameObject, time, () => t.localEulerAngles, v => t.localEulerAngles = v, to);
	}

	/// <summary>Tints the images of the rect and of its children.</summary>
	public static LTDescr color(RectTransform rectTrans, Color to, float time)
	{
		return Tint(rectTrans.gameObject, time, rectTrans.gameObject.GetComponentsInChildren<Graphic>(true).Where(g => !(g is Text)).ToList(), to);
	}

	public static LTDescr textColor(RectTransform rectTransform, Color to, float time)
	{
		return Tint(rectTransform.gameObject, time, rectTransform.gameObject.GetComponentsInChildren<Text>(true).Cast<Graphic>().ToList(), to);
	}

	static LTDescr Tint(GameObject go, float time, List<Graphic> graphics, Color to)
	{
		var from = new Color[graphics.Count];
		return Add(go, time, () => { for (int i = 0; i < graphics.Count; i++) from[i] = graphics[i].color; },
			t => { for (int i = 0; i < graphics.Count; i++) graphics[i].color = Color.Lerp(from[i], to, t); });
	}

	public static void cancel(GameObject gameObject) { tweens.RemoveAll(d => d.target == gameObject); }
	public static void cancelAll() { tweens.Clear(); }
	public static bool isTweening(GameObject gameObject = null) { return tweens.Any(d => gameObject == null || d.target == gameObject); }

	internal static void Update(float scaled, float unscaled)
	{
		foreach (var d in tweens.ToList())
		{
			if (!tweens.Contains(d)) continue;
			if (d.target == null) { tweens.Remove(d); continue; }
			if (!d.Advance(scaled, unscaled)) continue;
			tweens.Remove(d);
			if (d.onComplete != null) d.onComplete();
		}
	}
}
