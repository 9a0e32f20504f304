// Stand-in for UniRx's Observable factories: frame sources and timers run on the engine loop through
// MainThreadDispatcher; timers count scaled game time (Time.deltaTime), so Time.timeScale = 0 freezes them.
// Nothing fires during Subscribe: the first step is the frame after the subscription.
using System;
using System.Collections;
using UnityEngine;

namespace UniRx
{
    public static partial class Observable
    {
        /// <summary>0, 1, 2, ... once a frame in Update.</summary>
        public static IObservable<long> EveryUpdate()
        {
            return EveryFrame(MainThreadDispatchType.Update);
        }

        /// <summary>0, 1, 2, ... once a frame in LateUpdate.</summary>
        public static IObservable<long> EveryLateUpdate()
        {
            return EveryFrame(MainThreadDispatchType.LateUpdate);
        }

        static IObservable<long> EveryFrame(MainThreadDispatchType phase)
        {
            return new AnonymousObservable<long>(observer =>
            {
                long count = 0;
                return MainThreadDispatcher.Register(phase, () =>
                {
                    observer.OnNext(count++);
                    return true;
                });
            });
        }

        /// <summary>0, 1, 2, ... each time another period of scaled game time has passed (at most one a frame).</summary>
        public static IObservable<long> Interval(TimeSpan period)
        {
            var seconds = period.TotalSeconds;
            return new AnonymousObservable<long>(observer =>
            {
                long count = 0;
                double elapsed = 0;
                return MainThreadDispatcher.Register(MainThreadDispatchType.Update, () =>
                {
                    elapsed += Time.deltaTime;
                    if (elapsed >= seconds)
                    {
                        elapsed -= seconds;
                        observer.OnNext(count++);
                    }
                    return true;
                });
            });
        }

        /// <summary>One 0 once the due time of scaled game time has passed, then completion.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            var seconds = dueTime.TotalSeconds;
            return new AnonymousObservable<long>(observer =>
            {
                double elapsed = 0;
                return MainThreadDispatcher.Register(MainThreadDispatchType.Update, () =>
                {
                    elapsed += Time.deltaTime;
                    if (elapsed < seconds)
                        return true;
                    observer.OnNext(0L);
                    observer.OnCompleted();
                    return false;
                });
            });
        }

        /// <summary>0, 1, 2, ... every <paramref name="intervalFrameCount"/> frames.</summary>
        public static IObservable<long> IntervalFrame(int intervalFrameCount, FrameCountType frameCountType = FrameCountType.Update)
        {
            var phase = MainThreadDispatcher.PhaseOf(frameCountType);
            return new AnonymousObservable<long>(observer =>
            {
                long count = 0;
                var frames = 0;
                return MainThreadDispatcher.Register(phase, () =>
                {
                    if (++frames >= intervalFrameCount)
                    {
                        frames = 0;
                        observer.OnNext(count++);
                    }
                    return true;
                });
            });
        }

        /// <summary>One 0 after <paramref name="dueTimeFrameCount"/> frames (at least the next one), then completion.</summary>
        public static IObservable<long> TimerFrame(int dueTimeFrameCount, FrameCountType frameCountType = FrameCountType.Update)
        {
            var phase = MainThreadDispatcher.PhaseOf(frameCountType);
            return new AnonymousObservable<long>(observer =>
            {
                var frames = 0;
                return MainThreadDispatcher.Register(phase, () =>
                {
                    if (++frames < dueTimeFrameCount)
                        return true;
                    observer.OnNext(0L);
                    observer.OnCompleted();
                    return false;
                });
            });
        }

        /// <summary>One Unit in the next frame, then completion.</summary>
        public static IObservable<Unit> NextFrame(FrameCountType frameCountType = FrameCountType.Update)
        {
            var phase = MainThreadDispatcher.PhaseOf(frameCountType);
            return new AnonymousObservable<Unit>(observer =>
                MainThreadDispatcher.Register(phase, () =>
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                    return false;
                }));
        }

        /// <summary>
        /// Runs the coroutine on the engine (one step per yield: null, WaitForSeconds, nested IEnumerator...)
        /// and, when it ends, emits one Unit and completes. Disposing stops it at its next step.
        /// </summary>
        public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine)
        {
            return new AnonymousObservable<Unit>(observer =>
            {
                var cancel = new CoroutineCancel();
                MainThreadDispatcher.RunCoroutine(RunCoroutine(coroutine(), observer, cancel));
                return cancel;
            });
        }

        static IEnumerator RunCoroutine(IEnumerator routine, IObserver<Unit> observer, CoroutineCancel cancel)
        {
            while (!cancel.Disposed)
            {
                bool more;
                Exception error = null;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception ex)
                {
                    more = false;
                    error = ex;
                }
                if (error != null)
                {
                    observer.OnError(error);
                    yield break;
                }
                if (!more)
                    break;
                yield return routine.Current;
            }
            if (cancel.Disposed)
                yield break;
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }

        sealed class CoroutineCancel : IDisposable
        {
            internal bool Disposed;

            public void Dispose()
            {
                Disposed = true;
            }
        }
    }
}
