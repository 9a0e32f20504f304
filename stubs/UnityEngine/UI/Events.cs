// Stand-in for UnityEngine.Events: the UnityAction delegates and UnityEvent listener lists
// (AddListener appends, Invoke calls the listeners in order, RemoveAllListeners drops them).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>Common base of the events: a list of listeners (delegates), called in the order they were added.</summary>
    public abstract class UnityEventBase
    {
        private List<System.Delegate> listeners = new List<System.Delegate>();

        protected void AddDelegate(System.Delegate d) { if (d != null) listeners.Add(d); }
        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>A snapshot, so listeners added or removed while the event runs take effect next time.</summary>
        protected System.Delegate[] Snapshot() { return listeners.ToArray(); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void Invoke() { foreach (var d in Snapshot()) ((UnityAction)d)(); }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void Invoke(T0 arg0) { foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }

    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (var d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
    }
}
