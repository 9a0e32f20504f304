/*
 * Runs a crane-drop mini game as a state machine. A host component drives it through ChangeState
 * and is notified through ChangeStateMethod. Entering ready puts a fresh block under the arm.
 * Entering game shows a fall button whose handler drops that block and records it in objList.
 * While in game, Update swings the arm until the drop, then waits for the pile to settle before
 * returning to ready. The host reads state, objList and BLOCK_SIZE to measure how high the blocks
 * are stacked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class MiniGameBase : MonoBehaviour
    {
        public delegate void ChangeStateDelegate();

        /// <summary>
        /// ready waits for the host to start a play. game swings the arm until the drop, then waits
        /// for the pile to settle. finish and failed get no per-frame work in this class.
        /// </summary>
        public enum STATE
        {
            ready,
            game,
            finish,
            failed
        }
        /// <summary>
        /// Holds every dropped block in drop order. Update scans it to tell when the pile has
        /// settled, and the host scans it to measure stack height.
        /// </summary>
        public LinkedList<GameObject> objList { get; private set; }

        /// <summary>
        /// Height of one stacking row in UI units. The host divides block positions by it to get a
        /// row count and spaces its prize rows by it.
        /// </summary>
        public const int BLOCK_SIZE = 72;

        [SerializeField]
        private GameObject arm;
        public GameObject Arm { get { return arm; } }
        public STATE state { get; private set; }


        [SerializeField]
        [Range(10, 100)]
        private float fallSpeed = 10;
        [Range(0.1F, 10)]
        public float swingSpeed = 1;

        private bool armMoving;
        private float armMoveTime;

        private float shakeTime;

        /// <summary>
        /// Called at the end of every ChangeState, after that state's own setup has run, so the
        /// subscriber already sees the new state.
        /// </summary>
        public ChangeStateDelegate ChangeStateMethod;
        // Use this for initialization
        void Start()
        {
            Util.SetPortrait();
            // The list must exist before ChangeState(ready) runs, because that call may reach the
            // host callback, which iterates objList.
            objList = new LinkedList<GameObject>();
            ChangeState(STATE.ready);
            Singleton<SoundManager>.Instance.PlaySe("sound/se_minigame");
        }

        // Update is called once per frame
        void Update()
        {
            switch (state)
            {
                case STATE.ready:
                    break;
                case STATE.game:
                    if (armMoving)
                    {
                        // Time only advances here, in game with the arm still holding its block,
                        // so the arm stays put during ready and restarts from the centre because
                        // ready resets the time to 0.
                        armMoveTime += Time.deltaTime;
                        SetArmPosX();
                    }
                    else
                    {
                        // Only non-sleeping bodies count. minVy starts at 0, so it only drops
                        // below zero when some block is moving downward.
                        var sleeping = true;
                        var minVy = 0f;
                        foreach (var o in objList)
                        {
                            if (!o.GetComponent<Rigidbody2D>().IsSleeping())
                            {
                                sleeping = false;
                                minVy = Mathf.Min(minVy, o.GetComponent<Rigidbody2D>().velocity.y);
                            }
                        }
                        // A block falling faster than 7.5 units per second resets the settle timer
                        // and skips the check this frame. For example, a velocity.y of -9 waits,
                        // while -2 lets the timer run.
                        if (minVy < -7.5)
                        {
                            shakeTime = 0;
                            break;
                        }
                        shakeTime += Time.deltaTime;
                        // The pile is treated as settled once every body sleeps, or after 3
                        // seconds without a fast fall, so slow jitter cannot block the next round
                        // forever.
                        if (sleeping || shakeTime >= 3)
                        {
                            foreach (var o in objList)
                            {
                                // Forcing every block asleep freezes the pile before ready, so the
                                // host's height reading on the state change sees fixed positions.
                                o.GetComponent<Rigidbody2D>().Sleep();
                            }
                            ChangeState(STATE.ready);
                        }
                    }
                    break;
                case STATE.finish:
                    break;
                case STATE.failed:
                    break;
            }
        }


        public void ChangeState(STATE newState)
        {
            state = newState;
            switch (state)
            {
                case STATE.ready:
                    // Each ready swaps in the open-arm sprite, rewinds the swing and snaps the arm
                    // to x = 0, since sin(0) is 0.
                    this.Arm.GetComponent<Image>().sprite = ResourceManager.GetSprite("2d/image/system/crane_arm_01");
                    armMoveTime = 0;
                    armMoving = true;
                    SetArmPosX();
                    // The new block becomes the arm's first child, 70 units below it. The fall
                    // button and ChangeBlockImage both reach it as child 0.
                    UIBuilder builder = new UIBuilder(ResourceManager.GetPrefab("prefabs/MiniGame/MiniGameBlock"));
                    builder.SetParent(this.Arm);
                    builder.SetPosition(0, -70);
                    builder.Show();
                    break;
                case STATE.game:
                    // The fall button lives in its own container, and the handler destroys that
                    // container so the drop can fire only once per round.
                    GameObject buttons = UIUtil.CreateEmpty("Buttons", 0, 0);
                    var button = ShowGoButton("2d/image/system/icon_fall", () =>
                    {
                        armMoving = false;
                        this.Arm.GetComponent<Image>().sprite = ResourceManager.GetSprite("2d/image/system/crane_arm_02");
                        var obj = this.Arm.transform.GetChild(0);
                        var rb = obj.GetComponent<Rigidbody2D>();
                        // Gravity is switched on only at release, scaled by fallSpeed, so the
                        // block hangs still under the arm until then.
                        rb.gravityScale = fallSpeed;
                        // Moving the block out of the arm leaves the arm childless until the next
                        // ready creates another block.
                        obj.SetParent(GameObject.Find("Blocks").transform);
                        objList.AddLast(obj.gameObject);
                        shakeTime = 0;
                        Destroy(buttons);
                        // Skip(1) ignores the value read at subscription time. First then fires
                        // once, on the first frame the block's vertical velocity is no longer
                        // negative, playing the landing sound. The empty error handler absorbs the
                        // error First raises if the sequence ends without a match.
                        obj.ObserveEveryValueChanged(_ => rb.velocity.y >= 0).Skip(1).First(grounded => grounded).Subscribe(_ => Singleton<SoundManager>.Instance.PlaySe("sound/se_chakuti"), ex => { });

                    }, buttons.transform);
                    button.name = "FallButton";
                    break;
                case STATE.finish:
                    var b = new ImageBuilder("2d/image/system/txt_finish");
                    b.SetName("finishImage");
                    b.SetSizeBySprite();
                    b.Show();
                    Singleton<SoundManager>.Instance.PlaySe("sound/se_start");
                    break;
                case STATE.failed:
                    break;
            }
            if (ChangeStateMethod != null)
                ChangeStateMethod();
        }

        void SetArmPosX()
        {
            Transform t = Arm.transform;
            // x = sin(armMoveTime * swingSpeed) * 150, so the arm sweeps between -150 and 150.
            // With swingSpeed 1 and time 1.57, x is about 150.
            t.localPosition = new Vector2(x: Mathf.Sin(armMoveTime * swingSpeed) * 150, y: t.localPosition.y);
        }

        public GameObject ShowGoButton(string imagePath, UnityEngine.Events.UnityAction action, Transform parent = null)
        {
            ButtonBuilder builder = new ButtonBuilder();
            builder.SetImage(imagePath);
            builder.SetOrigin(TextAnchor.LowerCenter);
            builder.SetPosition(0, 20);
            builder.SetSizeBySprite();
            builder.SetAction(action);
            builder.SetParent(parent);
            return builder.Show();
        }

        public GameObject ShowFinishButton(UnityEngine.Events.UnityAction action, Transform parent = null)
        {
            ButtonBuilder builder = new ButtonBuilder();
            builder.SetName("FinishButton");
            builder.SetImage("2d/image/system/icon_finish");
            builder.SetPosition(-20, -20);
            builder.SetOrigin(TextAnchor.LowerRight);
            builder.SetSize(100, 60);
            builder.SetAction(action);
            builder.SetParent(parent);
            return builder.Show();

        }

        /// <summary>
        /// Reskins the block currently held by the arm, so it must run after ready has created that
        /// block.
        /// </summary>
        public void ChangeBlockImage(ItemData data)
        {
            var img = Arm.transform.GetChild(0).GetComponent<Image>();
            img.sprite = ResourceManager.GetSprite(data.ImagePath);

            if (data.GetItemType() == 2)
            {
                img.SetNativeSize();
                // Type-2 art keeps its native size, with the pivot set 40 pixels above its bottom
                // edge. For a 200-pixel-tall sprite the pivot y is 40/200 = 0.2.
                img.rectTransform.pivot = new Vector2(0.5f, 40 / img.rectTransform.rect.height);
            }
        }
    }
}
