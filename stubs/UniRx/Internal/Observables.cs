// Stand-in helpers for the UniRx replacement: small observables the sources and triggers build on.
using System;

namespace UniRx
{
    /// <summary>An observable whose Subscribe is a delegate.</summary>
    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;

        internal AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            this.subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return subscribe(observer) ?? EmptyDisposable.Instance;
        }
    }

    /// <summary>Completes at once, with or without one value first (a destroyed trigger owner).</summary>
    internal sealed class ImmediateObservable<T> : IObservable<T>
    {
        readonly bool hasValue;
        readonly T value;

        internal ImmediateObservable(bool hasValue, T value)
        {
            this.hasValue = hasValue;
            this.value = value;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (hasValue)
                observer.OnNext(value);
            observer.OnCompleted();
            return EmptyDisposable.Instance;
        }
    }

    internal sealed class EmptyDisposable : IDisposable
    {
        internal static readonly EmptyDisposable Instance = new EmptyDisposable();

        public void Dispose()
        {
        }
    }

    /// <summary>Disposes a set of handles once; handles added afterwards are disposed at once.</summary>
    internal sealed class DisposableList : IDisposable
    {
        System.Collections.Generic.List<IDisposable> items = new System.Collections.Generic.List<IDisposable>();

        internal void Add(IDisposable item)
        {
            if (items == null)
                item.Dispose();
            else
                items.Add(item);
        }

        public void Dispose()
        {
            var list = items;
            if (list == null)
                return;
            items = null;
            foreach (var item in list)
                item.Dispose();
        }
    }
}
