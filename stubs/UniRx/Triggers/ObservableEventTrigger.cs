// Stand-in for UniRx's UI event triggers: components that receive the EventSystems pointer handlers and
// pass the PointerEventData on as streams (completed when the object is destroyed).
using System;
using System.Reactive.Subjects;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
    /// <summary>
    /// Only pointer down, up and exit are handled in this stub, unlike UniRx's
    /// ObservableEventTrigger, which also implements the other EventSystems handlers such as click,
    /// enter and drag.
    /// </summary>
    public class ObservableEventTrigger : ObservableTriggerBase, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        Subject<PointerEventData> onPointerDown;
        Subject<PointerEventData> onPointerUp;
        Subject<PointerEventData> onPointerExit;

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            onPointerDown?.OnNext(eventData);
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            onPointerUp?.OnNext(eventData);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            onPointerExit?.OnNext(eventData);
        }

        public IObservable<PointerEventData> OnPointerDownAsObservable()
        {
            return Stream(ref onPointerDown);
        }

        public IObservable<PointerEventData> OnPointerUpAsObservable()
        {
            return Stream(ref onPointerUp);
        }

        public IObservable<PointerEventData> OnPointerExitAsObservable()
        {
            return Stream(ref onPointerExit);
        }

        protected override void RaiseOnCompletedOnDestroy()
        {
            Complete(onPointerDown);
            Complete(onPointerUp);
            Complete(onPointerExit);
        }
    }

    /// <summary>The pointer-down trigger that OnPointerDownAsObservable(UIBehaviour) adds.</summary>
    public class ObservablePointerDownTrigger : ObservableTriggerBase, IPointerDownHandler
    {
        Subject<PointerEventData> onPointerDown;

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            onPointerDown?.OnNext(eventData);
        }

        public IObservable<PointerEventData> OnPointerDownAsObservable()
        {
            return Stream(ref onPointerDown);
        }

        protected override void RaiseOnCompletedOnDestroy()
        {
            Complete(onPointerDown);
        }
    }
}
