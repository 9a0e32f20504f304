// Stand-in for LeanTween: LTSeq, a sequence of tweens, pauses and calls laid one after another.
using System;

/// <summary>
/// Each appended step starts when the steps before it have run: append(LTDescr) delays the tween
/// by the running total and adds its time, append(float) adds a pause, append(Action) calls back
/// at the running total. Totals count from the moment of each append (the game appends
/// everything right after creating the sequence). LeanTween.cancel(id) stops every step still
/// pending, calls included.
/// </summary>
public class LTSeq
{
    /// <summary>The sequence's id for LeanTween.cancel and LeanTween.isTweening.</summary>
    public int id;

    /// <summary>The sequence's own handle: pause() and resume() on it hold and release every step.</summary>
    public LTDescr tween;

    float total;

    internal LTSeq(int id)
    {
        this.id = id;
        tween = new LTDescr(id, TweenAction.CALLBACK, (UnityEngine.GameObject)null, 0f);
    }

    public LTSeq append(float delay)
    {
        total += delay;
        return this;
    }

    public LTSeq append(LTDescr tween)
    {
        tween.delay += total;
        tween.seq = this;
        total = tween.delay + tween.time;
        return this;
    }

    public LTSeq append(Action callback)
    {
        var call = LeanTween.delayedCall(total, callback);
        call.seq = this;
        return this;
    }
}
