// Stand-in for UniRx's ObserveEveryValueChanged: polls a value once a frame on the engine loop.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public static class ObserveExtensions
    {
        /// <summary>
        /// Emits the current value at Subscribe, then once a frame whenever it differs (EqualityComparer.Default)
        /// from the last one emitted. Completes when an engine-object source is destroyed; a plain source is
        /// held weakly and the stream completes once it is collected.
        /// </summary>
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source,
            Func<TSource, TProperty> propertySelector, FrameCountType frameCountType = FrameCountType.Update,
            bool fastDestroyCheck = false) where TSource : class
        {
            var phase = MainThreadDispatcher.PhaseOf(frameCountType);
            var engineObject = source as UnityEngine.Object;
            if (engineObject is not null)
            {
                return new AnonymousObservable<TProperty>(observer =>
                {
                    if (engineObject == null)
                    {
                        observer.OnCompleted();
                        return null;
                    }
                    return Watch(observer, phase, propertySelector,
                        () => engineObject == null ? null : (TSource)(object)engineObject);
                });
            }
            if (source == null)
                return new ImmediateObservable<TProperty>(false, default);
            var reference = new WeakReference<TSource>(source);
            return new AnonymousObservable<TProperty>(observer =>
                Watch(observer, phase, propertySelector,
                    () => reference.TryGetTarget(out var target) ? target : null));
        }

        /// <summary>getSource gives null once the source is gone, which completes the stream.</summary>
        static IDisposable Watch<TSource, TProperty>(IObserver<TProperty> observer, MainThreadDispatchType phase,
            Func<TSource, TProperty> selector, Func<TSource> getSource) where TSource : class
        {
            var comparer = EqualityComparer<TProperty>.Default;
            var source = getSource();
            if (source == null)
            {
                observer.OnCompleted();
                return null;
            }
            TProperty last;
            try
            {
                last = selector(source);
            }
            catch (Exception ex)
            {
                observer.OnError(ex);
                return null;
            }
            source = null;
            var work = MainThreadDispatcher.Register(phase, () =>
            {
                var current = getSource();
                if (current == null)
                {
                    observer.OnCompleted();
                    return false;
                }
                TProperty value;
                try
                {
                    value = selector(current);
                }
                catch (Exception ex)
                {
                    observer.OnError(ex);
                    return false;
                }
                if (!comparer.Equals(value, last))
                {
                    last = value;
                    observer.OnNext(value);
                }
                return true;
            });
            // The first value goes out synchronously; an observer that ends on it (First, Take(1)) disposes the
            // returned handle, which stops the work before its first frame.
            try
            {
                observer.OnNext(last);
            }
            catch
            {
                work.Dispose();
                throw;
            }
            return work;
        }
    }
}
