/*
 * Builds a panel from a dimming prefab, by default a half-transparent black panel under the main
 * canvas. Show tints its Image, or clears it when invisible, and can add a close button that
 * shares the panel's action. It also hooks the panel's Button so a click runs the action and, when
 * asked, plays a cancel sound and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using com.valmeto.lib.core;

namespace ZenmeVo
{

    public class PanelBuilder : UIBuilder
    {
        /// <summary>
        /// Only the parameterless constructor applies this color. A panel built from a prefab
        /// starts with an all-zero, fully transparent color unless SetColor is called.
        /// </summary>
        public static readonly Color DefaultColor = new Color(0f, 0f, 0f, 0.5f);

        UnityAction action;
        bool willDestroyOnClick;
        Color color;
        string closeButtonName;
        bool enableImage = true;

        public PanelBuilder() : base()
        {
            Init();
            SetColor(DefaultColor);
        }
        public PanelBuilder(GameObject prefab) : base()
        {
            Init(prefab);
        }

        public void WillDestroyOnClick(bool destroy = true)
        {
            willDestroyOnClick = destroy;
        }

        public void SetColor(Color color)
        {
            this.color = color;
        }

        public void SetInvisible()
        {
            enableImage = false;
        }

        public PanelBuilder SetAction(UnityAction action)
        {
            this.action = action;
            return this;
        }

        // UIBuilder setter that chains call, returning this builder so the chain can go on.
        public new PanelBuilder SetName(string s) { base.SetName(s); return this; }

        public void ShowCloseButton( bool show=true)
        {
            // true uses a built-in close icon name. false clears the name, so no close button is
            // made.
            closeButtonName = show ? "2d/image/system/icon_close" : null;
        }

        public void ShowCloseButton(string buttonName)
        {
            closeButtonName = buttonName;
        }

        public override GameObject Show()
        {
            if (prefab == null)
            {
                prefab = ResourceManager.GetPrefab("prefabs/ui/BlackPanel");
                if (prefab == null)
                {
                    return null;
                }
            }
            if (parent == null)
            {
                parent = Util.GetMainCanvas(true).transform;
                if (parent == null)
                {
                    return null;
                }
            }
            base.Show();
            // Image and Button are used without null checks, so the prefab must have both.
            var image = go.GetComponent<Image>();
            if (enableImage)
            {
                image.color = color;
            }
            else
            { 
                image.color = Color.clear;
            }

            if( ! string.IsNullOrEmpty(closeButtonName))
            {
                UIUtil.CreateCloseButton(go, closeButtonName, action);
            }

            var button = go.GetComponent<Button>();
            // The delegate reads the builder's fields at click time, so an action or destroy flag
            // set after Show still takes effect.
            button.onClick.AddListener(
                delegate ()
                {
                    if( action != null )
                    {
                        action();
                    }
                    if (willDestroyOnClick)
                    {
                        Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel", 0f, false);
                        GameObject.Destroy(go);
                    }
                }
            );
            return go;
        }
    }
}
