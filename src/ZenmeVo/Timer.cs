/*
 * Runs a timer that the caller advances by calling Update once per frame or tick. Each Init
 * variant chooses how much timeLeft drops per Update: scaled Unity frame time, one unit, unscaled
 * frame time, or the elapsed TickCount difference. An Init call must come before Update, because
 * it sets the cycle, the remaining time and the tick baseline. Once timeLeft reaches zero, Update
 * invokes onFinish. A looping timer then adds a cycle back, while a one-shot timer drops its
 * callback. The static Create helpers build and initialise a timer without a callback.
 */
namespace ZenmeVo
{
    public class Timer
    {
        private bool isPause = false;
        private bool isLoop = false;
        private float timeCycle = 0.0f;
        private long lastTime = 0;
        private float timeLeft = 0.0f;
        private TimerType type = TimerType.CountDown;
        private UnityEngine.Events.UnityAction onFinish = null;

        public float TimeLeft { get { return this.timeLeft; } }

        public void InitRealTimeLoop(float time, UnityEngine.Events.UnityAction onFinish = null) { this.InitRealTime(time, onFinish, true); }
        public void InitRealTime(float time, UnityEngine.Events.UnityAction onFinish = null, bool isLoop = false)
        {
            this.Init(TimerType.RealTime, time, onFinish, isLoop);
        }

        public void InitCountDownLoop(float time, UnityEngine.Events.UnityAction onFinish = null) { this.InitCountDown(time, onFinish, true); }
        public void InitCountDown(float time, UnityEngine.Events.UnityAction onFinish = null, bool isLoop = false)
        {
            this.Init(TimerType.CountDown, time, onFinish, isLoop);
        }

        public void InitUnscaledRealTimeLoop(float time, UnityEngine.Events.UnityAction onFinish = null) { this.InitUnscaledRealTime(time, onFinish, true); }
        public void InitUnscaledRealTime(float time, UnityEngine.Events.UnityAction onFinish = null, bool isLoop = false)
        {
            this.Init(TimerType.UnscaledRealTime, time, onFinish, isLoop);
        }

        public void InitSystemRealTimeLoop(float time, UnityEngine.Events.UnityAction onFinish = null) { this.InitSystemRealTime(time, onFinish, true); }
        public void InitSystemRealTime(float time, UnityEngine.Events.UnityAction onFinish = null, bool isLoop = false)
        {
            // Seconds are multiplied by 10,000,000 so that timeLeft shares units with the
            // TickCount differences subtracted in Update. For example, 2 becomes 20,000,000.
            this.Init(TimerType.SystemRealTime, time * 10000000f, onFinish, isLoop);
        }

        private void Init(TimerType type, float time, UnityEngine.Events.UnityAction onFinish, bool isLoop)
        {
            this.type = type;
            this.isLoop = isLoop;
            this.timeCycle = time;
            this.timeLeft = time;
            this.onFinish = onFinish;
            // This baseline is recorded for every type, but only SystemRealTime and the pause
            // branch read it.
            this.lastTime = TimeUtil.TickCount(GetTimeOption.Local);
        }

        public bool Update()
        {
            if (this.isPause)
            {
                // While paused, the baseline keeps moving forward, so the paused span is not
                // subtracted after Resume.
                this.lastTime = TimeUtil.TickCount(GetTimeOption.Local);
                return false;
            }
            bool result = false;

            if (this.IsFinished())
            {
                if (this.isLoop)
                {
                    if (null != this.onFinish) { this.onFinish(); }
                    // Adding a cycle keeps the overshoot: -0.3 with a cycle of 2 becomes 1.7. This
                    // same call then falls through and also subtracts this frame's time.
                    this.timeLeft += this.timeCycle;
                    result = true;
                }
                else
                {
                    // Clearing the callback means later Updates keep returning true without
                    // calling it again. The early return skips the decrement.
                    if (null != this.onFinish) { this.onFinish(); this.onFinish = null; }
                    return true;
                }
            }

            switch (this.type)
            {
                case TimerType.RealTime:
                    this.timeLeft -= UnityEngine.Time.deltaTime;
                    break;
                case TimerType.CountDown:
                    // In CountDown mode the time is a count of Update calls.
                    this.timeLeft--;
                    break;
                case TimerType.UnscaledRealTime:
                    this.timeLeft -= UnityEngine.Time.unscaledDeltaTime;
                    break;
                case TimerType.SystemRealTime:
                    long tl = TimeUtil.TickCount(GetTimeOption.Local) - this.lastTime;
                    // Only a positive gap below 5,000,000 ticks is subtracted. A zero, backward or
                    // larger jump leaves timeLeft unchanged for this call, though the baseline
                    // still moves.
                    if (0 < tl && tl < 5000000L)
                    {
                        this.timeLeft -= tl;
                    }
                    this.lastTime = TimeUtil.TickCount(GetTimeOption.Local);
                    break;
            }

            return result;
        }

        /// <summary>
        /// A timer initialised with 0 or less counts as finished on its first Update.
        /// </summary>
        public bool IsFinished() { return this.timeLeft <= 0.0f; }

        public void Finish(bool willOnFinish = true)
        {
            this.timeLeft = 0.0f;
            // The next Update sees the timer as finished and runs onFinish unless it was cleared
            // here. A looping timer also gets a fresh cycle then.
            if (false == willOnFinish) { this.onFinish = null; }
        }

        public void Pause() { this.isPause = true; }
        public void Resume() { this.isPause = false; }

        /// <summary>
        /// The result is not initialised: it is a CountDown with timeLeft 0, so Update returns true
        /// at once until an Init call.
        /// </summary>
        public static Timer Create() { Timer t = new Timer(); return t; }
        public static Timer CreateNormalLoop(float time) { return Timer.CreateNormal(time, true); }
        public static Timer CreateNormal(float time, bool isLoop = false)
        {
            Timer t = new Timer();
            // "Normal" means RealTime, driven by scaled deltaTime.
            t.InitRealTime(time, null, isLoop);
            return t;
        }
        public static Timer CreateCountDownLoop(int time) { return Timer.CreateCountDown(time, true); }
        public static Timer CreateCountDown(int time, bool isLoop = false)
        {
            Timer t = new Timer();
            t.InitCountDown(time, null, isLoop);
            return t;
        }
        public static Timer CreateUnscaledRealTimeLoop(int time) { return Timer.CreateUnscaledRealTime(time, true); }
        public static Timer CreateUnscaledRealTime(int time, bool isLoop = false)
        {
            Timer t = new Timer();
            t.InitUnscaledRealTime(time, null, isLoop);
            return t;
        }
        public static Timer CreateSystemRealTimeLoop(int time) { return Timer.CreateSystemRealTime(time, true); }
        public static Timer CreateSystemRealTime(int time, bool isLoop = false)
        {
            Timer t = new Timer();
            t.InitSystemRealTime(time, null, isLoop);
            return t;
        }
    }
}
