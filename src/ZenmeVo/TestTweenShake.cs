/*
 * Loops a shake-then-bow animation on the assigned cube using LeanTween. A 2-second shake made of
 * short random jitters is followed by a 90-degree nod out and back, and then the cycle restarts.
 * Start runs it forever and cancels the cube's tweens when the cube is destroyed. shakeTween and
 * bowTween keep the latest descriptors, so the stop, pause and resume helpers and the OnGUI
 * readout can reach them. P pauses and R resumes every tween, and D destroys the cube.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
public class TestTweenShake : MonoBehaviour
{
    public GameObject cube;

    public LTDescr shakeTween;
    public LTSeq bowTween;

    Vector3 initialPosition;
    /// <summary>
    /// Each jitter moves up to 0.04 on each axis over 0.1 seconds.
    /// </summary>
    float range = 0.04f;
    float time = 0.1f;

	void Start ()
    {
        // Taken from this component's transform, not the cube's; StartShake and StopShake restore
        // this transform to it.
        initialPosition = transform.position;
        GameObject go = cube;

        // A loop count of -1 repeats the cycle forever.
        StartShakeAndBow(go, -1);

        // Cancelling the cube's tweens on destroy keeps pending jitters, the delayed call and the
        // bow steps from acting on it after D removes it.
        go.OnDestroyAsObservable().Subscribe(_ =>
        {
            LeanTween.cancel(go);
        });
	}

    void StartShakeAndBow(GameObject go)
    {
        // A count of 0 runs one cycle and stops.
        StartShakeAndBow(go, 0);
    }

    void StartShakeAndBow(GameObject go, int loopCount)
    {
        // The shake itself runs unbounded and is cut off by StopShake in the delayed call 2
        // seconds later.
        StartShake(go, -1);
        LeanTween.delayedCall(go, 2.0f, () =>
        {
            // shake と runTween でカメラが移動してしまうのでどちらか選択
            StopShake();
            LTSeq runTween = StartBow(go);
            // Negative counts repeat forever and positive ones count down, so a count of 2 runs
            // three cycles in total (2, 1, 0).
            runTween.append(() =>
            {
                if (loopCount < 0)
                {
                    StartShakeAndBow(go, loopCount);
                }
                else if(0 < loopCount)
                {
                    StartShakeAndBow(go, loopCount - 1);
                }
            });
        });
    }

    /// <summary>
    /// Moves the cube 2 units along x over 1 second on an endless loop; on each repeat's completion
    /// it sets passed to 0, applies that state at once and pauses the tween.
    /// </summary>
    void Start2()
    {
        GameObject go = cube;

        Vector3 targetPosition = go.transform.position + new Vector3(2, 0, 0);

        float time = 1.0f;


        LTDescr tween = LeanTween.move(go, targetPosition, time);
        tween.setLoopCount(-1);
        tween.setOnCompleteOnRepeat(true);
        tween.setOnComplete(() =>
        {
            tween.passed = 0.0f;
            tween.updateNow();
            tween.pause();
        });
    }

    LTDescr StartShake(GameObject go, int loopCount)
    {
        // Random offset per axis in the range -0.04 to 0.04, for example (0.03, -0.01, 0.02),
        // added to the cube's current local position.
        float x = Random.Range(-range, range);
        float y = Random.Range(-range, range);
        float z = Random.Range(-range, range);

        // The shake ease goes out and back within one 0.1-second play; the completion callback
        // chains the next jitter by the same count rule as the cycle.
        LTDescr descr = LeanTween.moveLocal(go, go.transform.localPosition + new Vector3(x, y, z), time).setEaseShake().setLoopOnce().setOnComplete(() =>
        {
            // NOTE: ゆれが大きくなっている場合は、座標を元に戻す必要があるかもしれない
            transform.position = initialPosition;
            if (loopCount < 0)
            {
                StartShake(go, loopCount);
            }
            else if(0 < loopCount)
            {
                StartShake(go, loopCount - 1);
            }
        });
        // Only the newest jitter is kept, and that is the one StopShake cancels.
        shakeTween = descr;

        return descr;
    }

    void StopShake()
    {
        if (shakeTween == null)
        {
            return;
        }

        // shakeTween is not cleared after the cancel, so OnGUI still shows its id.
        LeanTween.cancel(shakeTween.id);
        transform.position = initialPosition;
    }

    void PauseShake()
    {
        if (shakeTween == null)
        {
            return;
        }

        shakeTween.pause();
    }

    void ResumeShake()
    {
        if (shakeTween == null)
        {
            return;
        }

        shakeTween.resume();
    }

    /// <summary>
    /// Callback version of the bow: rotate to 90 degrees, wait 0.5 seconds, rotate back, then start
    /// an endless shake-and-bow cycle.
    /// </summary>
    LTDescr StartBowOld(GameObject go)
    {
        float time = 1.0f;

        // 首を上げる
        LTDescr descr = LeanTween.rotateX(go, 90.0f, time).setOnComplete(() =>
        {
            // 0.5秒停止
            LeanTween.delayedCall(0.5f, () =>
            {
                // 首を下げる
                LeanTween.rotateX(go, 0.0f, time).setOnComplete(() =>
                {
                    StartShakeAndBow(go, -1);
                });
            });
        });

        return descr;
    }

    LTSeq StartBow(GameObject go)
    {
        // Steps: 1 second up to 90 degrees on x, a 0.5-second pause, and 1 second back to 0, for
        // 2.5 seconds before any appended callback runs.
        LTSeq descr = LeanTween.sequence(true);

        float time = 1.0f;

        descr.append(LeanTween.rotateX(go, 90.0f, time));
        descr.append(0.5f);
        descr.append(LeanTween.rotateX(go, 0.0f, time));

        bowTween = descr;

        return descr;
    }

    void StopBow()
    {
        if (bowTween == null)
        {
            return;
        }

        LeanTween.cancel(bowTween.id);
    }

    void PauseBow()
    {
        if (bowTween == null)
        {
            return;
        }

        // Pause and resume act on the sequence's tween member, while StopBow cancels by the
        // sequence id.
        bowTween.tween.pause();
    }

    void ResumeBow()
    {
        if (bowTween == null)
        {
            return;
        }

        bowTween.tween.resume();
    }

    void Update()
    {
        // P pauses and R resumes every LeanTween tween, not only this object's.
        if (Input.GetKeyDown(KeyCode.P))
        {
            LeanTween.pauseAll();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            LeanTween.resumeAll();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            // Destroying the cube fires the OnDestroy subscription made in Start.
            Destroy(cube);
        }
    }

    void OnGUI()
    {
        LinearLayoutDrawer ld = LinearLayoutDrawer.Create();
        ld.DrawStringf("tweens running:{0}", LeanTween.tweensRunning);
        if (shakeTween != null)
        {
            ld.DrawStringf("shake id:{0}", shakeTween.id);
        }
        if (bowTween != null)
        {
            ld.DrawStringf("bow id:{0}", bowTween.id);
        }

        // Details of the newest jitter; each chained jitter replaces it, so these values change
        // about every 0.1 seconds.
        LTDescr descr = shakeTween;
        if (descr != null)
        {
            ld.Draw();
            ld.DrawStringf("shake:{0}", descr);
            ld.DrawStringf("time:{0}", descr.time);
            ld.DrawStringf("delay:{0}", descr.delay);
            ld.DrawStringf("passed:{0}", descr.passed);
            ld.DrawStringf("ratioPassed:{0}", descr.ratioPassed);
            ld.DrawStringf("usesNormalDt:{0}", descr.usesNormalDt);
            ld.DrawStringf("useEstimatedTime:{0}", descr.useEstimatedTime);
            ld.DrawStringf("useFrames:{0}", descr.useFrames);
            ld.DrawStringf("useManualTime:{0}", descr.useManualTime);
        }

        if (bowTween != null)
        {
            descr = bowTween.tween;
            ld.Draw();
            ld.DrawStringf("bow:{0}", descr);
        }
    }
}
}
