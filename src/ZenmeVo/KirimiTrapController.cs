/*
 * Animates a trap that shakes in place, bows forward 90 degrees about x, holds, and rises again,
 * repeating after a random delay. While it leans past 60 degrees, Update marks the cells in front
 * of it on the shared Map and rents one DamageOnceController sized to its length. When it rises,
 * the cells are cleared and the damage object goes back to the pool. StartShakeAndBow schedules
 * the shake, then stops it and runs the bow sequence, whose appended callback starts the next
 * round. isDestroyed, and the tween cancellation on destroy, stop pending callbacks from touching
 * a destroyed object.
 */
using com.valmeto.lib.core;
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace ZenmeVo
{
    public class KirimiTrapController : MonoBehaviour
    {
        private int length = 1;
        private bool shoudCreate = true;

        private Vector3 initialPosition;
        private Vector3 front;
        private readonly Vector3 DefaultSize = new Vector3(0.5f, 0.5f, 0.5f);
        private bool isDestroyed;
        private DamageOnceController dc;
        private LTDescr shakeTween;
        private LTSeq bowTween;
        private const float ShakeRange = 0.03f;
        private const float ShakeTime = 0.1f;

        public int Length
        {
            set
            {
                this.length = value;
            }
        }

        void Start()
        {
            this.initialPosition = this.transform.position;
            // Captured once in Start. All cell offsets and the damage box placement are measured
            // along this direction.
            this.front = this.transform.TransformDirection(new Vector3(0, 0, 1));
            var go = this.transform.gameObject;
            // Passing -1 makes the shake-and-bow cycle repeat without end.
            this.StartShakeAndBow(go, -1);
            // Cancels every LeanTween on this object when it is destroyed.
            go.OnDestroyAsObservable().Subscribe(_ => LeanTween.cancel(go));
        }

        void Update()
        {
            const float MinBowingAngle = 60f;
            // An Euler x above 60 means the trap is well into its bow.
            if (MinBowingAngle < this.transform.rotation.eulerAngles.x) {
                if (this.shoudCreate) {
                    var instancePos = this.transform.position;
                    // Places the damage box at the middle of the cells in front. For length 4 the
                    // centre is 1 + 1 = 2 units ahead along front, and the box is 4 - 1.5 = 2.5
                    // long in z.
                    var offset = (this.length - 2) * this.front * 0.5f;
                    var angle = new Vector3(0, this.transform.rotation.eulerAngles.y, 0);
                    this.CreateDamageObject(instancePos + this.front + offset, new Vector3(0.5f, 0.5f, this.length - 1.5f), angle);
                    this.shoudCreate = false;
                }
                this.CreateObstacles();
            } else {
                this.DestroyDamageObject();
                this.DestroyObstacles();
                this.shoudCreate = true;
            }
        }

        void OnDestroy()
        {
            this.isDestroyed = true;
            this.DestroyObstacles();
            this.DestroyDamageObject();
        }

        private void CreateObstacles()
        {
            // Marks the cells from 1 to length-1 units ahead, so length 1 marks none. Each cell
            // also gets Set calls with 2 and with 3, storing the trap's rounded x and z. The
            // marking is rewritten every frame while the trap is bowed.
            for (var i = 1; i < this.length; i++) {
                var p = this.transform.position + this.front * i;
                Singleton<Map>.Instance.SetObject(p, 5000, false);
                Singleton<Map>.Instance.Set(2, p, Mathf.RoundToInt(this.transform.position.x), false);
                Singleton<Map>.Instance.Set(3, p, Mathf.RoundToInt(this.transform.position.z), false);
            }
        }

        private void DestroyObstacles()
        {
            // Skipped when no Map singleton has been instantiated.
            if (Singleton<Map>.Instantiated == false) {
                return;
            }
            for (var i = 1; i < this.length; i++) {
                var p = this.transform.position + this.front * i;
                // Writes -1 to the same cells that CreateObstacles marks.
                Singleton<Map>.Instance.SetObject(p, -1, false);
            }
        }

        private void CreateDamageObject(Vector3 pos)
        {
            this.CreateDamageObject(pos, DefaultSize);
        }

        private void CreateDamageObject(Vector3 pos, Vector3 size)
        {
            if (this.dc == null) {
                this.dc = DamageOnceController.Rent();
                this.dc.transform.position = pos;
                var collider = this.dc.GetComponent<BoxCollider>();
                collider.size = size;
            }
        }

        private void CreateDamageObject(Vector3 pos, Vector3 size, Vector3 angle)
        {
            // Holds at most one damage object; a call made while one is already held does nothing.
            if (this.dc == null) {
                this.dc = DamageOnceController.Rent();
                this.dc.transform.position = pos;
                var collider = this.dc.GetComponent<BoxCollider>();
                collider.size = size;
                this.dc.transform.eulerAngles = angle;
            }
        }
        
        private void DestroyDamageObject()
        {
            // Return ignores null, so calling this on every upright frame with nothing rented does
            // nothing.
            DamageOnceController.Return(this.dc);
            this.dc = null;
        }

        private void StartShakeAndBow(GameObject go)
        {
            this.StartShakeAndBow(go, 0);
        }

        private void StartShakeAndBowLoop(GameObject go)
        {
            this.StartShakeAndBow(go, -1);
        }

        private float GetStartTime()
        {
            // Random delay before each round: 1 to 3 s on hard stages, 1.5 to 5 s otherwise.
            if (GameStatus.IsHardModeStage()) {
                return Util.RandomFloat(1f, 3f);
            }
            return Util.RandomFloat(1.5f, 5f);
        }

        private float GetShakeTime()
        {
            if (GameStatus.IsHardModeStage()) {
                return 1;
            }
            return 1.5f;
        }

        private float GetDownTime()
        {
            if (GameStatus.IsHardModeStage()) {
                return 1f;
            }
            return 1f;
        }

        private float GetUpTime()
        {
            if (GameStatus.IsHardModeStage()) {
                return 1.5f;
            }
            return 2;
        }

        private void StartShakeAndBow(GameObject go, int loopCount)
        {
            // The shake starts after the delay and gives way to the bow once the shake time has
            // passed. A 2 s start on a normal stage makes the bow begin at 3.5 s.
            var startTime = this.GetStartTime();
            LeanTween.delayedCall(startTime, () => this.StartShakeLoop(go));
            LeanTween.delayedCall(startTime + this.GetShakeTime(), () => {
                if (this.isDestroyed) {
                    return;
                }
                this.StopShake();
                var bowTween = this.StartBow(go);
                // Runs after the bow finishes. A negative loopCount repeats forever, a positive
                // one counts down, and zero stops the cycle.
                bowTween.append(() => {
                    if (loopCount < 0) {
                        this.StartShakeAndBow(go, loopCount);
                    } else if (0 < loopCount) {
                        this.StartShakeAndBow(go, loopCount - 1);
                    }
                });
            });
        }

        private LTDescr StartShakeLoop(GameObject go)
        {
            return this.StartShake(go, -1);
        }

        /// <summary>小刻みに揺れる</summary>
        private LTDescr StartShake(GameObject go, int loopCount)
        {
            // Returning null after destruction also ends the chain of shakes.
            if (this.isDestroyed) {
                return null;
            }
            // Each shake heads for a new random point within 0.03 of the start on every axis, then
            // snaps back and repeats by loopCount.
            var dx = Util.RandomFloat(-ShakeRange, ShakeRange);
            var dy = Util.RandomFloat(-ShakeRange, ShakeRange);
            var dz = Util.RandomFloat(-ShakeRange, ShakeRange);
            var tween = LeanTween.move(go, this.initialPosition + new Vector3(dx, dy, dz), ShakeTime);
            tween.setEaseShake().setLoopOnce().setOnComplete(() => {
                this.transform.position = this.initialPosition;
                if (loopCount < 0) {
                    this.StartShake(go, loopCount);
                } else if (0 < loopCount) {
                    this.StartShake(go, loopCount - 1);
                }
            });
            this.shakeTween = tween;
            return tween;
        }

        private void StopShake()
        {
            if (this.shakeTween == null) {
                return;
            }
            // Restores the start position so the bow begins from there.
            LeanTween.cancel(this.shakeTween.id);
            this.transform.position = this.initialPosition;
        }

        private LTSeq StartBow(GameObject go)
        {
            // Plays down, a 0.5 s pause, then up, in order. The sound fires when the down step
            // completes.
            var seq = LeanTween.sequence(true);
            var down = LeanTween.rotateX(go, 90f, this.GetDownTime()).setEaseInCubic();
            down.setOnComplete(() => {
                SoundUtil.PlaySeWithPosition("sound/se_down", this.transform.position, 0f, 10f);
            });
            seq.append(down);
            seq.append(0.5f); // 起き上がるのを少しためる
            seq.append(LeanTween.rotateX(go, 0, this.GetUpTime()));
            this.bowTween = seq;
            return seq;
        }

        private void StopBow()
        {
            if (this.bowTween == null) {
                return;
            }
            LeanTween.cancel(this.bowTween.id);
        }
    }
}
