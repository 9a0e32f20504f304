// Stand-in for UniRx's ReactiveProperty: a value that pushes its current value to each new subscriber and
// then every change (a value equal to the current one is ignored).
using System;
using System.Collections.Generic;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
    }

    [Serializable]
    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        T value;
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        /// <summary>Starts at default(T).</summary>
        public ReactiveProperty()
        {
        }

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                    return;
                this.value = value;
                // A snapshot: observers may unsubscribe (or subscribe) while being notified.
                foreach (var observer in observers.ToArray())
                {
                    if (observers.Contains(observer))
                        observer.OnNext(value);
                }
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            var subscription = new Subscription(this, observer);
            observer.OnNext(value);
            return subscription;
        }

        public override string ToString()
        {
            return value == null ? "(null)" : value.ToString();
        }

        sealed class Subscription : IDisposable
        {
            ReactiveProperty<T> parent;
            readonly IObserver<T> observer;

            internal Subscription(ReactiveProperty<T> parent, IObserver<T> observer)
            {
                this.parent = parent;
                this.observer = observer;
            }

            public void Dispose()
            {
                if (parent == null)
                    return;
                parent.observers.Remove(observer);
                parent = null;
            }
        }
    }

    /// <summary>An int ReactiveProperty (the serializable form the inspector shows).</summary>
    [Serializable]
    public class IntReactiveProperty : ReactiveProperty<int>
    {
        public IntReactiveProperty()
        {
        }
    }

    /// <summary>A float ReactiveProperty (the serializable form the inspector shows).</summary>
    [Serializable]
    public class FloatReactiveProperty : ReactiveProperty<float>
    {
        public FloatReactiveProperty()
        {
        }
    }
}
