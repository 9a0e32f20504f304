/*
 * Eases a float between easeStart and easeEnd using the 0 to 1 Value of a wrapped PingPong. Each
 * Update advances that PingPong, so wrappers that share one PingPong each advance it.
 */
using UnityEngine;
namespace ZenmeVo {
    public class PingPongFloat {
        PingPong pp;
        float easeStart;
        float easeEnd;
        EasingFunction easeMethod;
        public PingPongFloat(PingPong pp, float easeStart, float easeEnd, EasingFunction easeMethod) {
            this.pp = pp;
            this.easeStart = easeStart;
            this.easeEnd = easeEnd;
            this.easeMethod = easeMethod;
        }
        public float Value { get; private set; }
        public float Update() {
            return Update(Time.deltaTime);
        }
        public float Update(float addend) {
            pp.Update(addend);
            Value = easeMethod(easeStart, easeEnd, pp.Value);
            return Value;
        }
    }
}
