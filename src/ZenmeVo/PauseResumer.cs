/*
 * Runs an on-screen countdown that ends a pause. Start builds a panel with centred white text
 * bound to count, plus a looping timer. Each time the timer reports a tick, Update replaces count
 * with Util.Dec(count). Once count reaches 0 or below, Update calls Pauser.Resume and destroys the
 * panel and this object. Get finds or creates the single tagged instance and sets its count.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
namespace ZenmeVo {
    public class PauseResumer : MonoBehaviour {
        GameObject panel;
        Timer timer;
        int count = 3;
        public int Count {
            get {
                return this.count;
            }
            set {
                this.count = value;
            }
        }
        void Awake() {
        }
        void Start() {
            timer = Timer.CreateSystemRealTimeLoop(1);
            InitUi();
        }
        void InitUi() {
            var panelBuilder = new PanelBuilder();
            this.panel = panelBuilder.Show();
            var tb = new TextBuilder();
            tb.SetParent(this.panel);
            tb.SetFontSize(64);
            tb.SetAlinment(TextAnchor.MiddleCenter);
            tb.SetColor(UnityEngine.Color.white);
            var t = tb.Show<Text>();
            // The text changes whenever count changes, so setting Count or calling Get updates the
            // display.
            t.ObserveEveryValueChanged(_ => count).Subscribe(_ => {
                t.text = count.ToString();
            });
        }
        void Update() {
            if(timer.Update()) {
                count = Util.Dec(count);
                if(count <= 0) {
                    Pauser.Resume();
                    Dispose();
                }
            }
        }
        void Dispose() {
            timer.Pause();
            Destroy(panel);
            Destroy(gameObject);
        }
        /// <summary>
        /// The action runs when this object is destroyed, which Dispose causes. A null action is
        /// ignored.
        /// </summary>
        public void SetOnDispose(UnityAction action) {
            if(action == null) {
                return;
            }
            this.gameObject.OnDestroyAsObservable().Subscribe(_ => {
                action();
            });
        }
        /// <summary>
        /// Get overwrites count on any instance it finds, so calling it while a countdown runs
        /// restarts that countdown.
        /// </summary>
        public static PauseResumer Get(bool doCreate = true, int _count = 3) {
            var obj = GameObject.FindGameObjectWithTag("PauseResumer");
            if(obj == null) {
                if(doCreate) {
                    var prefab = ResourceManager.GetPrefab("prefabs/PauseResumer");
                    obj = (GameObject)Instantiate(prefab);
                    // The recursive call does not create another instance, so it returns null if
                    // the prefab instance lacks the PauseResumer tag.
                    return Get(false, _count);
                }
                return null;
            } else {
                var r = obj.GetComponent<PauseResumer>();
                r.count = _count;
                return r;
            }
        }
    }
}
