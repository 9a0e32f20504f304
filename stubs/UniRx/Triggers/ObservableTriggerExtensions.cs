// Stand-in for UniRx's trigger extensions: each call finds or adds the trigger component on the GameObject.
// On a destroyed (or null) object the stream completes at once (OnDestroyAsObservable emits first).
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        static T GetOrAddComponent<T>(GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            if (component == null)
                component = gameObject.AddComponent<T>();
            return component;
        }

        static IObservable<T> Completed<T>()
        {
            return new ImmediateObservable<T>(false, default);
        }

        public static IObservable<Unit> UpdateAsObservable(this GameObject gameObject)
        {
            if (gameObject == null)
                return Completed<Unit>();
            return GetOrAddComponent<ObservableUpdateTrigger>(gameObject).UpdateAsObservable();
        }

        public static IObservable<Unit> UpdateAsObservable(this Component component)
        {
            if (component == null)
                return Completed<Unit>();
            return UpdateAsObservable(component.gameObject);
        }

        public static IObservable<Unit> LateUpdateAsObservable(this GameObject gameObject)
        {
            if (gameObject == null)
                return Completed<Unit>();
            return GetOrAddComponent<ObservableLateUpdateTrigger>(gameObject).LateUpdateAsObservable();
        }

        public static IObservable<Unit> LateUpdateAsObservable(this Component component)
        {
            if (component == null)
                return Completed<Unit>();
            return LateUpdateAsObservable(component.gameObject);
        }

        public static IObservable<Unit> FixedUpdateAsObservable(this GameObject gameObject)
        {
            if (gameObject == null)
                return Completed<Unit>();
            return GetOrAddComponent<ObservableFixedUpdateTrigger>(gameObject).FixedUpdateAsObservable();
        }

        public static IObservable<Unit> FixedUpdateAsObservable(this Component component)
        {
            if (component == null)
                return Completed<Unit>();
            return FixedUpdateAsObservable(component.gameObject);
        }

        public static IObservable<Unit> OnDisableAsObservable(this GameObject gameObject)
        {
            if (gameObject == null)
                return Completed<Unit>();
            return GetOrAddComponent<ObservableDisableTrigger>(gameObject).OnDisableAsObservable();
        }

        public static IObservable<Unit> OnDisableAsObservable(this Component component)
        {
            if (component == null)
                return Completed<Unit>();
            return OnDisableAsObservable(component.gameObject);
        }

        public static IObservable<Unit> OnDestroyAsObservable(this GameObject gameObject)
        {
            if (gameObject == null)
                return new ImmediateObservable<Unit>(true, Unit.Default);
            return GetOrAddComponent<ObservableDestroyTrigger>(gameObject).OnDestroyAsObservable();
        }

        public static IObservable<Unit> OnDestroyAsObservable(this Component component)
        {
            if (component == null)
                return new ImmediateObservable<Unit>(true, Unit.Default);
            return OnDestroyAsObservable(component.gameObject);
        }

        /// <summary>The PointerEventData of each press on the UI element.</summary>
        public static IObservable<PointerEventData> OnPointerDownAsObservable(this UIBehaviour component)
        {
            if (component == null)
                return Completed<PointerEventData>();
            return GetOrAddComponent<ObservablePointerDownTrigger>(component.gameObject).OnPointerDownAsObservable();
        }
    }
}
