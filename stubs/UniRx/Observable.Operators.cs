// Stand-in for UniRx's operators on System.IObservable<T>: the plain ones hand on to System.Reactive;
// Repeat, DelayFrame and the destroy/disable bounds are written here on the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx.Triggers;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static partial class Observable
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.Where(source, predicate);
        }

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
        {
            return Rx.Select(source, selector);
        }

        public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
        {
            return Rx.Skip(source, count);
        }

        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return Rx.Take(source, count);
        }

        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.TakeWhile(source, predicate);
        }

        public static IObservable<T> TakeUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other)
        {
            return Rx.TakeUntil(source, other);
        }

        public static IObservable<T> SkipUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other)
        {
            return Rx.SkipUntil(source, other);
        }

        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
        {
            return Rx.Do(source, onNext);
        }

        /// <summary>The first value, then completion; OnError(InvalidOperationException) when the source completes empty.</summary>
        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return Rx.FirstAsync(source);
        }

        /// <summary>The first matching value, then completion; OnError(InvalidOperationException) when none came.</summary>
        public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.FirstAsync(source, predicate);
        }

        /// <summary>The first value, or default when the source completes empty.</summary>
        public static IObservable<T> FirstOrDefault<T>(this IObservable<T> source)
        {
            return Rx.FirstOrDefaultAsync(source);
        }

        /// <summary>The first matching value, or default when the source completes without one.</summary>
        public static IObservable<T> FirstOrDefault<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.FirstOrDefaultAsync(source, predicate);
        }

        /// <summary>
        /// Subscribes to the source again each time it completes. A subscription that completes during its own
        /// Subscribe (e.g. a trigger whose object is destroyed) ends the repetition instead of spinning.
        /// Also called in its static form, Observable.Repeat(source).
        /// </summary>
        public static IObservable<T> Repeat<T>(this IObservable<T> source)
        {
            return new RepeatObservable<T>(source);
        }

        /// <summary>Each value and the completion arrive <paramref name="frameCount"/> frames later; errors at once.</summary>
        public static IObservable<T> DelayFrame<T>(this IObservable<T> source, int frameCount, FrameCountType frameCountType = FrameCountType.Update)
        {
            var phase = MainThreadDispatcher.PhaseOf(frameCountType);
            return new AnonymousObservable<T>(observer =>
            {
                var pending = new DisposableList();
                var delayer = new DelayFrameObserver<T>(observer, frameCount, phase, pending);
                pending.Add(source.Subscribe(delayer));
                return pending;
            });
        }

        /// <summary>Completes when the component's GameObject is destroyed (at once if it already is).</summary>
        public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, Component target)
        {
            return Rx.TakeUntil(source, target.OnDestroyAsObservable());
        }

        /// <summary>Completes when the GameObject is destroyed (at once if it already is).</summary>
        public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, GameObject target)
        {
            return Rx.TakeUntil(source, target.OnDestroyAsObservable());
        }

        /// <summary>Completes at the component's next OnDisable.</summary>
        public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, Component target)
        {
            return Rx.TakeUntil(source, target.OnDisableAsObservable());
        }
    }

    internal sealed class RepeatObservable<T> : IObservable<T>
    {
        readonly IObservable<T> source;

        internal RepeatObservable(IObservable<T> source)
        {
            this.source = source;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            var run = new RepeatRun(source, observer);
            run.SubscribeSource();
            return run;
        }

        sealed class RepeatRun : IDisposable
        {
            readonly IObservable<T> source;
            readonly IObserver<T> observer;
            Inner current;
            bool stopped;

            internal RepeatRun(IObservable<T> source, IObserver<T> observer)
            {
                this.source = source;
                this.observer = observer;
            }

            internal void SubscribeSource()
            {
                if (stopped)
                    return;
                var inner = new Inner(this);
                current = inner;
                inner.Subscribing = true;
                var subscription = source.Subscribe(inner);
                inner.Subscribing = false;
                inner.Subscription = subscription;
                if (inner.Done || stopped)
                {
                    subscription.Dispose();
                    // UniRx's own Repeat resubscribes even to a source that completes at once, and
                    // so loops without end; this stub stops instead, even when that subscription
                    // sent values before completing.
                    if (inner.CompletedAtOnce && !stopped)
                    {
                        stopped = true;
                        observer.OnCompleted();
                    }
                }
            }

            public void Dispose()
            {
                stopped = true;
                var inner = current;
                current = null;
                if (inner != null)
                {
                    inner.Done = true;
                    inner.Subscription?.Dispose();
                }
            }

            sealed class Inner : IObserver<T>
            {
                readonly RepeatRun run;
                internal bool Subscribing;
                internal bool Done;
                internal bool CompletedAtOnce;
                internal IDisposable Subscription;

                internal Inner(RepeatRun run)
                {
                    this.run = run;
                }

                public void OnNext(T value)
                {
                    if (Done || run.stopped)
                        return;
                    run.observer.OnNext(value);
                }

                public void OnError(Exception error)
                {
                    if (Done || run.stopped)
                        return;
                    Done = true;
                    run.stopped = true;
                    Subscription?.Dispose();
                    run.observer.OnError(error);
                }

                public void OnCompleted()
                {
                    if (Done || run.stopped)
                        return;
                    Done = true;
                    if (Subscribing)
                    {
                        // Completed inside Subscribe: SubscribeSource ends the repetition.
                        CompletedAtOnce = true;
                        return;
                    }
                    Subscription?.Dispose();
                    run.SubscribeSource();
                }
            }
        }
    }

    internal sealed class DelayFrameObserver<T> : IObserver<T>
    {
        readonly IObserver<T> observer;
        readonly int frameCount;
        readonly MainThreadDispatchType phase;
        readonly DisposableList pending;

        internal DelayFrameObserver(IObserver<T> observer, int frameCount, MainThreadDispatchType phase, DisposableList pending)
        {
            this.observer = observer;
            this.frameCount = frameCount;
            this.phase = phase;
            this.pending = pending;
        }

        void After(Action action)
        {
            var frames = 0;
            pending.Add(MainThreadDispatcher.Register(phase, () =>
            {
                // The frame count is not checked: UniRx throws ArgumentOutOfRangeException for a
                // negative count, while here the first tick already finds ++frames < frameCount
                // false, so 0 or a negative count delays to the next frame just like 1.
                if (++frames < frameCount)
                    return true;
                action();
                return false;
            }));
        }

        public void OnNext(T value)
        {
            After(() => observer.OnNext(value));
        }

        public void OnError(Exception error)
        {
            pending.Dispose();
            observer.OnError(error);
        }

        public void OnCompleted()
        {
            After(observer.OnCompleted);
        }
    }
}
