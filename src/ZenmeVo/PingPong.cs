/*
 * Turns elapsed time into a value that rises from 0 to 1 over Length and falls back, with an
 * optional hold at each end. Update adds time, folds the total with Mathf.PingPong over StartWait
 * + Length + EndWait, and scales the part past StartWait into 0 to 1. The static fields supply
 * easing functions for the PingPongFloat and PingPongVector3 wrappers.
 */
using UnityEngine;
namespace ZenmeVo {
    public class PingPong {
        public static EasingFunction EaseLiner = Mathf.Lerp;
        public static EasingFunction EaseInQuad = LeanTween.easeInQuad;
        public static EasingFunction EaseOutQuad = LeanTween.easeOutQuad;
        public static EasingFunction EaseInOutQuad = LeanTween.easeInOutQuad;
        public PingPong(float length = 1f) {
            Length = length;
            TotalTime = 0f;
        }
        public float Length {
            get; set;
        }
        public float TotalLength {
            get {
                return StartWait + EndWait + Length;
            }
        }
        public float StartWait {
            get; private set;
        }
        public float EndWait {
            get; private set;
        }
        public float TotalTime { get; set; }
        public float Time { get; private set; }
        public float Value { get; private set; }
        /// <summary>
        /// The waits are halved because Mathf.PingPong passes each end twice per cycle, once going
        /// out and once coming back, so the total hold at each end equals the given value.
        /// </summary>
        public void SetInterval(float startWait, float endWait) {
            StartWait = startWait / 2;
            EndWait = endWait / 2;
        }
        public float Update() {
            return Update(UnityEngine.Time.deltaTime);
        }
        public float Update(float addend) {
            TotalTime += addend;
            Time = Mathf.PingPong(TotalTime, StartWait + Length + EndWait);
            // With Length 1 and a start wait of 1 (StartWait 0.5), total times 1.0, 1.5 and 2.0
            // give 0.5, 1 and 0.5. Value stays 0 from 2.5 to 3.5.
            Value = Mathf.Clamp(Time - StartWait, 0, Length) / Length;
            return Value;
        }
        /// <summary>
        /// Sets an absolute time instead of adding to it, so a caller can seek.
        /// </summary>
        public float UpdateByTotalTime(float time) {
            TotalTime = time;
            return Update(0);
        }
        public static PingPong Create(float seconds = 1f, float initialTime = 0f, float startWait = 0f, float endWait = 0f) {
            var p = new PingPong(seconds);
            p.SetInterval(startWait, endWait);
            p.TotalTime = initialTime;
            return p;
        }
    }
}
