// Stand-in for UniRx's per-message trigger components (Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy).
// The engine sends the messages; the streams complete when the object is destroyed.
using System;
using System.Reactive.Subjects;
using UnityEngine;

namespace UniRx.Triggers
{
    public class ObservableUpdateTrigger : ObservableTriggerBase
    {
        Subject<Unit> update;

        void Update()
        {
            update?.OnNext(Unit.Default);
        }

        /// <summary>One Unit each Update while the object is active and this component enabled.</summary>
        public IObservable<Unit> UpdateAsObservable()
        {
            return Stream(ref update);
        }

        protected override void RaiseOnCompletedOnDestroy()
        {
            Complete(update);
        }
    }

    public class ObservableLateUpdateTrigger : ObservableTriggerBase
    {
        Subject<Unit> lateUpdate;

        void LateUpdate()
        {
            lateUpdate?.OnNext(Unit.Default);
        }

        public IObservable<Unit> LateUpdateAsObservable()
        {
            return Stream(ref lateUpdate);
        }

        protected override void RaiseOnCompletedOnDestroy()
        {
            Complete(lateUpdate);
        }
    }

    public class ObservableFixedUpdateTrigger : ObservableTriggerBase
    {
        Subject<Unit> fixedUpdate;

        void FixedUpdate()
        {
            fixedUpdate?.OnNext(Unit.Default);
        }

        public IObservable<Unit> FixedUpdateAsObservable()
        {
            return Stream(ref fixedUpdate);
        }

        protected override void RaiseOnCompletedOnDestroy()
        {
            Complete(fixedUpdate);
        }
    }

    public class ObservableDisableTrigger : ObservableTriggerBase
    {
        Subject<Unit> onDisable;

        void OnDisable()
        {
            onDisable?.OnNext(Unit.Default);
        }

        /// <summary>One Unit at each OnDisable.</summary>
        public IObservable<Unit> OnDisableAsObservable()
        {
            return Stream(ref onDisable);
        }

        protected override void RaiseOnCompletedOnDestroy()
        {
            Complete(onDisable);
        }
    }

    /// <summary>Emits once and completes in OnDestroy; also disposes what AddTo handed it.</summary>
    public class ObservableDestroyTrigger : ObservableTriggerBase
    {
        Subject<Unit> onDestroy;
        DisposableList disposables;

        /// <summary>One Unit and completion when the object is destroyed; at once if it already was.</summary>
        public IObservable<Unit> OnDestroyAsObservable()
        {
            if (IsCalledOnDestroy)
                return new ImmediateObservable<Unit>(true, Unit.Default);
            return onDestroy ??= new Subject<Unit>();
        }

        /// <summary>Disposes <paramref name="disposable"/> in OnDestroy (at once if that has passed).</summary>
        public void AddDisposableOnDestroy(IDisposable disposable)
        {
            if (IsCalledOnDestroy)
            {
                disposable.Dispose();
                return;
            }
            (disposables ??= new DisposableList()).Add(disposable);
        }

        protected override void RaiseOnCompletedOnDestroy()
        {
            // Subscriptions go first, so a Repeat chain tied by AddTo stops before its sources complete.
            disposables?.Dispose();
            if (onDestroy != null)
            {
                onDestroy.OnNext(Unit.Default);
                onDestroy.OnCompleted();
            }
        }
    }
}
