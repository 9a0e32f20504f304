// Stand-in for LeanTween: LTDescr, one running tween and its setters, stepped by LeanTween's
// engine-loop runner.
using System;
using UnityEngine;

/// <summary>
/// One tween: after <see cref="delay"/> it takes its start value from the target, then moves to
/// the end value over <see cref="time"/> seconds of scaled game time (or LeanTween.dtManual with
/// setUseManualTime), eased by its LeanTweenType. The end value is applied exactly before
/// onComplete runs. A tween whose target object is destroyed is dropped without callbacks.
/// </summary>
public class LTDescr
{
    /// <summary>Unique for the whole run; a finished or cancelled tween's id matches nothing.</summary>
    public int id { get; private set; }

    public float time;
    public float delay;
    /// <summary>Seconds run in the current lap (0..time); writable, see updateNow.</summary>
    public float passed;
    public bool usesNormalDt = true;
    public bool useEstimatedTime;
    public bool useFrames;
    public bool useManualTime;

    public float ratioPassed
    {
        get { return time > 0f ? Mathf.Clamp01(passed / time) : 1f; }
    }

    internal readonly TweenAction type;
    internal readonly GameObject target;
    readonly bool hasTarget;
    internal LTSeq seq;
    internal bool removed;

    // Values: single-axis and float tweens use x.
    internal Vector3 from, to, axis;
    internal Color fromColor, toColor;
    Quaternion startRotation;
    Vector3 startEuler;
    Transform trans;
    RectTransform rect;
    UnityEngine.UI.Graphic graphic;

    LeanTweenType ease = LeanTweenType.linear;
    LeanTweenType loopType = LeanTweenType.once;
    // Laps (clamp) or legs (ping-pong) left; negative = forever.
    int loopCount;
    bool onCompleteOnRepeat;
    int direction = 1;
    float delayPassed;
    bool started;
    bool paused;

    Action onComplete;
    Action<object> onCompleteObject;
    Action<float> onUpdateFloat;
    Action<Vector2> onUpdateVector2;
    Action<Color> onUpdateColor;

    internal LTDescr(int id, TweenAction type, GameObject target, float time)
    {
        this.id = id;
        this.type = type;
        this.target = target;
        this.time = time;
        hasTarget = type != TweenAction.CALLBACK && type != TweenAction.VALUE3;
    }

    internal LTDescr(int id, TweenAction type, RectTransform rect, float time)
        : this(id, type, rect != null ? rect.gameObject : null, time)
    {
        this.rect = rect;
    }

    // ---- setters ----

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>The callback receives null (no parameter is ever set).</summary>
    public LTDescr setOnComplete(Action<object> onComplete)
    {
        onCompleteObject = onComplete;
        return this;
    }

    /// <summary>Each frame: the tweened float (value and single-axis tweens), else the eased ratio.</summary>
    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdateFloat = onUpdate;
        return this;
    }

    /// <summary>Each frame: the tweened vector (the whole property for single-axis tweens).</summary>
    public LTDescr setOnUpdate(Action<Vector2> onUpdate)
    {
        onUpdateVector2 = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateVector2(Action<Vector2> onUpdate)
    {
        onUpdateVector2 = onUpdate;
        return this;
    }

    /// <summary>Each frame: the tweened colour.</summary>
    public LTDescr setOnUpdateColor(Action<Color> onUpdate)
    {
        onUpdateColor = onUpdate;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEaseInQuad() { ease = LeanTweenType.easeInQuad; return this; }
    public LTDescr setEaseOutQuad() { ease = LeanTweenType.easeOutQuad; return this; }
    public LTDescr setEaseInOutQuad() { ease = LeanTweenType.easeInOutQuad; return this; }
    public LTDescr setEaseInCubic() { ease = LeanTweenType.easeInCubic; return this; }
    public LTDescr setEaseOutCubic() { ease = LeanTweenType.easeOutCubic; return this; }
    public LTDescr setEaseInQuart() { ease = LeanTweenType.easeInQuart; return this; }
    /// <summary>Swings about the start towards the end value and settles back on the start.</summary>
    public LTDescr setEaseShake() { ease = LeanTweenType.easeShake; return this; }

    public LTDescr setLoopOnce()
    {
        loopType = LeanTweenType.once;
        loopCount = 0;
        return this;
    }

    /// <summary>Restarts from the start value after each lap; forever unless setRepeat/setLoopCount says otherwise.</summary>
    public LTDescr setLoopClamp()
    {
        loopType = LeanTweenType.clamp;
        if (loopCount == 0)
        {
            loopCount = -1;
        }
        return this;
    }

    /// <summary>There and back forever.</summary>
    public LTDescr setLoopPingPong()
    {
        return setLoopPingPong(-1);
    }

    /// <summary>There and back <paramref name="loops"/> times (ending on the start value); 0 or less = forever.</summary>
    public LTDescr setLoopPingPong(int loops)
    {
        loopType = LeanTweenType.pingPong;
        loopCount = loops > 0 ? loops * 2 : -1;
        return this;
    }

    /// <summary>Number of laps (ping-pong: round trips); negative = forever.</summary>
    public LTDescr setRepeat(int repeat)
    {
        return setLoopCount(repeat);
    }

    /// <summary>Number of laps (ping-pong: round trips); negative = forever. A one-shot tween becomes a restarting loop.</summary>
    public LTDescr setLoopCount(int loopCount)
    {
        if (loopType == LeanTweenType.once)
        {
            loopType = LeanTweenType.clamp;
        }
        if (loopCount < 0)
        {
            this.loopCount = -1;
        }
        else
        {
            this.loopCount = loopType == LeanTweenType.pingPong ? loopCount * 2 : loopCount;
        }
        return this;
    }

    /// <summary>Calls onComplete at the end of every lap, not only the last.</summary>
    public LTDescr setOnCompleteOnRepeat(bool isOn)
    {
        onCompleteOnRepeat = isOn;
        return this;
    }

    /// <summary>Steps by LeanTween.dtManual instead of scaled frame time.</summary>
    public LTDescr setUseManualTime(bool useManualTime)
    {
        this.useManualTime = useManualTime;
        usesNormalDt = !useManualTime;
        return this;
    }

    public LTDescr pause()
    {
        paused = true;
        return this;
    }

    public LTDescr resume()
    {
        paused = false;
        return this;
    }

    /// <summary>Applies the value at the current <see cref="passed"/> at once.</summary>
    public LTDescr updateNow()
    {
        if (removed || (hasTarget && target == null))
        {
            return this;
        }
        if (!started)
        {
            Begin();
        }
        Apply();
        return this;
    }

    public override string ToString()
    {
        return "LTDescr id:" + id + " type:" + type + " target:" + (target != null ? target.name : "none") +
            " time:" + time + " passed:" + passed + " delay:" + delay + " ease:" + ease + " loop:" + loopType +
            (paused ? " paused" : "");
    }

    // ---- stepping ----

    internal bool isPaused
    {
        get { return paused || (seq != null && seq.tween.paused); }
    }

    internal bool targetGone
    {
        get { return hasTarget && target == null; }
    }

    /// <summary>One frame of dt seconds: waits out the delay, then moves, then ends the lap or the tween.</summary>
    internal void Step(float dt)
    {
        if (removed || isPaused)
        {
            return;
        }
        if (targetGone)
        {
            LeanTween.Remove(this);
            return;
        }
        if (!started)
        {
            delayPassed += dt;
            if (delayPassed < delay)
            {
                return;
            }
            dt = delayPassed - delay;
            Begin();
        }

        passed += dt * direction;
        bool lapDone = direction > 0 ? passed >= time : passed <= 0f;
        if (passed > time)
        {
            passed = time;
        }
        if (passed < 0f)
        {
            passed = 0f;
        }
        Apply();
        if (lapDone && !removed)
        {
            EndLap();
        }
    }

    void EndLap()
    {
        if (loopType == LeanTweenType.once || loopCount == 0)
        {
            Finish();
            return;
        }
        if (loopCount > 0)
        {
            loopCount--;
            if (loopCount == 0)
            {
                Finish();
                return;
            }
        }
        if (loopType == LeanTweenType.pingPong)
        {
            direction = -direction;
        }
        else
        {
            passed = 0f;
        }
        if (onCompleteOnRepeat)
        {
            CallComplete();
        }
    }

    void Finish()
    {
        LeanTween.Remove(this);
        CallComplete();
    }

    void CallComplete()
    {
        if (onComplete != null)
        {
            onComplete();
        }
        if (onCompleteObject != null)
        {
            onCompleteObject(null);
        }
    }

    /// <summary>Takes the start value from the target (when the delay is over).</summary>
    void Begin()
    {
        started = true;
        if (target != null)
        {
            trans = target.transform;
        }
        switch (type)
        {
            case TweenAction.MOVE:
                from = trans.position;
                break;
            case TweenAction.MOVE_Y:
                from.x = trans.position.y;
                break;
            case TweenAction.MOVE_LOCAL:
                from = trans.localPosition;
                break;
            case TweenAction.MOVE_LOCAL_X:
                from.x = trans.localPosition.x;
                break;
            case TweenAction.MOVE_LOCAL_Y:
                from.x = trans.localPosition.y;
                break;
            case TweenAction.CANVAS_MOVE_X:
                from.x = rect.anchoredPosition.x;
                break;
            case TweenAction.SCALE:
                from = trans.localScale;
                break;
            case TweenAction.SCALE_X:
                from.x = trans.localScale.x;
                break;
            case TweenAction.SCALE_Y:
                from.x = trans.localScale.y;
                break;
            case TweenAction.ROTATE:
                from = trans.eulerAngles;
                // Each angle turns the short way round to its target.
                to = new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
                break;
            case TweenAction.ROTATE_X:
                startEuler = trans.eulerAngles;
                from.x = startEuler.x;
                to.x = from.x + DeltaAngle(from.x, to.x);
                break;
            case TweenAction.ROTATE_AROUND:
                startRotation = trans.rotation;
                from.x = 0f;
                break;
            case TweenAction.CANVAS_SIZEDELTA:
                from = rect.sizeDelta;
                break;
            case TweenAction.CANVAS_COLOR:
                graphic = rect.GetComponent<UnityEngine.UI.Graphic>();
                fromColor = graphic != null ? graphic.color : Color.white;
                break;
            case TweenAction.CANVAS_ALPHA:
                graphic = rect.GetComponent<UnityEngine.UI.Graphic>();
                from.x = graphic != null ? graphic.color.a : 1f;
                break;
            case TweenAction.COLOR:
                fromColor = ReadRendererColor();
                break;
        }
    }

    Color ReadRendererColor()
    {
        var sprite = target.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            return sprite.color;
        }
        var renderer = target.GetComponent<Renderer>();
        if (renderer != null)
        {
            return renderer.material.color;
        }
        return Color.white;
    }

    void WriteRendererColor(Color color)
    {
        var sprite = target.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.color = color;
            return;
        }
        var renderer = target.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.material.color = color;
        }
    }

    /// <summary>Sets the target to the value at <see cref="passed"/> and calls the update callbacks.</summary>
    void Apply()
    {
        float ratio = ratioPassed;
        float eased = LeanTween.Ease(ease, ratio);
        // The ends are applied exactly, so a finished move lands on its target to the bit.
        Vector3 value = eased == 1f ? to : eased == 0f ? from : from + (to - from) * eased;
        Color color = eased == 1f ? toColor : eased == 0f ? fromColor : LerpColor(fromColor, toColor, eased);
        Vector3 current = value;
        Vector3 p;

        switch (type)
        {
            case TweenAction.MOVE:
                trans.position = value;
                break;
            case TweenAction.MOVE_Y:
                p = trans.position;
                p.y = value.x;
                trans.position = p;
                current = p;
                break;
            case TweenAction.MOVE_LOCAL:
                trans.localPosition = value;
                break;
            case TweenAction.MOVE_LOCAL_X:
                p = trans.localPosition;
                p.x = value.x;
                trans.localPosition = p;
                current = p;
                break;
            case TweenAction.MOVE_LOCAL_Y:
                p = trans.localPosition;
                p.y = value.x;
                trans.localPosition = p;
                current = p;
                break;
            case TweenAction.CANVAS_MOVE_X:
                var anchored = rect.anchoredPosition;
                anchored.x = value.x;
                rect.anchoredPosition = anchored;
                current = anchored;
                break;
            case TweenAction.SCALE:
                trans.localScale = value;
                break;
            case TweenAction.SCALE_X:
                p = trans.localScale;
                p.x = value.x;
                trans.localScale = p;
                current = p;
                break;
            case TweenAction.SCALE_Y:
                p = trans.localScale;
                p.y = value.x;
                trans.localScale = p;
                current = p;
                break;
            case TweenAction.ROTATE:
                trans.eulerAngles = value;
                break;
            case TweenAction.ROTATE_X:
                trans.eulerAngles = new Vector3(value.x, startEuler.y, startEuler.z);
                break;
            case TweenAction.ROTATE_AROUND:
                // Turned about its own position (the position is left alone) from the start
                // orientation, so the last frame lands exactly on angle.
                trans.rotation = Quaternion.AngleAxis(value.x, axis) * startRotation;
                break;
            case TweenAction.CANVAS_SIZEDELTA:
                rect.sizeDelta = value;
                break;
            case TweenAction.CANVAS_COLOR:
                if (graphic != null)
                {
                    graphic.color = color;
                }
                break;
            case TweenAction.CANVAS_ALPHA:
                if (graphic != null)
                {
                    var c = graphic.color;
                    c.a = value.x;
                    graphic.color = c;
                    color = c;
                }
                break;
            case TweenAction.COLOR:
                WriteRendererColor(color);
                break;
        }

        if (onUpdateFloat != null)
        {
            onUpdateFloat(IsFloatValued() ? value.x : eased);
        }
        if (onUpdateVector2 != null)
        {
            onUpdateVector2(current);
        }
        if (onUpdateColor != null)
        {
            onUpdateColor(color);
        }
    }

    bool IsFloatValued()
    {
        switch (type)
        {
            case TweenAction.VALUE3:
            case TweenAction.MOVE_Y:
            case TweenAction.MOVE_LOCAL_X:
            case TweenAction.MOVE_LOCAL_Y:
            case TweenAction.CANVAS_MOVE_X:
            case TweenAction.SCALE_X:
            case TweenAction.SCALE_Y:
            case TweenAction.ROTATE_X:
            case TweenAction.ROTATE_AROUND:
            case TweenAction.CANVAS_ALPHA:
                return true;
        }
        return false;
    }

    static Color LerpColor(Color a, Color b, float t)
    {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    static float DeltaAngle(float current, float target)
    {
        float d = (target - current) % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        else if (d <= -180f)
        {
            d += 360f;
        }
        return d;
    }
}
