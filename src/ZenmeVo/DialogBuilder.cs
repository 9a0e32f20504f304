/*
 * Builds a dialog from a background panel, a text window and zero to two buttons chosen by
 * DialogType. The setters only configure the PanelBuilder, WindowBuilder and button array. Show
 * creates the panel first and parents this builder to it. It then shows the window unless its size
 * was disabled, places and shows each button wired to destroy the panel on click, and finally
 * creates any added children. Cancel and destroy callbacks are attached only during Show.
 */
namespace ZenmeVo
{
    using UniRx;
    using UniRx.Triggers;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.Assertions;

    using Util = Utility;

    public class DialogBuilder : UIBuilder
    {
        /// <summary>
        /// OK and YES share index 0, and NO is 1. These index the button array in
        /// SetButtonListener.
        /// </summary>
        public const int OK = 0;
        public const int YES = 0;
        public const int NO = 1;

        public const int DefaultWindowWidth = 520;
        public const int DefaultWindowHeight = 210;

        private PanelBuilder pb;
        private WindowBuilder wb;
        private ButtonBuilder[] bbs;

        private DialogType type;
        private UnityAction onCancel, onDestroy;

        /// <summary>
        /// There is no prefab of its own, since Show returns the panel's object. With this
        /// constructor, bbs stays null until SetDialogType is called, so Show adds no buttons.
        /// </summary>
        public DialogBuilder() : base(null)
        {
            Init();
        }
        public DialogBuilder(DialogType type, bool willDestroyOnBgClick = true) : base(null)
        {
            Init();
            SetStylePattern(type, willDestroyOnBgClick);
        }
        private void Init()
        {

            pb = new PanelBuilder();
            wb = new WindowBuilder();
            SetWindowImage();
            SetWindowSize(DefaultWindowWidth, DefaultWindowHeight);
            SetWindowIcon(1);
        }
        public void SetWindowSize(int w = 520, int h = 210) => wb.SetSize(w, h);
        public void SetWindowImage(string imageId = "2d/image/system/window_info") => wb.SetImage(imageId);
        public void SetWindowIcon(int iconType = 1) => wb.SetIcon(iconType);
        /// <summary>
        /// A size of -1 by -1 makes Show skip the window, because Show only shows it when width or
        /// height is at least 0.
        /// </summary>
        public void DisableWindow() => wb.SetSize(-1, -1);

        public DialogBuilder SetText(string m) { wb.SetText(m); return this; }
        public void SetFontSize(int size) => wb.SetFontSize(size);
        public void SetFontColor(Color color) => wb.SetFontColor(color);
        public void SetTextOffset(float left, float top, float right, float bottom) => wb.SetTextOffset(left, top, right, bottom);
        public void SetTextPosition(float left, float top, float right, float bottom) { }

        public DialogBuilder SetBg(Color color, bool willDestroyOnClick = false)
        {
            pb.SetColor(color);
            pb.WillDestroyOnClick(willDestroyOnClick);
            return this;
        }
        public void DisableBg() => SetBg(Color.clear, false);
        /// <summary>
        /// Replaces the whole button array, so listeners set earlier through SetButtonListener are
        /// lost. Each new button starts with an empty action.
        /// </summary>
        public void SetDialogType(DialogType type)
        {
            this.type = type;
            switch (type)
            {
                case DialogType.NoButton:
                    bbs = new ButtonBuilder[0];
                    break;
                case DialogType.Ok:
                    // OKボタン
                    bbs = new ButtonBuilder[1];
                    bbs[0] = new ButtonBuilder();
                    bbs[0].SetImage("2d/image/system/icon_yes");
                    bbs[0].SetSizeBySprite();
                    bbs[0].SetAction(() => { });
                    break;
                case DialogType.YesNo:
                    bbs = new ButtonBuilder[2];
                    for (int i = 0; i < bbs.Length; i++)
                    {
                        bbs[i] = new ButtonBuilder();
                        bbs[i].SetAction(() => { });
                    }
                    bbs[0].SetImage("2d/image/system/icon_yes");
                    bbs[0].SetSizeBySprite();
                    bbs[1].SetImage("2d/image/system/icon_no");
                    bbs[1].SetSizeBySprite();
                    break;
                case DialogType.YesNo2:
                    bbs = new ButtonBuilder[2];
                    for (int i = 0; i < bbs.Length; i++)
                    {
                        bbs[i] = new ButtonBuilder();
                        bbs[i].SetAction(() => { });
                    }
                    bbs[0].SetImage("2d/image/system/doui_yes");
                    bbs[0].SetSizeBySprite();
                    bbs[1].SetImage("2d/image/system/doui_no");
                    bbs[1].SetSizeBySprite();
                    break;
            }
        }

        public void SetStylePattern(DialogType type, bool willDestroyOnBgClick)
        {
            // The bottom text offset of 40 is set before the background and buttons.
            SetTextOffset(0, 0, 0, 40);
            SetBg(PanelBuilder.DefaultColor, willDestroyOnBgClick);
            SetDialogType(type);

            switch (type)
            {
                case DialogType.NoButton:
                    break;
                case DialogType.Ok:
                    break;
                case DialogType.YesNo:
                    break;
                case DialogType.YesNo2:
                    break;
            }
        }

        /// <summary>
        /// buttonId is OK, YES or NO. An id past the array throws, and so does any call before a
        /// dialog type is set, because bbs is still null then.
        /// </summary>
        public DialogBuilder SetButtonListener(int buttonId, UnityAction act) { bbs[buttonId].SetAction(act); return this; }

        public DialogBuilder SetOnCancel(UnityAction action) { onCancel = action; return this; }

        public DialogBuilder SetOnDestroy(UnityAction action) { onDestroy = action; return this; }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new DialogBuilder SetName(string s) { base.SetName(s); return this; }
        public new DialogBuilder SetChild(UIBuilder child) { base.SetChild(child); return this; }
        public new DialogBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }

        public override GameObject Show()
        {
            // A background click on the panel runs onCancel.
            if (onCancel != null) pb.SetAction(onCancel);
            if (objectName != null)
            {
                // The name goes to the panel object, which is what Show returns.
                pb.SetName(objectName);
                SetName(null);
            }
            GameObject go = pb.Show();
            // onDestroy runs when the panel object is destroyed.
            if (onDestroy != null) go.OnDestroyAsObservable().Subscribe(_ => onDestroy()).AddTo(Util.GetMain());
            // The panel becomes this builder's parent before the window and buttons are shown.
            SetParent(go);

            // Either dimension being 0 or more is enough to show the window, and DisableWindow
            // sets both to -1.
            if (0 <= wb.GetWidth() || 0 <= wb.GetHeight())
            {
                var wgo = wb.Show();
                InitTransform(wgo);
            }

            if (bbs != null)
            {
                switch (type)
                {
                    case DialogType.Ok:
                        // Anchors are fractions of the parent: a single Ok button is centered
                        // across at 30% height, and YesNo buttons sit at 30% and 70% across.
                        bbs[0].SetAnchor(0.5f, 0.3f);
                        break;
                    case DialogType.YesNo:
                        bbs[0].SetAnchor(0.3f, 0.3f);
                        bbs[1].SetAnchor(0.7f, 0.3f);
                        break;
                    case DialogType.YesNo2:
                        bbs[0].SetAnchor(0.3f, 0.5f);
                        bbs[1].SetAnchor(0.7f, 0.5f);
                        // Moves this builder 280 down from any set position; for example, (0, 50)
                        // becomes (0, -230). This happens before the buttons are shown.
                        if (enablePosition) SetPosition(position.x, position.y - 280);
                        else SetPosition(0, -280);
                        break;
                }

                foreach (var bb in bbs)
                {
                    // Each button is told to destroy the panel object go on click, which closes
                    // the whole dialog.
                    bb.WillDestroyOnClick(go);
                    var bgo = bb.Show();
                    InitTransform(bgo);
                }
            }
            // Children added with SetChild are created last, after the window and buttons.
            CreateChildren(go);
            return go;
        }
    }
}
