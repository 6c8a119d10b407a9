// Stand-in for LeanTween 2.x: the static LeanTween API, the fluent LTDescr and LeanTweenType, as far as the game uses them.
// Tweens advance by Time.deltaTime once a frame in UnityEngine.Engine.AfterUpdate; Engine.OnReset drops them all.
// A tween starts (takes its "from" value) once its delay has passed; a tween whose object was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear, easeOutQuad, easeInQuad, easeInOutQuad, easeOutCubic,
	easeOutQuart, easeInOutQuart, easeOutQuint, easeInOutQuint, easeInOutSine,
	once, clamp, pingPong
}

public class LTDescr
{
	internal enum TweenAction { Value, MoveLocal, MovePath, MoveLocalX, MoveLocalY, RotateLocal, Scale, ScaleY }

	internal GameObject gameObject;
	internal TweenAction type;
	internal Vector3 from;
	internal Vector3 to;
	internal Vector3[] path;
	internal float[] pathLengths;
	internal Action<float> onUpdateFloat;
	internal float time;
	internal float passed;
	internal float delay;
	internal float direction = 1;
	internal bool started;
	internal bool removed;
	internal LeanTweenType tweenType = LeanTweenType.linear;
	internal LeanTweenType loopType = LeanTweenType.once;
	internal int loopCount;
	internal Action onComplete;
	internal Action<object> onCompleteObject;
	internal object onCompleteParam;

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		tweenType = easeType;
		return this;
	}

	public LTDescr setLoopCount(int loopCount)
	{
		this.loopCount = loopCount;
		return this;
	}

	public LTDescr setLoopOnce()
	{
		loopType = LeanTweenType.once;
		return this;
	}

	// ping-pong; with no count set it never ends
	public LTDescr setLoopPingPong()
	{
		loopType = LeanTweenType.pingPong;
		loopCount = loopCount == 0 ? -1 : loopCount;
		return this;
	}

	public LTDescr setLoopType(LeanTweenType loopType)
	{
		this.loopType = loopType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
	{
		onCompleteObject = onComplete;
		this.onCompleteParam = onCompleteParam;
		return this;
	}

	// takes the start value from the object when the tween starts
	internal void init()
	{
		Transform t = gameObject.transform;
		switch (type) {
		case TweenAction.MoveLocal: from = t.localPosition; break;
		case TweenAction.MoveLocalX: from = new Vector3(t.localPosition.x, 0, 0); break;
		case TweenAction.MoveLocalY: from = new Vector3(t.localPosition.y, 0, 0); break;
		case TweenAction.Scale: from = t.localScale; break;
		case TweenAction.ScaleY: from = new Vector3(t.localScale.y, 0, 0); break;
		case TweenAction.RotateLocal:
			from = t.localEulerAngles;
			to = new Vector3(closestRot(from.x, to.x), closestRot(from.y, to.y), closestRot(from.z, to.z));
			break;
		}
	}

	internal void apply(float e)
	{
		Transform t = gameObject.transform;
		Vector3 v = from + (to - from) * e;
		switch (type) {
		case TweenAction.Value: onUpdateFloat(v.x); break;
		case TweenAction.MoveLocal: t.localPosition = v; break;
		case TweenAction.MovePath: t.localPosition = pathPoint(e); break;
		case TweenAction.MoveLocalX: t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z); break;
		case TweenAction.MoveLocalY: t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z); break;
		case TweenAction.RotateLocal: t.localEulerAngles = v; break;
		case TweenAction.Scale: t.localScale = v; break;
		case TweenAction.ScaleY: t.localScale = new Vector3(t.localScale.x, v.x, t.localScale.z); break;
		}
	}

	// the shortest way round from one angle to another, as LeanTween.closestRot
	private static float closestRot(float from, float to)
	{
		float minusWhole = 0 - (360 - to);
		float plusWhole = 360 + to;
		float toDiffAbs = Mathf.Abs(to - from);
		float minusDiff = Mathf.Abs(minusWhole - from);
		float plusDiff = Mathf.Abs(plusWhole - from);
		if (toDiffAbs < minusDiff && toDiffAbs < plusDiff) {
			return to;
		}
		return minusDiff < plusDiff ? minusWhole : plusWhole;
	}

	// LeanTween's path order is (start, control near the end, control near the start, end)
	private Vector3 bezier(float t)
	{
		// Only path[0] to path[3] are read, so points after the fourth are ignored here, whereas
		// LeanTween's LTBezierPath takes each further group of four points as another curve along
		// the same path.
		Vector3 p0 = path[0];
		Vector3 p1 = path[2];
		Vector3 p2 = path[1];
		Vector3 p3 = path[3];
		float u = 1 - t;
		return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
	}

	// moves at an even speed along the curve (LTBezier's arc-length map, precision 0.05)
	private Vector3 pathPoint(float ratio)
	{
		const int steps = 20;
		if (pathLengths == null) {
			pathLengths = new float[steps + 1];
			Vector3 last = bezier(0);
			for (int i = 1; i <= steps; ++i) {
				Vector3 p = bezier((float)i / steps);
				pathLengths[i] = pathLengths[i - 1] + (p - last).magnitude;
				last = p;
			}
		}
		float target = Mathf.Clamp01(ratio) * pathLengths[steps];
		int k = 0;
		while (k < steps - 1 && pathLengths[k + 1] < target) {
			++k;
		}
		float segment = pathLengths[k + 1] - pathLengths[k];
		float f = segment > 0 ? (target - pathLengths[k]) / segment : 0;
		return bezier((k + Mathf.Clamp01(f)) / steps);
	}
}

public class LeanTween
{
	// float sums of Time.deltaTime fall short by a hair: a tween of 0.1 s ends after 5 frames of 0.02 s, not 6
	private const float Epsilon = 0.00001f;
	private static List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Engine.OnReset += clear;
		Engine.AfterUpdate += update;
	}

	private static void clear()
	{
		for (int i = 0; i < tweens.Count; ++i) {
			tweens[i].removed = true;
		}
		tweens.Clear();
	}

	private static LTDescr push(GameObject gameObject, LTDescr.TweenAction type, Vector3 to, float time)
	{
		LTDescr tween = new LTDescr();
		tween.gameObject = gameObject;
		tween.type = type;
		tween.to = to;
		tween.time = time;
		tweens.Add(tween);
		return tween;
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		LTDescr tween = push(gameObject, LTDescr.TweenAction.Value, new Vector3(to, 0, 0), time);
		tween.from = new Vector3(from, 0, 0);
		tween.onUpdateFloat = callOnUpdate;
		return tween;
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return push(gameObject, LTDescr.TweenAction.MoveLocal, to, time);
	}

	// one cubic bezier: to = { start, control near the end, control near the start, end }
	public static LTDescr moveLocal(GameObject gameObject, Vector3[] to, float time)
	{
		LTDescr tween = push(gameObject, LTDescr.TweenAction.MovePath, to[to.Length - 1], time);
		tween.path = (Vector3[])to.Clone();
		return tween;
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return push(gameObject, LTDescr.TweenAction.MoveLocalX, new Vector3(to, 0, 0), time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return push(gameObject, LTDescr.TweenAction.MoveLocalY, new Vector3(to, 0, 0), time);
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		return push(gameObject, LTDescr.TweenAction.RotateLocal, to, time);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return push(gameObject, LTDescr.TweenAction.Scale, to, time);
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		return push(gameObject, LTDescr.TweenAction.ScaleY, new Vector3(to, 0, 0), time);
	}

	// stops every tween of that object, without their completion callbacks
	public static void cancel(GameObject gameObject)
	{
		for (int i = tweens.Count - 1; i >= 0; --i) {
			if (tweens[i].gameObject == gameObject) {
				tweens[i].removed = true;
				tweens.RemoveAt(i);
			}
		}
	}

	public static bool isTweening(GameObject gameObject)
	{
		for (int i = 0; i < tweens.Count; ++i) {
			if (tweens[i].gameObject == gameObject) {
				return true;
			}
		}
		return false;
	}

	private static void remove(LTDescr tween)
	{
		tween.removed = true;
		tweens.Remove(tween);
	}

	// one frame: tweens started during it (by callbacks) get their first step next frame
	private static void update()
	{
		float dt = Time.deltaTime;
		LTDescr[] running = tweens.ToArray();
		for (int i = 0; i < running.Length; ++i) {
			LTDescr tween = running[i];
			if (tween.removed) {
				continue;
			}
			if (tween.gameObject == null) {
				remove(tween);
				continue;
			}
			if (tween.delay > 0) {
				tween.delay -= dt;
				if (tween.delay <= Epsilon) {
					tween.delay = 0;
				}
				continue;
			}
			if (!tween.started) {
				tween.started = true;
				tween.init();
			}
			bool finished;
			if (tween.direction > 0) {
				tween.passed += dt;
				finished = tween.passed >= tween.time - Epsilon;
				if (finished) {
					tween.passed = tween.time;
				}
			} else {
				tween.passed -= dt;
				finished = tween.passed <= Epsilon;
				if (finished) {
					tween.passed = 0;
				}
			}
			float ratio = tween.time > 0 ? tween.passed / tween.time : 1;
			tween.apply(ease(tween.tweenType, ratio));
			if (!finished || tween.removed) {
				continue;
			}
			if (tween.loopType == LeanTweenType.once || tween.loopCount == 1) {
				remove(tween);
				if (tween.onComplete != null) {
					tween.onComplete();
				}
				if (tween.onCompleteObject != null) {
					tween.onCompleteObject(tween.onCompleteParam);
				}
			} else {
				if (tween.loopCount >= 1) {
					tween.loopCount--;
				}
				if (tween.loopType == LeanTweenType.pingPong) {
					tween.direction = -tween.direction;
				} else {
					tween.passed = 0;
				}
			}
		}
	}

	// Robert Penner's easing equations on a 0..1 ratio, as LeanTween uses them
	private static float ease(LeanTweenType type, float t)
	{
		switch (type) {
		case LeanTweenType.easeInQuad:
			return t * t;
		case LeanTweenType.easeOutQuad:
			return -t * (t - 2);
		case LeanTweenType.easeInOutQuad:
			t *= 2;
			if (t < 1) {
				return 0.5f * t * t;
			}
			t -= 1;
			return -0.5f * (t * (t - 2) - 1);
		case LeanTweenType.easeOutCubic:
			t -= 1;
			return t * t * t + 1;
		case LeanTweenType.easeOutQuart:
			t -= 1;
			return -(t * t * t * t - 1);
		case LeanTweenType.easeInOutQuart:
			t *= 2;
			if (t < 1) {
				return 0.5f * t * t * t * t;
			}
			t -= 2;
			return -0.5f * (t * t * t * t - 2);
		case LeanTweenType.easeOutQuint:
			t -= 1;
			return t * t * t * t * t + 1;
		case LeanTweenType.easeInOutQuint:
			t *= 2;
			if (t < 1) {
				return 0.5f * t * t * t * t * t;
			}
			t -= 2;
			return 0.5f * (t * t * t * t * t + 2);
		case LeanTweenType.easeInOutSine:
			return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
		default:
			return t;
		}
	}
}
