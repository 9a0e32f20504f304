// Stand-in for UniRx's Subscribe overloads; they hand on to System.Reactive's observers.
// (System.Reactive itself is compile-private to this project, so the game sees only these.)
using System;

namespace UniRx
{
    public static class ObservableExtensions
    {
        /// <summary>Errors that reach an observer without an error handler are thrown.</summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return System.ObservableExtensions.Subscribe(source, onNext);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return System.ObservableExtensions.Subscribe(source, onNext, onError);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
        {
            return System.ObservableExtensions.Subscribe(source, onNext, onCompleted);
        }
    }
}
