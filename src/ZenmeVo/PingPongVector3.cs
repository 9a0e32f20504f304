/*
 * Eases a Vector3 between EaseStart and EaseEnd by applying EaseMethod to each component with the
 * wrapped PingPong's 0 to 1 Value. The one-argument constructor sets both ends to zero and uses
 * linear easing, so Value stays zero until the ends are set. Each Update advances the shared
 * PingPong.
 */
using UnityEngine;
namespace ZenmeVo {
    public class PingPongVector3 {
        PingPong pp;
        public PingPongVector3(PingPong pp) {
            this.pp = pp;
            EaseStart = Vector3.zero;
            EaseEnd = Vector3.zero;
            EaseMethod = PingPong.EaseLiner;
        }
        public PingPongVector3(PingPong pp, Vector3 easeStart, Vector3 easeEnd, EasingFunction easeMethod) {
            this.pp = pp;
            EaseStart = easeStart;
            EaseEnd = easeEnd;
            EaseMethod = easeMethod;
        }
        public Vector3 Value { get; private set; }
        public Vector3 EaseStart { get; set; }
        public Vector3 EaseEnd { get; set; }
        public EasingFunction EaseMethod { get; set; }
        /// <summary>
        /// The straight-line length of the path, which does not depend on the easing used.
        /// </summary>
        public float Distance {
            get {
                return Vector3.Distance(EaseStart, EaseEnd);
            }
        }
        public Vector3 Update() {
            return Update(Time.deltaTime);
        }
        public Vector3 Update(float addend) {
            pp.Update(addend);
            var x = EaseMethod(EaseStart.x, EaseEnd.x, pp.Value);
            var y = EaseMethod(EaseStart.y, EaseEnd.y, pp.Value);
            var z = EaseMethod(EaseStart.z, EaseEnd.z, pp.Value);
            Value = new Vector3(x, y, z);
            return Value;
        }
    }
}
