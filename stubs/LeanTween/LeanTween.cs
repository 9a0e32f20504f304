// Stand-in for LeanTween: the static API the game calls (tween factories, delayedCall,
// sequences, cancel, pause, the easing functions) and the hidden runner that steps every tween
// once a frame from the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens advance once a frame in the runner's Update by Time.deltaTime (scaled: a timeScale of 0
/// freezes them) or by <see cref="dtManual"/> for setUseManualTime tweens. A tween made during a
/// frame's stepping (e.g. in an onComplete) first moves on the next frame.
/// </summary>
public static class LeanTween
{
    /// <summary>Frame step for tweens with setUseManualTime(true); the game writes it every frame.</summary>
    public static float dtManual;

    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static readonly Dictionary<int, LTDescr> active = new Dictionary<int, LTDescr>();
    static int lastId;
    static LeanTweenRunner runner;

    /// <summary>Number of tweens not yet finished or cancelled (sequence steps and delayed calls included).</summary>
    public static int tweensRunning
    {
        get { return active.Count; }
    }

    // ---- factories ----

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.MOVE, gameObject, time) { to = to });
    }

    /// <summary>Tweens position.y.</summary>
    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.MOVE_Y, gameObject, time) { to = new Vector3(to, 0f, 0f) });
    }

    /// <summary>Tweens anchoredPosition.x.</summary>
    public static LTDescr moveX(RectTransform rectTrans, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.CANVAS_MOVE_X, rectTrans, time) { to = new Vector3(to, 0f, 0f) });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.MOVE_LOCAL, gameObject, time) { to = to });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.MOVE_LOCAL_X, gameObject, time) { to = new Vector3(to, 0f, 0f) });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.MOVE_LOCAL_Y, gameObject, time) { to = new Vector3(to, 0f, 0f) });
    }

    /// <summary>Tweens localScale.</summary>
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.SCALE, gameObject, time) { to = to });
    }

    /// <summary>Tweens localScale.</summary>
    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.SCALE, rectTrans, time) { to = to });
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.SCALE_X, gameObject, time) { to = new Vector3(to, 0f, 0f) });
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.SCALE_Y, gameObject, time) { to = new Vector3(to, 0f, 0f) });
    }

    /// <summary>Tweens the world Euler angles, each the short way round.</summary>
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.ROTATE, gameObject, time) { to = to });
    }

    /// <summary>Tweens the world Euler x angle (the short way round), keeping y and z.</summary>
    public static LTDescr rotateX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.ROTATE_X, gameObject, time) { to = new Vector3(to, 0f, 0f) });
    }

    /// <summary>
    /// Turns the object about its own position around the world <paramref name="axis"/> by
    /// <paramref name="add"/> degrees from its orientation when the tween starts; the position is
    /// not touched.
    /// </summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.ROTATE_AROUND, gameObject, time) { axis = axis, to = new Vector3(add, 0f, 0f) });
    }

    /// <summary>Tweens the colour of the UI graphic (Image) on the RectTransform.</summary>
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.CANVAS_COLOR, rectTrans, time) { toColor = to });
    }

    /// <summary>Tweens the renderer colour (SpriteRenderer, else the material); with no renderer only the callbacks see it.</summary>
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.COLOR, gameObject, time) { toColor = to });
    }

    /// <summary>Tweens the alpha of the UI graphic (Image) on the RectTransform.</summary>
    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.CANVAS_ALPHA, rectTrans, time) { to = new Vector3(to, 0f, 0f) });
    }

    /// <summary>Tweens sizeDelta.</summary>
    public static LTDescr size(RectTransform rectTrans, Vector2 to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.CANVAS_SIZEDELTA, rectTrans, time) { to = to });
    }

    /// <summary>A float from <paramref name="from"/> to <paramref name="to"/>, seen through setOnUpdate; belongs to no object.</summary>
    public static LTDescr value(float from, float to, float time)
    {
        return Add(new LTDescr(NextId(), TweenAction.VALUE3, (GameObject)null, time) { from = new Vector3(from, 0f, 0f), to = new Vector3(to, 0f, 0f) });
    }

    /// <summary>A colour handed to <paramref name="callOnUpdate"/> each frame; dropped when the object is destroyed.</summary>
    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        var tween = new LTDescr(NextId(), TweenAction.CALLBACK_COLOR, gameObject, time) { fromColor = from, toColor = to };
        tween.setOnUpdateColor(callOnUpdate);
        return Add(tween);
    }

    /// <summary>Calls <paramref name="callback"/> after <paramref name="delayTime"/> seconds; belongs to no object, so it fires whatever is destroyed meanwhile.</summary>
    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return delayedCall(null, delayTime, callback);
    }

    /// <summary>A delayed call bound to <paramref name="gameObject"/>: cancel(gameObject) drops it.</summary>
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        var tween = new LTDescr(NextId(), TweenAction.CALLBACK, gameObject, delayTime);
        tween.setOnComplete(callback);
        return Add(tween);
    }

    public static LTSeq sequence(bool initSequence = true)
    {
        return new LTSeq(NextId());
    }

    // ---- control ----

    /// <summary>Stops every tween of the object without completion callbacks.</summary>
    public static void cancel(GameObject gameObject)
    {
        if (ReferenceEquals(gameObject, null))
        {
            return;
        }
        foreach (var tween in tweens)
        {
            if (!tween.removed && ReferenceEquals(tween.target, gameObject))
            {
                Remove(tween);
            }
        }
    }

    /// <summary>
    /// Stops the tween (or every pending step of the sequence) with this id, without completion
    /// callbacks. An id that is finished or unknown does nothing.
    /// </summary>
    public static void cancel(int id)
    {
        LTDescr tween;
        if (active.TryGetValue(id, out tween))
        {
            Remove(tween);
            return;
        }
        foreach (var t in tweens)
        {
            if (!t.removed && t.seq != null && t.seq.id == id)
            {
                Remove(t);
            }
        }
    }

    /// <summary>True while the tween (or a step of the sequence) with this id is still running.</summary>
    public static bool isTweening(int id)
    {
        if (active.ContainsKey(id))
        {
            return true;
        }
        foreach (var t in tweens)
        {
            if (!t.removed && t.seq != null && t.seq.id == id)
            {
                return true;
            }
        }
        return false;
    }

    public static void cancelAll()
    {
        foreach (var tween in tweens)
        {
            tween.removed = true;
        }
        tweens.Clear();
        active.Clear();
    }

    public static void pauseAll()
    {
        foreach (var tween in tweens)
        {
            tween.pause();
        }
    }

    public static void resumeAll()
    {
        foreach (var tween in tweens)
        {
            tween.resume();
        }
    }

    // ---- easing (Penner's equations; start, end, value 0..1) ----

    /// <summary>Straight interpolation, value clamped to 0..1.</summary>
    public static float linear(float start, float end, float val)
    {
        return Mathf.Lerp(start, end, val);
    }

    public static float easeInQuad(float start, float end, float val)
    {
        end -= start;
        return end * val * val + start;
    }

    public static float easeOutQuad(float start, float end, float val)
    {
        end -= start;
        return -end * val * (val - 2f) + start;
    }

    public static float easeInOutQuad(float start, float end, float val)
    {
        val /= 0.5f;
        end -= start;
        if (val < 1f)
        {
            return end * 0.5f * val * val + start;
        }
        val--;
        return -end * 0.5f * (val * (val - 2f) - 1f) + start;
    }

    public static float easeInCubic(float start, float end, float val)
    {
        end -= start;
        return end * val * val * val + start;
    }

    public static float easeOutCubic(float start, float end, float val)
    {
        val--;
        end -= start;
        return end * (val * val * val + 1f) + start;
    }

    public static float easeInOutCubic(float start, float end, float val)
    {
        val /= 0.5f;
        end -= start;
        if (val < 1f)
        {
            return end * 0.5f * val * val * val + start;
        }
        val -= 2f;
        return end * 0.5f * (val * val * val + 2f) + start;
    }

    /// <summary>Pulls back first by an amount scaled by <paramref name="overshoot"/>, then goes to end.</summary>
    public static float easeInBack(float start, float end, float val, float overshoot = 1f)
    {
        end -= start;
        float s = 1.70158f * overshoot;
        return end * val * val * ((s + 1f) * val - s) + start;
    }

    /// <summary>Eased progress 0..1 of a tween at ratio 0..1.</summary>
    internal static float Ease(LeanTweenType type, float ratio)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return easeInQuad(0f, 1f, ratio);
            case LeanTweenType.easeOutQuad: return easeOutQuad(0f, 1f, ratio);
            case LeanTweenType.easeInOutQuad: return easeInOutQuad(0f, 1f, ratio);
            case LeanTweenType.easeInCubic: return easeInCubic(0f, 1f, ratio);
            case LeanTweenType.easeOutCubic: return easeOutCubic(0f, 1f, ratio);
            case LeanTweenType.easeInOutCubic: return easeInOutCubic(0f, 1f, ratio);
            case LeanTweenType.easeInQuart: return ratio * ratio * ratio * ratio;
            case LeanTweenType.easeShake:
                // Two decaying swings towards and away from the end value; 0 at both ends.
                if (ratio <= 0f || ratio >= 1f)
                {
                    return 0f;
                }
                return Mathf.Sin(ratio * Mathf.PI * 4f) * (1f - ratio);
            default: return ratio;
        }
    }

    // ---- registry and runner ----

    static int NextId()
    {
        return ++lastId;
    }

    static LTDescr Add(LTDescr tween)
    {
        EnsureRunner();
        tweens.Add(tween);
        active[tween.id] = tween;
        return tween;
    }

    /// <summary>Takes the tween out of the running set (no callbacks).</summary>
    internal static void Remove(LTDescr tween)
    {
        tween.removed = true;
        active.Remove(tween.id);
    }

    /// <summary>
    /// Makes sure the hidden runner object exists. When the old one was destroyed (the engine was
    /// reset), its tweens went with it.
    /// </summary>
    static void EnsureRunner()
    {
        if (runner != null)
        {
            return;
        }
        if (!ReferenceEquals(runner, null))
        {
            Forget();
        }
        var go = new GameObject("LeanTween");
        go.hideFlags = HideFlags.HideAndDontSave;
        UnityEngine.Object.DontDestroyOnLoad(go);
        runner = go.AddComponent<LeanTweenRunner>();
    }

    static void Forget()
    {
        foreach (var tween in tweens)
        {
            tween.removed = true;
        }
        tweens.Clear();
        active.Clear();
        runner = null;
    }

    internal static void RunnerDestroyed(LeanTweenRunner destroyed)
    {
        if (ReferenceEquals(runner, destroyed))
        {
            Forget();
        }
    }

    /// <summary>One frame: steps the tweens that existed when the frame's stepping began.</summary>
    internal static void Tick()
    {
        float dt = Time.deltaTime;
        var snapshot = tweens.ToArray();
        foreach (var tween in snapshot)
        {
            if (tween.removed)
            {
                continue;
            }
            try
            {
                tween.Step(tween.useManualTime ? dtManual : dt);
            }
            catch (Exception e)
            {
                // A tween that throws is dropped so that it does not throw again every frame.
                Remove(tween);
                Debug.LogException(e);
            }
        }
        tweens.RemoveAll(t => t.removed);
    }
}

/// <summary>The hidden DontDestroyOnLoad component whose Update steps LeanTween.</summary>
internal class LeanTweenRunner : MonoBehaviour
{
    void Update()
    {
        LeanTween.Tick();
    }

    void OnDestroy()
    {
        LeanTween.RunnerDestroyed(this);
    }
}
