/*
 * Drives the home screen as a set of states held in a StateManager. Start builds the states and
 * plays the home music. It also adds the tiled background, the coin window, an optional ad button
 * and a five-button footer, and these stay across state changes. Each Enter method builds that
 * screen's widgets with builder objects and adds what it shows to the shared releasePool, and
 * every Exit method destroys the pool. Buttons either switch state through the manager or load
 * another Unity scene, and Update passes Escape presses and each frame's tick to the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

namespace ZenmeVo
{
    /// <summary>
    /// HomeScene.
    /// </summary>
    public class HomeScene : MonoBehaviour
    {
        /// <summary>
        /// One pool serves every state: each Enter method adds the objects it shows, and each Exit
        /// method destroys the pool's contents. A state's widgets therefore must be added here to
        /// be removed when the state is left.
        /// </summary>
        private ObjectDestruction releasePool = new ObjectDestruction();

        private Canvas canvas;
        /// <summary>
        /// Filled by UIUtil or CreateHomeFooter through ref and never added to releasePool, so the
        /// background, footer and coin window survive every state change.
        /// </summary>
        private GameObject bg;
        private GameObject footerUi;
        private GameObject coinWindow;
        private AdManager ad;

        /// <summary>
        /// 状態を作成.
        /// </summary>
        private State topState;
        /// <summary>
        /// One State per screen. InitStates links each to its Enter, Update and Exit methods, and
        /// footer, shop and back buttons switch between them.
        /// </summary>
        private State shopState;
        private State coinshopState;
        private State collectionState;
        /// <summary>
        /// Root of the collection toggle menu, assigned at the end of EnterCollection. The tab
        /// callbacks read it at end of frame to find where to place the found-count labels.
        /// </summary>
        private Transform collection;
        /// <summary>
        /// EnterCollection replaces this with a new three-slot array on each entry, indexed by
        /// collection type; each slot is a scroller holding only the collected items' detail
        /// builders.
        /// </summary>
        public CollectionBuilder[] cb;
        private State albumState;
        private State menuState;
        private State helpState;

        /// <summary>
        /// Created in InitStates, which Start calls before anything else, so Update and every
        /// button callback can rely on it being set.
        /// </summary>
        private StateManager states;
        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            // 状態をセットアップ
            InitStates();

            // The states and manager already exist at this point because InitStates ran first.
            SoundManager.Instance.PlayBgm("sound/bgm_home");

            canvas = Util.GetMainCanvas();

            // 背景をセットアップする
            UIUtil.SetTiledBg(ref bg, "2d/image/system/home_bg");

            // コイン所持枚数をセットアップ
            UIUtil.SetCoinWindow(ref coinWindow);
            // Created only when the save holds an ad ticket. Like the footer, it is not added to
            // releasePool.
            if (SaveUtil.HasAdTicket())
            {
                UIUtil.CreateAdButton(AdfurikunManager.Instance);
            }

            // Must run after InitStates: CreateHomeFooter copies the state fields into its array
            // at build time, so calling it earlier would bind null states to the footer buttons.
            SetHomeFooter(ref footerUi);

            // The information popup is shown one frame later, after this frame's setup has
            // finished.
            RxUtil.DoNextFrame(() =>
            {
                Popup.Instance.ShowInformation(true);
            });
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
            // Each press closes only the topmost layer: the Tokushou view first, then a black
            // panel if one exists, otherwise the previous state. The cancel sound plays in every
            // case.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                SoundManager.Instance.PlaySe("sound/se_cancel");
                if (Tokushou.Instance.IsShowing)
                {
                    Tokushou.Instance.Close();
                }
                else
                {
                    // Found by its instantiated clone name, so this works only while the panel
                    // keeps that exact name; only the first match is destroyed per press.
                    var blackPanel = GameObject.Find("BlackPanel(Clone)");
                    if (blackPanel != null)
                    {
                        Destroy(blackPanel);
                    }
                    else if (states.Current != null)
                    {
                        states.Back();
                    }
                }
            }
            // Runs the current state's Update handler every frame, after any Escape handling for
            // that frame.
            states.Update();
        
        }

        /// <summary>
        /// Enters the top.
        /// </summary>
        void EnterTop()
        {
            ButtonBuilder builder;

            // Scroller of mode cards with looping scroll and no background. Each card is a 450x600
            // cell holding a 450x450 button raised 40 above centre and a title image 250 below it.
            var topUi = new CollectionBuilder(0);
            topUi.SetSize(550, 600);
            topUi.SetPadding(50, 50, 0, 0);
            topUi.SetUiSpacing(100f);
            topUi.DisableBg(true);
            topUi.InfinityScroll(true);

            string[] sprites =
            {
                "2d/image/system/mode_story",
                "2d/image/system/mode_challenge",
                "2d/image/system/mode_edit",
                "2d/image/system/mode_qr"
            };
            string[] titles =
            {
                "2d/image/system/title_story_l",
                "2d/image/system/title_challenge_l",
                "2d/image/system/title_edit_l",
                "2d/image/system/title_qr_l"
            };
            // The three arrays are parallel: entry i of sprites, titles and scenes describe one
            // card, so their order and length must match.
            Enum[] scenes =
            {
                UnityScene.StoryMode,
                UnityScene.ChallengeMode,
                UnityScene.StageEditMode,
                UnityScene.QrMode
            };

            for (int i = 0; i < sprites.Length; i++)
            {
                var ui = new UIBuilder();
                ui.SetSize(450, 600);

                builder = new ButtonBuilder();
                builder.SetImage(sprites[i]);
                builder.SetSize(450, 450);
                builder.SetPosition(0, 40f);
                // Copied into a loop-local variable so each button's closure keeps its own scene
                // rather than sharing the loop index.
                var scene = scenes[i];
                builder.SetAction(() =>
                {
                    SceneLoader.Instance.LoadScene(scene);
                });
                ui.SetChild(builder);

                var image = new ImageBuilder(titles[i]);
                image.SetSizeBySprite();
                image.SetPosition(0, -250f);

                ui.SetChild(image);

                topUi.AppendBuilder(ui);
            }

            // The shown scroller goes into the pool so ExitTop removes it.
            releasePool.Add(topUi.Show());

        }

        /// <summary>
        /// ホームフッターを作る.
        /// </summary>
        void SetHomeFooter(ref GameObject go)
        {
            // The guard keeps the footer from being built twice when the field already holds one.
            if (go != null)
            {
                return;
            }
            go = CreateHomeFooter();
        }

        /// <summary>
        /// ホームフッターを作る.
        /// </summary>
        GameObject CreateHomeFooter()
        {
            var footer = UIUtil.CreateEmpty("footer");
            string[] sprites =
            {
                "2d/image/system/icon_home",
                "2d/image/system/icon_shop",
                "2d/image/system/icon_collection",
                "2d/image/system/icon_album",
                "2d/image/system/icon_menu"
            };
            // The order must match sprites: home, shop, collection, album, menu. The fields are
            // read now, so each state must already exist.
            var states = new State[]{ topState, shopState, collectionState, albumState, menuState };
            // The count of 5 must equal the length of both arrays above.
            for (int i = 0; i < 5; i++)
            {
                var builder = new ButtonBuilder();
                builder.SetImage(sprites[i]);
                builder.SetPivot(0.5f, 0f);
                builder.SetParent(footer);
                // The anchor x spreads the five buttons evenly: (i + 0.5) * 0.2 gives 0.1, 0.3,
                // 0.5, 0.7 and 0.9 of the width. The pivot at the bottom edge keeps each button 10
                // above the bottom.
                builder.SetAnchor((i + 0.5f) * 0.2f, 0f);
                builder.SetSizeBySprite();
                builder.SetPosition(0, 10f);
                var state = states[i];
                builder.SetAction(() =>
                {
                    // this.states names the manager field, because the local array above shares
                    // the name states.
                    this.states.Change(state);
                });
                // The footer buttons are not added to releasePool, so state exits leave them in
                // place.
                builder.Show();
            }
            return footer;
        }

        /// <summary>
        /// TOP状態の更新.
        /// </summary>
        void UpdateTop()
        {

        }

        /// <summary>
        /// TOP状態の退場.
        /// </summary>
        void ExitTop()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// SHOP状態の入場.
        /// </summary>
        void EnterShop()
        {
            // The title, banner, game button and coin-shop button all go into releasePool, so
            // ExitShop removes every one of them.
            var title = UIUtil.CreateModeTitle("2d/image/system/title_shop");
            releasePool.Add(title);

            var image = new ImageBuilder("2d/image/system/shop_tsundecube_title");
            image.SetSizeBySprite();
            image.SetPosition(0, 280f);
            releasePool.Add(image.Show());

            var builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/mode_tsundecube");
            builder.SetSize(450, 450);
            builder.SetAction(() =>
            {
                SceneLoader.Instance.LoadScene(UnityScene.ShopGame);
            });
            releasePool.Add(builder.Show());

            builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/shop_coin_title");
            builder.SetSizeBySprite();
            builder.SetPosition(0, -290f);
            builder.SetAction(() =>
            {
                // The coin shop is entered through the manager, so its back button can return here
                // with states.Back.
                states.Change(coinshopState);
            });
            releasePool.Add(builder.Show());
        }

        /// <summary>
        /// SHOP状態の更新.
        /// </summary>
        void UpdateShop()
        {
            
        }

        /// <summary>
        /// SHOP状態の退場.
        /// </summary>
        void ExitShop()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// COINSHOP状態の入場.
        /// </summary>
        void EnterCoinshop()
        {
            var title = UIUtil.CreateModeTitle("2d/image/system/title_shop");
            releasePool.Add(title);

            // The purchase button list comes from IapUtil, centred 60 above the middle.
            var list = IapUtil.CreateIapButtonList(new Vector2(0, 60));
            releasePool.Add(list);

            // 戻るボタン
            var builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/icon_modoru");
            builder.SetOrigin(TextAnchor.MiddleLeft);
            // The back button is placed by its left edge at x 20 on the bottom row at y -290, the
            // same row as the Tokushou button at x 145.
            builder.SetPosition(20, -290f);
            builder.SetAction(() =>
            {
                this.states.Back();
            });
            builder.SetSizeBySprite();
            releasePool.Add(builder.Show());

            // 特定商取引のボタン
            builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/tokuteishotorihiki");
            builder.SetSizeBySprite();
            builder.SetAction(() =>
            {
                // While this view is showing, Escape in Update closes it before any other
                // handling.
                Tokushou.Instance.Show();
            });
            builder.SetPosition(145, -290);
            releasePool.Add(builder.Show());
        }

        /// <summary>
        /// COINSHOP状態の更新.
        /// </summary>
        void UpdateCoinshop()
        {
        }

        /// <summary>
        /// COINSHOP状態の退場.
        /// </summary>
        void ExitCoinshop()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// COLLECTION状態の入場.
        /// </summary>
        void EnterCollection()
        {
            var title = UIUtil.CreateModeTitle("2d/image/system/title_collection");
            releasePool.Add(title);

            // Slots are indexed by collection type, so CollectionLoader.types must hold values
            // from 0 to 2 for the three tabs.
            cb = new CollectionBuilder[3];

            var builder = new TogglemenuBuilder();
            builder.SetName("Collection");

            string[] bgs =
            {
                "2d/image/system/window_collection01",
                "2d/image/system/window_collection02",
                "2d/image/system/window_collection03"
            };
            string[] titles =
            {
                "2d/image/system/collection_character_tab",
                "2d/image/system/collection_cube_tab",
                "2d/image/system/collection_sticker_tab"
            };

            for (int i = 0; i < 3; i++)
            {
                var type = CollectionLoader.types[i];

                var icon = new ImageBuilder(titles[i]);
                icon.SetSizeBySprite();
                icon.SetPivot(0.5f, 1f);
                // Tab icons sit at x -160, 0 and 160 for i = 0, 1 and 2, each hanging from its top
                // edge at y -236.
                icon.SetPosition(160*(i-1), -236);

                // タブの中身を作る
                var ids = OdsData.GetItemIds(type);
                // Tab content: a list over every item id of this type, built from
                // CollectionLoader.Instance.Sample and sized 600x560 over its tab background.
                var charList = new HeavyListBuilder<CollectionContent, int>(CollectionLoader.Instance.Sample, 3, ids);
                charList.SetSize(600, 560);
                charList.SetScrollerRect(10, -15, 520, 530);
                charList.SetPadding(10, 30, 5, 5);
                charList.SetBarSize(50);
                charList.SetUiSize(145, 140);
                charList.SetPosition(0, 30);
                charList.SetBgImage(bgs[i]);
                charList.SetUiSpacing(20, 10);
                charList.SetName(string.Format("List_{0}", i));

                // A separate scroller for this type that collects detail builders. Its builder
                // count is the found total that the tab label shows.
                cb[type] = new CollectionBuilder(0);
                cb[type].SetSize(540, 570);
                cb[type].DisableBg(true);
                cb[type].SetUiSpacing(50);
                cb[type].InfinityScroll(true);
                cb[type].SetEventTrigger(true);

                for (int j = 0; j < ids.Length; j++)
                {
                    // Only ids the save marks as collected are appended, so GetBuilderCount equals
                    // the number found. For example, 12 collected ids out of 40 gives a count of
                    // 12.
                    if (SaveUtil.IsCollection(ids[j]))
                    {
                        cb[type].AppendBuilder(CollectionLoader.details[ids[j]]);
                    }
                }

                // Declared inside the loop so each tab's callback keeps its own counter. It stays
                // null until that tab is first activated.
                NumberImageController nc = null;

                builder.AppendToggle(icon, active =>
                {
                    if (active)
                    {
                        // Deferred to end of frame because collection is only assigned after
                        // builder.Show returns, and the toggled list must already exist before its
                        // ScrollController can be searched for.
                        RxUtil.DoEndOfFrame(() =>
                        {
                            if (nc == null)
                            {
                                // コレクション数を示すテキストを作る
                                var tf = collection.GetComponentInChildren<ScrollController>().transform.parent;
                                var et = new TextBuilder("発見数        /       ");
                                et.SetParent(tf);
                                et.ResizeForPreffedSize();
                                et.SetPosition(0, 300);
                                et.SetOrigin(TextAnchor.MiddleRight);
                                et.SetFontSize(40);
                                et.Show();
                                // The found count uses three digits at x -105, and the type's
                                // total uses three digits at x 0. Both are right-aligned at y 300
                                // against the text label.
                                var ng = new NumberImageBuilder(3, cb[type].GetBuilderCount());
                                ng.SetParent(tf);
                                ng.SetSize(75, 40);
                                ng.SetOrigin(TextAnchor.MiddleRight);
                                ng.SetPosition(-105, 300);
                                // Only the found-count controller is kept, because the total never
                                // changes while this state is open.
                                nc = ng.Show<NumberImageController>();
                                ng = new NumberImageBuilder(3, OdsData.GetItemCount(type));
                                ng.SetParent(tf);
                                ng.SetSize(75, 40);
                                ng.SetOrigin(TextAnchor.MiddleRight);
                                ng.SetPosition(0, 300);
                                ng.Show();
                            }
                            else
                            {
                                // Later activations of the tab only refresh the found count; the
                                // label and total are built once per tab per entry.
                                nc.Number = cb[type].GetBuilderCount();
                            }
                        });
                    }

                }, charList);
            }

            // The toggle menu root is stored so the tab callbacks can search under it, and pooled
            // so ExitCollection removes it.
            collection = builder.Show<Transform>();

            releasePool.Add(collection);

        }

        /// <summary>
        /// COLLECTION状態の更新.
        /// </summary>
        void UpdateCollection()
        {
        }

        /// <summary>
        /// COLLECTION状態の退場.
        /// </summary>
        void ExitCollection()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// ALBUM状態の入場.
        /// </summary>
        void EnterAlbum()
        {
            // The title and album UI both go into releasePool so ExitAlbum removes them.
            var title = UIUtil.CreateModeTitle("2d/image/system/title_album");
            releasePool.Add(title);

            var album = UIUtil.CreateAlbumUi();
            releasePool.Add(album);
        }

        /// <summary>
        /// ALBUM状態の更新.
        /// </summary>
        void UpdateAlbum()
        {

        }

        /// <summary>
        /// ALBUM状態の退場.
        /// </summary>
        void ExitAlbum()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// MENU状態の入場.
        /// </summary>
        void EnterMenu()
        {
            var title = UIUtil.CreateModeTitle("2d/image/system/title_menu");
            releasePool.Add(title);

            // Single-column grid of three icon buttons, 40 apart vertically and placed 75 above
            // the centre.
            var ui = new GridListBuilder(1);
            ui.SetSize(226, 415);
            ui.JustFitSize(true);
            ui.SetPosition(0, 75);
            ui.DisableBg(true);
            ui.SetUiSpacing(0, 40);
            
            ui.AppendButton("2d/image/system/icon_riyokiyaku", null, () =>
            {
                // The panel is not added to releasePool, so leaving the menu state does not remove
                // it.
                var panel = new PanelBuilder();
                panel.WillDestroyOnClick();
                panel.ShowCloseButton();
                var go = panel.Show();
                var image = new ImageBuilder("2d/image/system/kiyaku");
                image.SetSizeBySprite();
                image.SetParent(go);
                image.SetPosition(0, 350);
                image.Show();

                var list = new VerticalListBuilder();
                list.SetSize(600, 500);
                list.SetParent(go);
                list.SetBgImage("2d/image/system/window_info");
                list.SetBarSize(50);
                list.SetScrollerRect(20f, -20f, 510, 460);
                list.SetEventTrigger(true);

                var text = new TextBuilder();
                // Width 500 with height 0, then resized to the preferred size so that the full
                // Kiyaku.Text fits and the list scrolls over it.
                text.SetSize(500f, 0f);
                text.SetFontSize(20);
                text.SetText(Kiyaku.Text);
                text.ResizeForPreffedSize();

                list.AppendBuilder(text);

                list.Show();
            });

            ui.AppendButton("2d/image/system/icon_help", null, () =>
            {
                // Help is a state of its own, and its back button returns here through
                // states.Back.
                states.Change(helpState);
            });

            ui.AppendButton("2d/image/system/icon_option_l", null, () =>
            {
                // The option UI is created outside releasePool, so it is not tied to the menu
                // state.
                UIUtil.CreateOptionUi(true);
            });

            var obj = ui.Show();
            releasePool.Add(obj);

            // 外部リンクのボタンを作る
            Dictionary<string, string> urls = new Dictionary<string, string>();

            urls.Add("2d/image/system/icon_hkw", "http://world.partner-games.example/jp.htm");
            urls.Add("2d/image/system/icon_magic", "https://play.google.com/store/apps/details?id=com.example.puzzleapp&hl=ja");
            urls.Add("2d/image/system/icon_sw", "https://shop.partner-apps.example/other_app/");

            if (urls.Count != 0)
            {
                var layout = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
                layout.SetCellSize(150, 150);
                layout.SetControlChildSize(true, true);
                // The width fits the buttons exactly: each 150 cell plus a 15 gap gives 165 * n -
                // 15, which is 480 for three links.
                layout.SetSize(165 * urls.Count - 15, 150);
                layout.SetSpace(15f);
                layout.SetPosition(0, -250);

                foreach (KeyValuePair<string, string> pair in urls)
                {
                    var button = new ButtonBuilder();
                    button.SetImage(pair.Key);
                    button.SetAction(() =>
                    {
                        // pair is the foreach variable, which is fresh on each iteration, so each
                        // button opens its own link.
                        Application.OpenURL(pair.Value);
                    });
                    layout.SetChild(button);
                }

                releasePool.Add(layout.Show());
            }
            else
            {
                obj.transform.localPosition = Vector2.zero;
            }
        }

        /// <summary>
        /// MENU状態の更新.
        /// </summary>
        void UpdateMenu()
        {

        }

        /// <summary>
        /// MENU状態の退場.
        /// </summary>
        void ExitMenu()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// HELP状態の入場.
        /// </summary>
        void EnterHelp()
        {
            var title = UIUtil.CreateModeTitle("2d/image/system/title_help");
            releasePool.Add(title);

            // Outer scroll list that holds one accordion per top-level help section.
            var listP = new VerticalListBuilder();
            listP.SetBgImage("2d/image/system/window_help");
            listP.SetSize(600, 550);
            listP.SetPosition(0, 60);
            listP.SetBarSize(50);
            listP.SetUiSpacing(5);
            listP.SetScrollerRect(20, -20, 510, 510);

            // Rows are read in order. Type 0 opens a new top-level section, and type 3 opens a
            // nested section inside it that later rows fill until the next type 0. Types 1 and 2
            // add text or an image, and any other type adds a 30-high gap, each going into the
            // nested section if one is open or else into the top-level one.
            var ids = OdsData.GetHelpIds();

            LayoutGroupBuilder parentLayoutB = null;
            LayoutGroupBuilder childLayoutB = null;
            ButtonBuilder childListB;
            AccordionBuilder parentAccoB;
            AccordionBuilder childAccoB;

            for (int i = 0; i < ids.Length; i++)
            {
                var help = OdsData.GetHelp(ids[i]);
                
                switch (help.Type)
                {
                    case 0://親アコーディオンの作成
                        parentLayoutB = new LayoutGroupBuilder(LayoutGroupType.Vertical);
                        parentLayoutB.SetFitMode(ContentSizeFitter.FitMode.Unconstrained, ContentSizeFitter.FitMode.PreferredSize);
                        parentLayoutB.SetSize(500, 0);
                        parentLayoutB.SetSpace(5);
                        parentLayoutB.SetPadding(0, 0, 5, 35);

                        // Reset so that rows after a new heading go into this section rather than
                        // the previous section's nested one.
                        childLayoutB = null;

                        childListB = new ButtonBuilder();
                        childListB.SetImage("2d/image/system/window_help");
                        childListB.SetLabel(help.Contents, false);
                        childListB.SetFontSize(35);

                        // The heading button and body layout form one accordion with a 1 second
                        // animation. The body's height follows its content through the
                        // PreferredSize fit mode.
                        parentAccoB = new AccordionBuilder(childListB, parentLayoutB);
                        parentAccoB.SetSize(500, 120);
                        parentAccoB.SetAnimation(1f);

                        listP.AppendBuilder(parentAccoB);

                        break;
                    case 1://親アコーディオン直下のテキストの作成
                        var childTextB = new TextBuilder(help.Contents);
                        childTextB.SetFontSize(30);
                        childTextB.SetWordWrap(HorizontalWrapMode.Wrap);
                        childTextB.SetOrigin(TextAnchor.LowerLeft);
                        childTextB.SetSize(500, 0);
                        // Width is fixed at 500 and the height comes from the wrapped text's
                        // preferred size.
                        childTextB.ResizeForPreffedSize();
                        if (childLayoutB != null)
                        {
                            childLayoutB.SetChild(childTextB);
                        }
                        else
                        {
                            parentLayoutB.SetChild(childTextB);
                        }

                        break;
                    case 2://親アコーディオン直下の画像の作成
                        var childImageB = new ImageBuilder(help.Contents);
                        childImageB.SetSizeBySprite();
                        // The image does not take raycasts, so touches pass through it to the
                        // list.
                        childImageB.NonRaycastTarget();
                        if (childLayoutB != null)
                        {
                            childLayoutB.SetChild(childImageB);
                        }
                        else
                        {
                            parentLayoutB.SetChild(childImageB);
                        }
                        break;
                    case 3://子アコーディオンの作成
                        childListB = new ButtonBuilder();
                        childListB.SetImage("2d/image/system/window_geme");
                        childListB.SetLabel(help.Contents, false);
                        childListB.SetFontSize(30);
                        childLayoutB = new LayoutGroupBuilder(LayoutGroupType.Vertical);
                        childLayoutB.SetFitMode(ContentSizeFitter.FitMode.Unconstrained, ContentSizeFitter.FitMode.PreferredSize);
                        childLayoutB.SetSize(500, 0);
                        childLayoutB.SetSpace(5);
                        childLayoutB.SetPadding(0, 0, 5, 0);

                        childAccoB = new AccordionBuilder(childListB, childLayoutB);
                        childAccoB.SetSize(500, 80);
                        childAccoB.SetAnimation(0.5f);
                        
                        // The nested accordion, which is 80 high with a 0.5 second animation, goes
                        // into the current top-level section's body.
                        parentLayoutB.SetChild(childAccoB);

                        break;
                    default:
                        var spaceB = new UIBuilder();
                        spaceB.SetSize(500, 30);

                        if (childLayoutB != null)
                        {
                            childLayoutB.SetChild(spaceB);
                        }
                        else
                        {
                            parentLayoutB.SetChild(spaceB);
                        }

                        break;
                }
            }

            // Only the outer list goes into the pool; the sections are appended into it.
            releasePool.Add(listP.Show());

            // 戻るボタン
            var builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/icon_modoru");
            builder.SetSizeBySprite();
            builder.SetOrigin(TextAnchor.MiddleLeft);
            // Same bottom-left back button as the coin shop, returning to the previous state.
            builder.SetPosition(10, -290);
            builder.SetAction(() =>
            {
                this.states.Back();
            });

            releasePool.Add(builder.Show());
        }

        /// <summary>
        /// HELP状態の更新.
        /// </summary>
        void UpdateHelp()
        {

        }

        /// <summary>
        /// HELP状態の退場.
        /// </summary>
        void ExitHelp()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// グローバル状態を初期化.
        /// </summary>
        void InitStates()
        {
            // Each State receives its Enter, Update and Exit methods in its setup callback.
            topState = new State(s =>
                {
                    s.SetHandlers(EnterTop, UpdateTop, ExitTop);
                });
            shopState = new State(s =>
                {
                    s.SetHandlers(EnterShop, UpdateShop, ExitShop);
                });
            coinshopState = new State(s =>
                {
                    s.SetHandlers(EnterCoinshop, UpdateCoinshop, ExitCoinshop);
                });
            collectionState = new State(s =>
                {
                    s.SetHandlers(EnterCollection, UpdateCollection, ExitCollection);
                });
            albumState = new State(s =>
                {
                    s.SetHandlers(EnterAlbum, UpdateAlbum, ExitAlbum);
                });
            menuState = new State(s =>
                {
                    s.SetHandlers(EnterMenu, UpdateMenu, ExitMenu);
                });
            helpState = new State(s =>
                {
                    s.SetHandlers(EnterHelp, UpdateHelp, ExitHelp);
                });

            // Returning from the shop game starts on the shop screen; any other previous scene
            // starts on the top screen.
            if (GameStatus.previousSceneName == UnityScene.ShopGame.ToString())
            {
                states = new StateManager(shopState);
            }
            else
            {
                states = new StateManager(topState);
            }
            
        }
    }
}
