// Stand-in for UniRx's MainThreadDispatcher: a hidden DontDestroyOnLoad GameObject whose MonoBehaviour
// runs the library's per-frame work (frame sources, game-time timers, ObserveEveryValueChanged) on the
// engine loop. Re-created lazily when it has been destroyed (EngineHost.Reset destroys every object).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public sealed class MainThreadDispatcher : MonoBehaviour
    {
        /// <summary>What happens to extra dispatchers; only the enum is used (generated formatters name it).</summary>
        public enum CullingMode
        {
            Disabled,
            Self,
            All,
        }

        static MainThreadDispatcher instance;

        readonly FrameWorkList updateWork = new FrameWorkList();
        readonly FrameWorkList lateUpdateWork = new FrameWorkList();
        readonly FrameWorkList fixedUpdateWork = new FrameWorkList();
        readonly FrameWorkList endOfFrameWork = new FrameWorkList();
        bool endOfFrameLoopRunning;

        static MainThreadDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("MainThreadDispatcher");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MainThreadDispatcher>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs <paramref name="step"/> once a frame in the given phase, starting with the frame after this
        /// call, until it returns false or the returned handle is disposed.
        /// </summary>
        internal static IDisposable Register(MainThreadDispatchType phase, Func<bool> step)
        {
            var dispatcher = Instance;
            var work = new FrameWork(step, Time.frameCount);
            switch (phase)
            {
                case MainThreadDispatchType.LateUpdate:
                    dispatcher.lateUpdateWork.Add(work);
                    break;
                case MainThreadDispatchType.FixedUpdate:
                    dispatcher.fixedUpdateWork.Add(work);
                    break;
                case MainThreadDispatchType.EndOfFrame:
                    dispatcher.endOfFrameWork.Add(work);
                    if (!dispatcher.endOfFrameLoopRunning)
                    {
                        dispatcher.endOfFrameLoopRunning = true;
                        dispatcher.StartCoroutine(dispatcher.EndOfFrameLoop());
                    }
                    break;
                default:
                    dispatcher.updateWork.Add(work);
                    break;
            }
            return work;
        }

        internal static MainThreadDispatchType PhaseOf(FrameCountType frameCountType)
        {
            switch (frameCountType)
            {
                case FrameCountType.FixedUpdate: return MainThreadDispatchType.FixedUpdate;
                case FrameCountType.EndOfFrame: return MainThreadDispatchType.EndOfFrame;
                default: return MainThreadDispatchType.Update;
            }
        }

        /// <summary>Runs a coroutine on the dispatcher's object (so it outlives scene loads).</summary>
        internal static void RunCoroutine(IEnumerator routine)
        {
            Instance.StartCoroutine(routine);
        }

        void Update()
        {
            updateWork.Run();
        }

        void LateUpdate()
        {
            lateUpdateWork.Run();
        }

        void FixedUpdate()
        {
            fixedUpdateWork.Run();
        }

        IEnumerator EndOfFrameLoop()
        {
            var wait = new WaitForEndOfFrame();
            while (true)
            {
                yield return wait;
                endOfFrameWork.Run();
            }
        }

        void OnDestroy()
        {
            // The pending work dies with its dispatcher; later subscriptions create a new one.
            updateWork.Clear();
            lateUpdateWork.Clear();
            fixedUpdateWork.Clear();
            endOfFrameWork.Clear();
            if (ReferenceEquals(instance, this))
                instance = null;
        }
    }

    /// <summary>One registered piece of per-frame work; disposing it stops it.</summary>
    internal sealed class FrameWork : IDisposable
    {
        internal readonly Func<bool> Step;
        internal readonly int StartFrame;
        internal bool Disposed;

        internal FrameWork(Func<bool> step, int startFrame)
        {
            Step = step;
            StartFrame = startFrame;
        }

        public void Dispose()
        {
            Disposed = true;
        }
    }

    internal sealed class FrameWorkList
    {
        readonly List<FrameWork> items = new List<FrameWork>();
        bool running;

        internal void Add(FrameWork work)
        {
            items.Add(work);
        }

        internal void Clear()
        {
            foreach (var work in items)
                work.Disposed = true;
            items.Clear();
        }

        internal void Run()
        {
            if (running)
                return;
            running = true;
            try
            {
                var frame = Time.frameCount;
                // Work added while this pass runs was registered in this frame and waits for the next one.
                var count = items.Count;
                for (var i = 0; i < count && i < items.Count; i++)
                {
                    var work = items[i];
                    if (work.Disposed || work.StartFrame == frame)
                        continue;
                    bool keep;
                    try
                    {
                        keep = work.Step();
                    }
                    catch (Exception ex)
                    {
                        keep = false;
                        Debug.LogException(ex);
                    }
                    if (!keep)
                        work.Disposed = true;
                }
                items.RemoveAll(w => w.Disposed);
            }
            finally
            {
                running = false;
            }
        }
    }
}
