/*
 * Builds an on-screen sound test panel with three rows, for sound effects, BGM and ME. Each row
 * shows the currently chosen sound name above a picker button, a Play button and a Stop button.
 * Start creates a StateManager with one state whose enter handler, Enter0, builds the panel, and
 * Update forwards each frame to that manager. The chosen names live in locals of InitUi0 that the
 * button callbacks and label watchers all capture. A pick written by one closure is therefore what
 * the Play button and the label read afterwards.
 */
using UnityEngine;
using com.valmeto.lib.core;
using UnityEngine.UI;
using UniRx;

using ZenmeVo;

using UnityEngine.Events;

namespace ZenmeVo
{
    public class TestSound : MonoBehaviour
    {
        /// <summary>
        /// Created in Start through InitStates; Unity runs Start before the first Update, so the
        /// forward in Update always has a manager to call.
        /// </summary>
        StateManager states;

        void Start()
        {
            InitStates();
        }

        void Update()
        {
            states.Update();
        }

        void OnGUI()
        {
            LinearLayoutDrawer ld = LinearLayoutDrawer.Create();
            ld.Draw();
        }

        void Enter0()
        {
            InitUi0();
        }

        void InitUi0()
        {
            // These three locals are captured by the closures below, so they outlive this method;
            // the list callbacks overwrite them, and the Play buttons and label watchers read the
            // latest value.
            string currentSe = "path/to/se";
            string currentBgm = "path/to/bgm";
            string currentMe = "path/to/me";

            // Called on the ButtonBuilder type before bb exists, so these settings sit outside any
            // one builder instance.
            ButtonBuilder.SetDefaultSize(100, 100);
            ButtonBuilder.SetDefaultSoundId(null);

            // Root column anchored to the upper right, 10 units in and 130 down; every label and
            // button row below is parented to it, and preferred-size fitting lets it grow with its
            // children.
            LayoutGroupBuilder lgb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            lgb.SetPosition(-10, -130);
            lgb.SetSpace(5.0f);
            lgb.SetOrigin(TextAnchor.UpperRight);
            lgb.SetChildAlignment(TextAnchor.UpperRight);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject parent = lgb.Show();

            // One builder makes all nine buttons: only parent, label and action change between
            // Show calls, so any other setting carries over from button to button.
            ButtonBuilder bb = new ButtonBuilder();
            bb.SetParent(parent);

            {
                TextBuilder tb = new TextBuilder(null);
                tb.SetColor(Color.white);
                tb.SetFontSize(32);
                tb.SetAlinment(TextAnchor.MiddleRight);
                tb.SetParent(parent);
                Text text = tb.Show<Text>();

                // UniRx polls the selector once per Update frame and pushes only when the string
                // differs from the last one, so the label follows currentSe after a list pick; the
                // first value is pushed at once, so the label starts with the initial path.
                text.gameObject.ObserveEveryValueChanged(_ =>
                    {
                        return currentSe;
                    }, FrameCountType.Update)
                    .Subscribe(_ =>
                    {
                        text.text = currentSe;
                    });
            }

            // Each sound type gets its own horizontal row, so its three buttons sit side by side
            // under its label inside the vertical column.
            lgb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            lgb.SetParent(parent);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject empty = lgb.Show();

            // Moving bb to the new row is what places the next three buttons there instead of
            // directly in the column.
            bb.SetParent(empty);
            bb.SetLabel("SE", false);
            bb.SetAction(delegate
                {
                    // The picker callback receives an index and a name; only the name is kept, and
                    // it is played at once, so choosing also previews it.
                    UIUtil.OpenSeList((i, s) =>
                        {
                            currentSe = s;
                            Singleton<SoundManager>.Instance.PlaySe(currentSe, 0.0f, false);
                        }, false);
                });
            bb.Show();

            bb.SetLabel("Play", false);
            bb.SetAction(() =>
                {
                    Singleton<SoundManager>.Instance.PlaySe(currentSe, 0.0f, false);
                });
            bb.Show();

            bb.SetLabel("Stop", false);
            bb.SetAction(() =>
                {
                    Singleton<SoundManager>.Instance.StopSe();
                });
            bb.Show();

            
            {
                TextBuilder tb = new TextBuilder(null);
                tb.SetColor(Color.white);
                tb.SetFontSize(32);
                tb.SetAlinment(TextAnchor.MiddleRight);
                tb.SetParent(parent);
                Text text = tb.Show<Text>();

                text.gameObject.ObserveEveryValueChanged(_ =>
                    {
                        return currentBgm;
                    }, FrameCountType.Update)
                    .Subscribe(_ =>
                    {
                        text.text = currentBgm;
                    });
            }

            lgb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            lgb.SetParent(parent);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            empty = lgb.Show();

            bb.SetParent(empty);
            bb.SetLabel("BGM", false);
            bb.SetAction(delegate
                {
                    UIUtil.OpenBgmList((i, s) =>
                        {
                        // Picking a BGM replaces currentBgm and starts it immediately with the
                        // same call that the Play button repeats.
                        currentBgm = s;
                        Singleton<SoundManager>.Instance.PlayBgm(currentBgm, true);
                        }, false);
                });
            bb.Show();

            bb.SetLabel("Play", false);
            bb.SetAction(() =>
                {
                Singleton<SoundManager>.Instance.PlayBgm(currentBgm, true);
                });
            bb.Show();

            bb.SetLabel("Stop", false);
            bb.SetAction(() =>
                {
                    Singleton<SoundManager>.Instance.StopBgm();
                });
            bb.Show();

            {
                TextBuilder tb = new TextBuilder(null);
                tb.SetColor(Color.white);
                tb.SetFontSize(32);
                tb.SetAlinment(TextAnchor.MiddleRight);
                tb.SetParent(parent);
                Text text = tb.Show<Text>();

                text.gameObject.ObserveEveryValueChanged(_ =>
                    {
                        return currentMe;
                    }, FrameCountType.Update)
                    .Subscribe(_ =>
                    {
                        text.text = currentMe;
                    });
            }

            lgb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            lgb.SetParent(parent);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            empty = lgb.Show();

            bb.SetParent(empty);
            bb.SetLabel("ME", false);
            bb.SetAction(delegate
                {
                    // The ME picker reuses the SE list, so ME names come from the same entries as
                    // SE names.
                    UIUtil.OpenSeList((i, s) =>
                    {
                        currentMe = s;
                        Singleton<SoundManager>.Instance.PlayMe(currentMe);
                    }, false);
                });
            bb.Show();

            bb.SetLabel("Play", false);
            bb.SetAction(() =>
                {
                    Singleton<SoundManager>.Instance.PlayMe(currentMe);
                });
            bb.Show();

            bb.SetLabel("Stop", false);
            bb.SetAction(() =>
                {
                    Singleton<SoundManager>.Instance.StopMe();
                });
            bb.Show();

            UIUtil.CreateOptionButton(null, null);
        }

        void Update0()
        {
        }

        void Exit0()
        {
        }

        void InitStates()
        {
            // One state whose handlers are Enter0, Update0 and Exit0; Update0 and Exit0 are empty,
            // so all the work is done by Enter0 building the UI.
            var s0 = new State(s =>
                {
                    s.SetHandlers(
                    Enter0,
                    Update0,
                    Exit0
                    );
                });

            states = new StateManager(s0);
        }
    }
}
