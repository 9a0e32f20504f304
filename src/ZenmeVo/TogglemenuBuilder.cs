/*
 * Builds a tab-like menu: each appended ImageBuilder becomes a Toggle in one ToggleGroup, paired
 * by index with an optional target UIBuilder and an optional callback. The three lists stay the
 * same length because only AppendToggle adds to them, while the Set methods replace entries by
 * index. In Show, selecting a toggle brings its image to the front, builds its target the first
 * time and shows it, plays a sound once setup is over, and calls its callback; deselecting sends
 * the image back and hides the target. The first toggle starts selected.
 */
using System.Collections.Generic;
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenmeVo {
    public class TogglemenuBuilder : UIBuilder {
        private List<ImageBuilder> toggles; //　ボタンを管理
        private List<UIBuilder> targets;
        private List<UnityEngine.Events.UnityAction<bool>> actions;

        /// <summary>
        /// Shared by every instance without its own soundId; setting it to null silences those
        /// menus.
        /// </summary>
        private static string defaultSoundId = "sound/se_kettei";
        private string soundId;

        public TogglemenuBuilder() : base(null) {
            Init(null);

            toggles = new List<ImageBuilder>();
            actions = new List<UnityEngine.Events.UnityAction<bool>>();
            targets = new List<UIBuilder>();
        }

        public void AppendToggle(ImageBuilder toggle, UnityEngine.Events.UnityAction<bool> action, UIBuilder target = null) {
            toggles.Add(toggle);
            actions.Add(action);
            targets.Add(target);
        }

        public void AppendToggle(string toggleImage, Vector2 position, UnityEngine.Events.UnityAction<bool> action, UIBuilder target = null) {
            var ib = new ImageBuilder(toggleImage);
            ib.SetSizeBySprite();
            ib.SetPosition(position);
            AppendToggle(ib, action, target);
        }

        public void AppendToggle(string toggleImage, UnityEngine.Events.UnityAction<bool> action, UIBuilder target = null) {
            AppendToggle(toggleImage, Vector2.zero, action, target);
        }

        public void AppendToggle(ImageBuilder toggle, UIBuilder target = null) {
            AppendToggle(toggle, null, target);
        }

        public void AppendToggle(string toggleImage, Vector2 position, UIBuilder target = null) {
            AppendToggle(toggleImage, position, null, target);
        }

        public void AppendToggle(string toggleImage, UIBuilder target = null) {
            AppendToggle(toggleImage, Vector2.zero, null, target);
        }

        /// <summary>
        /// The index must already exist from AppendToggle, or the list indexer throws; the same
        /// holds for SetAction and SetTarget.
        /// </summary>
        public void SetToggle(int index, ImageBuilder toggle) {
            toggles[index] = toggle;
        }

        public void SetToggle(int index, string toggleImage, Vector2 position) {
            var ib = new ImageBuilder(toggleImage);
            ib.SetSizeBySprite();
            ib.SetPosition(position);
            toggles[index] = ib;
        }

        public void SetToggle(int index, string toggleImage) {
            SetToggle(index, toggleImage, Vector2.zero);
        }

        public void SetAction(int index, UnityEngine.Events.UnityAction<bool> action) {
            actions[index] = action;
        }

        public void SetTarget(int index, UIBuilder target) {
            targets[index] = target;
        }

        public void SetSound(string soundId) {
            this.soundId = soundId;
        }

        public static void SetDefaultSound(string soundId) {
            defaultSoundId = soundId;
        }

        public override GameObject Show() {
            base.Show();
            var toggleroup = go.AddComponent<ToggleGroup>();
            var tf = go.transform;

            // Captured by every listener; since it becomes true only after the loop, selections
            // made during setup play no sound.
            var initialized = false;
            for (var i = 0; i < toggles.Count; i++) {
                // A per-iteration copy, because every lambda would otherwise share i and see its
                // final value.
                var tab = i;

                toggles[i].SetParent(go);
                var button = toggles[i].Show<Transform>();
                // Unselected images sit first among siblings, so the selected one, moved last,
                // draws on top.
                button.SetAsFirstSibling();
                // Per-toggle cache: the target is built on first selection and afterwards only
                // shown or hidden.
                GameObject targetObj = null;

                var toggle = button.gameObject.AddComponent<Toggle>();
                toggle.transition = Selectable.Transition.None;
                toggle.group = toggleroup;
                toggle.onValueChanged.AddListener(active => {
                    if (active){
                        if (targets[tab] != null && targetObj == null) {
                            // The target is parented to the menu object before its first Show.
                            targets[tab].SetParent(tf);
                            targetObj = targets[tab].Show();
                        }
                        button.SetAsLastSibling();

                        if (initialized) {
                            if (soundId != null) {
                                Singleton<SoundManager>.Instance.PlaySe(soundId, 0f, false);
                            }
                            else if (defaultSoundId != null) {
                                Singleton<SoundManager>.Instance.PlaySe(defaultSoundId, 0f, false);
                            }
                        }
                    }
                    else{
                        button.SetAsFirstSibling();
                    }

                    if (targetObj != null) targetObj.SetActive(active);

                    if (actions[tab] != null) actions[tab](active);
                });

                // Only the first toggle is switched on; if that changes its state, its listener
                // runs before initialized is set, so the opening tab shows its target without a
                // sound.
                toggle.isOn = (i == 0);
            }
            initialized = true;

            return go;
        }
    }
}
