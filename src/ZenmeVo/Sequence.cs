/*
 * Runs chains of asynchronous orders on Unity's frame loop with UniRx. SequenceOrders keeps a
 * queue whose head is the running order and watches it each Update from the object returned by
 * Util.GetMain. After the head finishes, it waits a frame or the interval, drops that order and
 * starts the next, calling onComplete after the last. Orders report completion through IsFinish,
 * which they set themselves or which Stop sets. MixOrders runs several orders together and
 * finishes when all have, and DelayOrder starts a wrapped order after a delay and finishes when it
 * does.
 */
namespace ZenmeVo
{
    using System;
    using System.Collections.Generic;
    using UniRx;
    using UniRx.Triggers;
    using UnityEngine;
    using UnityEngine.Events;

    public class SequenceOrders<T> where T: Order<T>
    {
        private List<OrderBase<T>> orders;
        private IDisposable disposable;
        private UnityAction onComplete;
        private float interval;

        public SequenceOrders(params OrderBase<T>[] orders)
        {
            this.orders = new List<OrderBase<T>>(orders);
            this.interval = 0f;
        }

        public SequenceOrders(List<OrderBase<T>> orders)
        {
            // The caller's list is used as is, not copied, so advancing and Exit remove items from
            // it; the params constructor copies its array instead.
            this.orders = orders;
            this.interval = 0f;
        }

        /// <summary>
        /// Stops the running order, drops the rest and voids any pending advance, because queued
        /// callbacks check IsFinish first. Does nothing once the queue is empty, so onComplete is
        /// not repeated after normal completion.
        /// </summary>
        public void Exit(bool doOnComplete = true)
        {
            if (!this.IsFinish)
            {
                this.disposable.Dispose();
                this.Current.Stop();
                this.orders.Clear();
                if (doOnComplete && (this.onComplete != null))
                {
                    this.onComplete();
                }
            }
        }

        /// <summary>
        /// Skips ahead by stopping the running order; the Update watcher then sees it finished and
        /// advances as usual, including the interval wait.
        /// </summary>
        public void Next()
        {
            if (!this.IsFinish && !this.Current.IsFinish)
            {
                this.Current.Stop();
            }
        }

        public void SetInterval(float interval)
        {
            this.interval = interval;
        }

        public void SetOnComplete(UnityAction onComplete)
        {
            this.onComplete = onComplete;
        }

        /// <summary>
        /// An empty queue completes immediately without subscribing. Otherwise only the head is
        /// started here; later orders are started one by one by the subscription.
        /// </summary>
        public void Start()
        {
            if (this.orders.Count == 0)
            {
                if (this.onComplete != null)
                {
                    this.onComplete();
                }
            }
            else
            {
                this.Current.StartAction();
                // This is polled every Update and emits only on change, with unfinished orders
                // filtered out, so each order fires once when it is finished. During the interval
                // Current is still the same finished order, so it does not fire again.
                this.disposable = Util.GetMain().ObserveEveryValueChanged<GameObject, OrderBase<T>>(_ => this.Current.IsFinish ? this.Current : null, FrameCountType.Update, false).Where<OrderBase<T>>(order => order != null).Subscribe<OrderBase<T>>(delegate (OrderBase<T> _) {
                    if (this.orders.Count > 1)
                    {
                        if (this.interval > 0f)
                        {
                            RxUtil.DoAfter(this.interval, delegate {
                                // Exit may have emptied the queue while this callback was waiting.
                                if (this.IsFinish)
                                {
                                    return;
                                }
                                this.orders.RemoveAt(0);
                                this.Current.StartAction();
                            });
                        }
                        else
                        {
                            RxUtil.DoNextFrame(delegate {
                                if (this.IsFinish)
                                {
                                    return;
                                }
                                this.orders.RemoveAt(0);
                                this.Current.StartAction();
                            });
                        }
                    }
                    else
                    {
                        // Last order finished: emptying the queue makes IsFinish true, so a later
                        // Exit or Next does nothing.
                        this.orders.Clear();
                        this.disposable.Dispose();
                        if (this.onComplete != null)
                        {
                            this.onComplete();
                        }
                    }
                });
            }
        }

        public bool IsFinish =>
            (this.orders.Count == 0);

        public OrderBase<T> Current
        {
            get
            {
                if (this.IsFinish)
                {
                    return null;
                }
                return this.orders[0];
            }
        }
    }



    public abstract class OrderBase<T>
    {
        protected OrderBase()
        {
        }

        public abstract void StartAction();
        /// <summary>
        /// Marks the order finished before StopAction runs, so watchers see it as finished whether
        /// it ended on its own or was stopped.
        /// </summary>
        public void Stop()
        {
            this.IsFinish = true;
            this.StopAction();
        }

        protected virtual void StopAction()
        {
        }

        public bool IsFinish { get; protected set; }
    }

    public abstract class Order<T> : OrderBase<T>
    {
        protected Order()
        {
        }
    }

    public class MixOrders<T> : OrderBase<T> where T: Order<T>
    {
        private List<Order<T>> orders;
        private IDisposable disposable;

        public MixOrders(params Order<T>[] orders)
        {
            this.orders = new List<Order<T>>(orders);
        }

        /// <summary>
        /// An empty set finishes at once. Otherwise every child starts in this call, and each
        /// Update drops finished children, walking backwards so RemoveAt does not shift unvisited
        /// items, until none remain.
        /// </summary>
        public override void StartAction()
        {
            if (this.orders.Count == 0)
            {
                this.IsFinish = true;
            }
            else
            {
                for (int i = 0; i < this.orders.Count; i++)
                {
                    this.orders[i].StartAction();
                }
                this.disposable = Util.GetMain().UpdateAsObservable().Subscribe<UniRx.Unit>(delegate (UniRx.Unit _) {
                    for (int i = this.orders.Count - 1; i >= 0; i--)
                    {
                        if (this.orders[i].IsFinish)
                        {
                            this.orders.RemoveAt(i);
                        }
                    }
                    if (this.orders.Count == 0)
                    {
                        this.IsFinish = true;
                        this.disposable.Dispose();
                    }
                });
            }
        }

        /// <summary>
        /// Only children still in the list are stopped; those already removed had finished.
        /// </summary>
        protected override void StopAction()
        {
            this.disposable.Dispose();
            for (int i = 0; i < this.orders.Count; i++)
            {
                this.orders[i].Stop();
            }
        }
    }

    public class DelayOrder<T> : Order<T> where T: Order<T>
    {
        private float time;
        private T script;
        private IDisposable disposable;
        bool startedOrder;

        public DelayOrder(float time, T script)
        {
            this.time = time;
            this.script = script;
        }

        /// <summary>
        /// The first subscription is the delay; when it fires it is replaced by the Update watcher
        /// on the wrapped order, so disposable holds whichever stage is current and StopAction
        /// cancels that one.
        /// </summary>
        public override void StartAction()
        {
            this.disposable = RxUtil.DoAfter(time, delegate {
                this.script.StartAction();
                this.startedOrder = true;
                this.disposable = Util.GetMain().UpdateAsObservable().Where(_ => script.IsFinish).Subscribe(delegate (UniRx.Unit _) {
                    this.IsFinish = true;
                });
            });
        }

        protected override void StopAction()
        {
            this.disposable.Dispose();
            // Before the delay has elapsed the wrapped order was never started, so it is not
            // stopped.
            if (startedOrder) {
                this.script.Stop();
            }
        }
    }
}
