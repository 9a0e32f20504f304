// Stand-in for UniRx's trigger components: MonoBehaviours added to a GameObject on first use that turn engine
// messages into streams; every stream completes in OnDestroy.
using System;
using System.Reactive.Subjects;
using UnityEngine;

namespace UniRx.Triggers
{
    public abstract class ObservableTriggerBase : MonoBehaviour
    {
        bool calledOnDestroy;

        /// <summary>True once the engine has sent OnDestroy.</summary>
        public bool IsCalledOnDestroy => calledOnDestroy;

        /// <summary>The stream of <paramref name="subject"/>, created on first use; completed at once after OnDestroy.</summary>
        protected IObservable<T> Stream<T>(ref Subject<T> subject)
        {
            if (calledOnDestroy)
                return new ImmediateObservable<T>(false, default);
            return subject ??= new Subject<T>();
        }

        protected static void Complete<T>(Subject<T> subject)
        {
            subject?.OnCompleted();
        }

        protected abstract void RaiseOnCompletedOnDestroy();

        protected void OnDestroy()
        {
            if (calledOnDestroy)
                return;
            calledOnDestroy = true;
            RaiseOnCompletedOnDestroy();
        }
    }
}
