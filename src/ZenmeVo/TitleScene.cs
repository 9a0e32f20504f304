/*
 * Runs the title screen: on start it plays title music, shows the app version, begins an endless
 * rain of tilted images picked from OdsData, and five seconds later starts a loop that plays the
 * kitty's nine animations in shuffled order. Falling images come in rounds of twelve, one every 60
 * frames on alternating sides, and each new round starts from the completion callback of the
 * previous one. The nested KittyAction subclasses share lazily cached handles to this scene, the
 * kitty's Image and its default face sprite. Each one animates that single image through timers
 * and tweens, and its final callback restores the default face and sets IsFinish. A release of
 * input, checked every frame in Update, plays a sound and loads the next scene, chosen from saved
 * agreement and tutorial state.
 */
using com.valmeto.lib.core;
using System;
using System.Linq;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ZenmeVo
{
    public class TitleScene : MonoBehaviour
    {
        [SerializeField]
        Text versionText = null;

        [SerializeField]
        Transform parent = null;

        /// <summary>
        /// The kitty's RectTransform, which every KittyAction animates through Scene.kitty and
        /// KittyImage.
        /// </summary>
        [SerializeField]
        RectTransform kitty = null;

        /// <summary>
        /// Starts two independent loops: StartFall reschedules itself forever, and SetKittyAction,
        /// delayed by 5 s, reschedules itself after each full sequence.
        /// </summary>
        void Start()
        {
            // BGM再生
            Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_title");
            versionText.text = string.Format("Ver. {0}", Application.version);
            IapUtil.InitIap();

            StartFall();
            RxUtil.DoAfter(5f, SetKittyAction);
        }

        void StartFall()
        {
            // Twelve horizontal offsets, reshuffled each round so the landing order changes; each
            // offset spawns one falling image.
            var xs = new int[] { 20, 50, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260 };
            xs = Util.Shuffle(xs);
            // The spawn height is 60% of the canvas height, so a 1280-high canvas gives y = 768,
            // or 768 to 798 after jitter. MakeChar also uses that jittered value as the depth
            // below centre at which the image is destroyed.
            var y = Util.GetMainCanvas().GetComponent<RectTransform>().sizeDelta.y * 0.6f;

            var ids = OdsData.GetItemIds(2);

            // The first image goes at the positive offset xs[0], with ±12 jitter and up to 30
            // extra height, without waiting for the timer.
            MakeChar(OdsData.GetItem(Util.RandomChoice(ids)).ImagePath,
                xs[0] + Util.RandomFloat(-12f, 12f), y + Util.RandomFloat(0f, 30f));

            var index = 1;
            var dir = -1;
            // Every 60 frames the next offset is used with its sign flipped, starting negative, so
            // index 1 lands left, index 2 right, and so on. When index reaches 12, the next tick
            // fails TakeWhile, the stream completes and StartFall runs again, so the new round
            // starts 60 frames after the last image. AddTo(this) disposes the live subscription
            // when the title object is destroyed.
            Observable.IntervalFrame(60).TakeWhile(_ => index < xs.Length).Subscribe(_ =>
            {
                MakeChar(OdsData.GetItem(Util.RandomChoice(ids)).ImagePath,
                    xs[index] * dir + Util.RandomFloat(-12f, 12f), y + Util.RandomFloat(0f, 30f));
                dir *= -1;
                ++index;
            }, StartFall).AddTo(this);
        }

        /// <summary>
        /// Creates one falling image under parent at (x, y) with a random tilt of up to 45° either
        /// way, then moves it every frame until it has dropped below -y, where it destroys itself.
        /// </summary>
        void MakeChar(string path, float x, float y)
        {
            var b = new ImageBuilder(path);
            b.SetPosition(x, y);
            b.SetParent(parent);
            b.SetSizeBySprite();
            b.SetScale(1.2f, 1.2f);
            b.NonRaycastTarget(true);
            b.SetRotation(0f, 0f, Util.RandomFloat(-45f, 45f));
            var rt = b.Show<RectTransform>();
            // A Mask on the falling image clips its children to its graphic, so the overlay built
            // next shows only inside the sprite's visible shape.
            rt.gameObject.AddComponent<Mask>();

            b = new ImageBuilder();
            b.SetParent(rt);
            b.SetColor(1f, 1f, 1f, 0.5f);
            b.SetAnchorMax(Vector2.one);
            b.SetAnchorMin(Vector2.zero);
            // Anchors stretched from 0 to 1 with a zero sizeDelta make the half-transparent white
            // overlay cover its parent exactly.
            b.SetSize(Vector2.zero);
            b.Show();

            // Each image spins 1.5° per frame in a randomly chosen direction.
            var rot = Util.RandomTrue() ? 1f * 1.5f : -1f * 1.5f;
            rt.UpdateAsObservable().Subscribe(__ =>
            {
                // y is the jittered spawn height, so an image spawned at 780 is destroyed once it
                // is below -780; at 1.2 units per frame that takes about 1300 frames. The return
                // keeps the destroyed object from being moved.
                if (rt.localPosition.y < y * -1f)
                {
                    Destroy(rt.gameObject);
                    return;
                }
                rt.localPosition = rt.localPosition - new Vector3(0f, 1.2f); //落ちてくる速度
                rt.Rotate(0, 0, rot);
            });
        }

        // キティの動き
        void SetKittyAction()
        {
            // New instances are built on every call, so constructors that pick random counts or
            // directions roll again for each sequence.
            KittyAction[] actions = new KittyAction[]
            {
                new Jump(),
                new Blink(),
                new Laugh(),
                new Heart(),
                new Sleep(),
                new Wink(),
                new AppleAnim(),
                new Swing(),
                new Around()
            };

            // SequenceOrders receives the nine actions in shuffled order with a 3 s interval. Its
            // completion callback waits another 3 s and calls this method again, which gives an
            // endless loop with a new order each time.
            var order = new SequenceOrders<KittyAction>(Util.Shuffle(actions));
            order.SetOnComplete(() => RxUtil.DoAfter(3f, SetKittyAction));
            order.SetInterval(3f);
            order.Start();
        }

        /// <summary>
        /// Polls GameInput every frame; when it reports a release, the transition is run a frame
        /// later through DoNextFrame.
        /// </summary>
        private void Update()
        {
            if (!Singleton<GameInput>.Instance.IsUp())
                return;
            RxUtil.DoNextFrame(1, () =>
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_title");
                // Without the kiyakuAgree flag (a missing key reads as 0) the player goes to
                // KiyakuScene. With it, they go to StoryMode while its tutorial progress is below
                // 1, and to Home otherwise.
                var scene = PlayerPrefs.GetInt("kiyakuAgree", 0) != 0
                    ? Event.GetTutorialProgress(UnityScene.StoryMode) < 1
                        ? UnityScene.StoryMode : UnityScene.Home
                    : UnityScene.KiyakuScene;
                Singleton<SceneLoader>.Instance.LoadScene(scene, 0.3f, 0.3f);
            });
        }

        //=====================================================================
        //実際の動き
        //=====================================================================
        private abstract class KittyAction : Order<KittyAction>
        {
            /// <summary>
            /// The three properties below look up their target on first use and keep it in a field,
            /// so each instance searches or loads only once. Because SetKittyAction builds new
            /// instances, these lookups run again once per sequence.
            /// </summary>
            TitleScene scene;
            protected TitleScene Scene
            {
                get
                {
                    scene = scene ?? Util.GetMain<TitleScene>();
                    return scene;
                }
            }

            Sprite defaultFace;
            protected Sprite DefaultFace
            {
                get
                {
                    defaultFace = defaultFace ?? ResourceManager.GetSprite("2d/image/cube/char/title/base_title");
                    return defaultFace;
                }
            }

            Image image;
            protected Image KittyImage
            {
                get
                {
                    // Being a nested class lets the action read the scene's private kitty field
                    // directly.
                    image = image ?? Scene.kitty.GetComponent<Image>();
                    return image;
                }
            }

            /// <summary>
            /// Loads the sprites in argument order, so callers index the result by each path's
            /// position.
            /// </summary>
            protected Sprite[] GetSprites(params string[] paths)
            {
                var sprites = new Sprite[paths.Length];
                for (var i = 0; i < sprites.Length; ++i)
                    sprites[i] = ResourceManager.GetSprite(paths[i]);
                return sprites;
            }
        }

        // ジャンプ
        private class Jump : KittyAction
        {
            /// <summary>
            /// Number of jumps left, decremented after each landing; the parameterless constructor
            /// draws it from Util.RandomInt(1, 5).
            /// </summary>
            int num;
            Sprite[] sprites;

            public Jump()
            {
                num = Util.RandomInt(1, 5);
            }
            public Jump(int num)
            {
                this.num = num;
            }

            public override void StartAction()
            {
                sprites = GetSprites("2d/image/cube/char/title/jump1", "2d/image/cube/char/title/jump2",
                    "2d/image/cube/char/title/jump3");
                // sprites[1] is shown before and between jumps, sprites[0] during the 0.3 s
                // wind-up, and sprites[2] in the air.
                KittyImage.sprite = sprites[1];

                RxUtil.DoNextFrame(3, Action);
            }

            void Action()
            {
                KittyImage.sprite = sprites[0];

                RxUtil.DoAfter(0.3f, () =>
                {
                    // force is the rise per frame: it starts at 12 and loses 0.5 each frame.
                    // Height after k frames is 12 + 12k - 0.25k(k+1), which peaks at 150 units
                    // around frame 24 and returns exactly to the start at frame 48; TakeWhile then
                    // stops on the next frame.
                    var force = 12f;
                    var startPos = Scene.kitty.anchoredPosition;
                    KittyImage.sprite = sprites[2];
                    Scene.kitty.anchoredPosition += new Vector2(0f, force);
                    Scene.UpdateAsObservable().TakeWhile(_ => Scene.kitty.anchoredPosition.y > startPos.y).Subscribe(_ =>
                    {
                        force -= 0.5f;
                        Scene.kitty.anchoredPosition += new Vector2(0f, force);
                    }, () =>
                    {
                        // Snapping back to startPos cancels any float drift, so the next jump's
                        // startPos is the same height.
                        Scene.kitty.anchoredPosition = startPos;
                        KittyImage.sprite = sprites[1];
                        --num;
                        if (num > 0)
                        {
                            // Further jumps wait 10 frames. AddTo(Scene.kitty) ends the per-frame
                            // stream if the kitty object is destroyed mid-jump.
                            RxUtil.DoNextFrame(10, () => Action());
                            return;
                        }
                        RxUtil.DoAfter(0.2f, () =>
                        {
                            KittyImage.sprite = DefaultFace;
                            IsFinish = true;
                        });
                    }).AddTo(Scene.kitty);
                });
            }
        }

        // 瞬き
        private class Blink : KittyAction
        {
            int progress; //ゆっくりと素早いを交互にやる
            Sprite blink;
            //↓の数だけループする、配列にはループする中途までの時間で、小さくする程素早い瞬き
            float[] time = new float[] { 0.75f, 0.1f };
            bool isLongBlink; //最後のは長いまばたきにするかどうか

            public Blink()
            {
                isLongBlink = Util.RandomTrue();
            }
            public Blink(bool isLongBlink)
            {
                this.isLongBlink = isLongBlink;
            }

            public override void StartAction()
            {
                blink = ResourceManager.GetSprite("2d/image/cube/char/title/blink");
                // progress indexes time, and resetting it makes every run begin with the 0.75 s
                // entry.
                progress = 0;
                // The run opens with the eyes closed; Action then changes state with a 15-frame
                // gap before each step.
                ChangeSprite(true);

                Action();
            }

            void Action()
            {
                // With isLongBlink false, the sequence is: closed 15 frames, open 0.75 s, closed
                // 15 frames, open 0.1 s, closed 15 frames, then open and finished. With true, the
                // open and closed roles swap inside each step, so the first closure lasts 15
                // frames plus 0.75 s.
                RxUtil.DoNextFrame(15, () =>
                {
                    if (progress < time.Length)
                    {
                        ChangeSprite(isLongBlink);
                        // time[progress] is read before the ++progress below runs, so the first
                        // step waits 0.75 s and the second waits 0.1 s. AddTo(KittyImage) drops
                        // the pending callback if the image is destroyed.
                        RxUtil.DoAfter(time[progress], () =>
                        {
                            ChangeSprite(!isLongBlink);
                            Action();
                        }).AddTo(KittyImage);
                        ++progress;
                        return;
                    }

                    ChangeSprite(false);
                    IsFinish = true;
                });
            }

            // falseで開けてる状態をセット
            void ChangeSprite(bool isBlink)
            {
                KittyImage.sprite = isBlink ? blink : DefaultFace;
            }
        }

        // 笑う
        private class Laugh : KittyAction
        {
            public override void StartAction()
            {
                var sprites = GetSprites("2d/image/cube/char/title/laugh1",
                    "2d/image/cube/char/title/laugh2");
                var index = 0;
                KittyImage.sprite = sprites[index];
                TimeSpan time = System.TimeSpan.FromSeconds(0.1f);
                // 20 ticks of 0.1 s, about 2 s, each advancing the frame index with Util.Incr
                // bounded by the last index. After that the default face returns.
                Observable.Interval(time).Take(20).Subscribe(_ =>
                {
                    index = Util.Incr(index, sprites.Length - 1);
                    KittyImage.sprite = sprites[index];
                }, () =>
                {
                    KittyImage.sprite = DefaultFace;
                    IsFinish = true;
                }).AddTo(KittyImage);
            }
        }

        // ハート
        private class Heart : KittyAction
        {
            public override void StartAction()
            {
                KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/heart_title");
                // Holds the heart face for 1.5 s.
                RxUtil.DoAfter(1.5f, () =>
                {
                    KittyImage.sprite = DefaultFace;
                    IsFinish = true;
                });
            }
        }

        // 居眠り
        private class Sleep : KittyAction
        {
            public override void StartAction()
            {
                var sprites = GetSprites("2d/image/cube/char/title/sleep1",
                    "2d/image/cube/char/title/sleep2", "2d/image/cube/char/title/sleep3",
                    "2d/image/cube/char/title/sleep4");
                var index = 0;
                KittyImage.sprite = sprites[index];
                TimeSpan time = System.TimeSpan.FromSeconds(0.5f);
                // The tick count is portion × 4, matching the four frames, so portion 3 means 12
                // ticks of 0.5 s, about 6 s.
                var portion = Util.RandomInt(3, 5);
                // disposable is kept so that a landing apple can cut the animation short.
                // Disposing skips this completion callback, which leaves the finish to the apple's
                // roll-off.
                IDisposable disposable = Observable.Interval(time).Take(portion * 4).Subscribe(_ =>
                {
                    index = Util.Incr(index, sprites.Length - 1);
                    KittyImage.sprite = sprites[index];
                }, () =>
                {
                    KittyImage.sprite = DefaultFace;
                    IsFinish = true;
                }).AddTo(KittyImage);

                // ちょっとりんごのせる
                if (!Util.RandomTrueByPercent(30))
                    return;
                RxUtil.DoAfter(Util.RandomFloat(1f, 3f), () =>
                {
                    var canvas = Util.GetMainCanvas().GetComponent<RectTransform>();

                    var b = new ImageBuilder("2d/image/cube/char/title/apple_title");
                    b.SetSizeBySprite();
                    b.SetPosition(0, canvas.sizeDelta.y * 0.6f);
                    var apple = b.Show<RectTransform>();
                    // childCount - 2 puts the apple one slot below the canvas's last child in draw
                    // order.
                    apple.SetSiblingIndex(canvas.childCount - 2);
                    var gravity = Vector2.zero;
                    var rot = 0f;

                    // りんご落下処理
                    apple.UpdateAsObservable().TakeWhile(_ => (apple.anchoredPosition - apple.sizeDelta / 2f + gravity)
                        .y > Scene.kitty.anchoredPosition.y).Subscribe(_ =>
                        {
                            gravity.y -= 0.5f;
                            apple.anchoredPosition += gravity;
                            apple.Rotate(0f, 0f, rot);
                            // The first time the centre drops to half the apple's height, the
                            // sleep animation is stopped and the apple bounces. A velocity of
                            // (1.5, 7.5), losing 0.5 per frame, lifts it about 52 units over 14
                            // frames while it drifts right and spins -5° per frame. Nulling
                            // disposable makes the bounce happen only once.
                            if (disposable != null && apple.anchoredPosition.y <= apple.sizeDelta.y / 2f)
                            {
                                disposable.Dispose();
                                disposable = null;
                                KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/afraid2");
                                apple.anchoredPosition = new Vector2(0f, apple.sizeDelta.y / 2f);
                                gravity = new Vector2(1.5f, 7.5f);
                                rot = -5f;
                            }
                        }, () =>
                        {
                            // Rests the apple's bottom edge on the kitty's y, then rolls it to
                            // half the canvas width plus 150 over 2 s, spinning it -7.5° on each
                            // tween update.
                            apple.anchoredPosition = new Vector2(apple.anchoredPosition.x, Scene.kitty.anchoredPosition.y
                                + apple.sizeDelta.y / 2f);
                            KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/surprised2");
                            LeanTween
                                .moveX(apple, canvas.sizeDelta.x / 2f + 150f, 2)
                                .setOnUpdateVector2(pos =>
                                {
                                    apple.Rotate(0f, 0f, -7.5f);
                                })
                                .setOnComplete(() =>
                                {
                                    KittyImage.sprite = DefaultFace;
                                    Destroy(apple.gameObject);
                                    IsFinish = true;
                                });
                        });
                });
            }
        }

        // ウインク
        private class Wink : KittyAction
        {
            public override void StartAction()
            {
                KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/wink_title");

                //キラキラエフェクト追加
                var b = new ImageBuilder("2d/image/cube/char/title/star_wink");
                b.SetParent(Scene.kitty);
                // The star is a child of the kitty, starting at (-30, -30) from it, so it follows
                // the kitty.
                b.SetPosition(-30f, -30f);
                b.SetSizeBySprite();
                var star = b.Show<RectTransform>();
                //動き
                LeanTween
                    .color(star, new Color(1f, 1f, 1f, 0f), 1.5f)
                    .setOnUpdateColor(color =>
                    {
                        star.anchoredPosition += new Vector2(-0.75f, color.a - 0.5f);
                        star.Rotate(0f, 0f, 3f);
                    })
                    .setOnComplete(() =>
                    {
                        Destroy(star.gameObject);
                        KittyImage.sprite = DefaultFace;
                        IsFinish = true;
                    });
            }
        }

        // りんご落とす
        private class AppleAnim : KittyAction
        {
            public override void StartAction()
            {
                var dir = Util.RandomTrue() ? 1 : -1;
                var canvas = Util.GetMainCanvas().GetComponent<RectTransform>();

                var b = new ImageBuilder("2d/image/cube/char/title/apple_title");
                b.SetSizeBySprite();
                // A bottom-centre pivot makes anchoredPosition.y the apple's bottom edge during
                // the fall.
                b.SetPivot(0.5f, 0f);
                b.SetPosition(100 * dir, canvas.sizeDelta.y * 0.5f);
                var apple = b.Show<RectTransform>();
                apple.SetSiblingIndex(canvas.childCount - 2);
                var gravity = 0f;

                // gravity is the fall speed, which grows by 0.5 per frame. The fall stops when the
                // next step at the current speed would reach the kitty's y.
                apple.UpdateAsObservable().TakeWhile(_ => apple.anchoredPosition.y - gravity > Scene.kitty.anchoredPosition.y)
                    .Subscribe(_ =>
                {
                    gravity += 0.5f;
                    apple.anchoredPosition -= new Vector2(0f, gravity);
                }, () =>
                {
                    // Switching to a centre pivot moves the reference point, so y is set to the
                    // kitty's y plus half the height, keeping the bottom edge at the kitty's
                    // level.
                    apple.pivot = new Vector2(0.5f, 0.5f);
                    apple.anchoredPosition = new Vector2(100 * dir, Scene.kitty.anchoredPosition.y + apple.sizeDelta.y / 2f);
                    KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/surprised1");
                    RxUtil.DoAfter(1.5f, () =>
                    {
                        KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/heart_title");
                        RxUtil.DoAfter(1f, () =>
                        {
                            KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/surprised2");
                            // After 1.5 s of surprise and 1 s of heart, the apple rolls over 1.5 s
                            // to the side opposite its drop. For example, with dir 1 it starts at
                            // x 100 and ends at -(w/2 + 100), spinning 7.5° per update in the dir
                            // sense.
                            LeanTween
                                .moveX(apple, (canvas.sizeDelta.x / 2f + 100f) * dir * -1f, 1.5f)
                                .setOnUpdateVector2(pos =>
                                {
                                    apple.Rotate(0f, 0f, 7.5f * dir);
                                })
                                .setOnComplete(() =>
                                {
                                    KittyImage.sprite = DefaultFace;
                                    Destroy(apple.gameObject);
                                    IsFinish = true;
                                });
                        });
                    });
                });
            }
        }

        // 揺れる
        private class Swing : KittyAction
        {
            int num;
            /// <summary>
            /// dir stays 0 until the first StartAction picks ±1. It is kept for repeats, so every
            /// swing in one run leans the same way first.
            /// </summary>
            int dir;
            public Swing()
            {
                num = Util.RandomInt(1, 3);
            }
            public Swing(int num)
            {
                this.num = num;
            }

            public override void StartAction()
            {
                if (dir == 0)
                    dir = Util.RandomTrue() ? 1 : -1;

                // pi is a phase that falls from 2π by π/90 per frame, which makes one swing about
                // 180 frames.
                var pi = 2f * Mathf.PI;
                KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/laugh1");

                int noteInterval = 0;
                Scene.kitty.UpdateAsObservable().TakeWhile(_ => pi > Mathf.PI / 90f).Subscribe(_ =>
                {
                    pi -= Mathf.PI / 90f;

                    // The sine of the falling phase gives one full wave of ±20°: it swings to
                    // -20·dir first, passes 0 at π, then reaches +20·dir.
                    var eulerValue = (Mathf.Sin(pi) * 20 * this.dir);
                    Scene.kitty.eulerAngles = new Vector3(0f, 0f, eulerValue);

                    // A note can spawn only while noteInterval is 0, with a 5% chance per frame.
                    // After a spawn, noteInterval is set to 30 and passed through Util.Dec every
                    // frame before another note can appear.
                    if (noteInterval == 0 && Util.RandomTrueByPercent(5))
                    {
                        var angle = Util.Radian(eulerValue);
                        // This local dir shadows the field, which is why the field is read as
                        // this.dir above. It is the kitty's up direction after rotating by
                        // eulerValue: the note starts 1.6 kitty heights along it and drifts that
                        // way by 0.8 per tween update while fading over 3 s.
                        Vector2 dir = new Vector2(Mathf.Sin(angle) * -1f, Mathf.Cos(angle));
                        var b = new ImageBuilder("2d/image/cube/char/title/note_title");
                        b.SetSizeBySprite();
                        b.SetScale(2f, 2f);
                        b.SetPosition(Scene.kitty.anchoredPosition + dir * Scene.kitty.sizeDelta.y * 1.6f);
                        var note = b.Show<RectTransform>();
                        LeanTween
                            .color(note, new Color(1f, 1f, 1f, 0f), 3f)
                            .setOnUpdateColor(color =>
                            {
                                note.anchoredPosition += dir * 0.8f;
                            })
                            .setOnComplete(() =>
                            {
                                Destroy(note.gameObject);
                            });

                        noteInterval = 30;
                    }
                    noteInterval = Util.Dec(noteInterval);
                }, () =>
                {
                    // Rotation is cleared before repeating; StartAction restarts the phase and
                    // note timer from fresh locals.
                    Scene.kitty.eulerAngles = Vector3.zero;
                    --num;
                    if (num > 0)
                    {
                        StartAction();
                        return;
                    }
                    KittyImage.sprite = DefaultFace;
                    IsFinish = true;
                }).AddTo(KittyImage);
            }
        }

        // 後退る
        private class Around : KittyAction
        {
            Sprite[] sprites;

            public override void StartAction()
            {
                var canvas = Util.GetMainCanvas().GetComponent<RectTransform>().sizeDelta;

                var paths = new[] {"2d/image/cube/char/01_b",
                    "2d/image/cube/char/07_b"};
                var path = Util.RandomChoice(paths);
                // The visitor starts at x = 0.8 × canvas width with its bottom at -250, scaled by
                // 2.5.
                var x = canvas.x * 0.8f;

                var b = new ImageBuilder(path);
                b.SetSizeBySprite();
                b.SetPivot(0.5f, 0f);
                b.SetScale(2.5f, 2.5f);
                b.SetPosition(x, -250f);
                var chara = b.Show();

                KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/afraid");
                var p = new[] { "2d/image/cube/char/title/around1", "2d/image/cube/char/title/around2" };
                sprites = GetSprites(p);

                // Moves to -10 times its start x in 1 s; with a 720-wide canvas that is from 576
                // to -5760, a fast pass across the screen. The object is destroyed after the move.
                LeanTween.moveLocalX(chara, x * -10f, 1f).setOnComplete(() =>
                {
                    Destroy(chara);
                    KittyImage.sprite = sprites[0];
                    // index starts at 1 because sprites[0] is already shown; 6 ticks of 0.5 s flip
                    // between the two frames for 3 s.
                    var index = 1;
                    TimeSpan time = System.TimeSpan.FromSeconds(0.5f);
                    Observable.Interval(time).Take(6).Subscribe(_ =>
                    {
                        KittyImage.sprite = sprites[index];
                        index = 1 - index;
                    }, () =>
                    {
                        KittyImage.sprite = DefaultFace;
                        // Then the default face for 0.75 s, the question face for 2 s, and finish.
                        RxUtil.DoAfter(0.75f, () =>
                        {
                            KittyImage.sprite = ResourceManager.GetSprite("2d/image/cube/char/title/question");
                            RxUtil.DoAfter(2, () =>
                            {
                                KittyImage.sprite = DefaultFace;
                                IsFinish = true;
                            });
                        });
                    });
                });
            }
        }
    }
}
