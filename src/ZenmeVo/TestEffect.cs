/*
 * Previews effect prefabs one at a time from the path list UIUtil supplies, indexed by currentId.
 * Every load destroys the previous instance before instantiating the next one and starting its
 * ParticleSystem. On-screen buttons, a picker list and the P, R, J and K keys all lead into
 * LoadObject(int), which keeps currentId in step with the requested prefab. Prefabs on layer 9
 * also switch on a separate UI particle camera, which is torn down when that instance is
 * destroyed, and the zoom buttons move both cameras' orthographic sizes together.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
    /// <summary>
    /// エフェクトのプレハブを表示するテスト
    /// </summary>
    public class TestEffect : MonoBehaviour
    {
        ParticleSystem ps;

        GameObject particle;

        Color bgColor = Color.black;

        /// <summary>
        /// Index into prefabPaths of the requested prefab; the path label and the OnGUI readout
        /// both read it.
        /// </summary>
        int currentId;

        string[] prefabPaths;

        void Start()
        {
            this.currentId = 0;
            this.prefabPaths = UIUtil.GetEffectPrefabPaths();
            // Entry 0 is loaded directly, so prefabPaths must hold at least one path.
            LoadObject(prefabPaths[0]);
            InitUi();
        }

        void Update()
        {
            // While no ParticleSystem is held, neither the tap nor any of the keys below are
            // handled, including reload and next/previous.
            if (this.ps == null)
            {
                return;
            }

            if (GameInput.Instance.IsDown())
            {
                Toggle();
            }

            if (Input.GetKeyDown(KeyCode.P))
            {
                Toggle();
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                Reload();
            }
            if (Input.GetKeyDown(KeyCode.J))
            {
                LoadNext();
            }
            if (Input.GetKeyDown(KeyCode.K))
            {
                LoadPrevious();
            }
        }

        /// <summary>
        /// Stops a playing effect or starts a stopped one.
        /// </summary>
        void Toggle()
        {
            if (this.ps == null)
            {
                return;
            }

            if (this.ps.isPlaying)
            {
                this.ps.Stop();
            }
            else
            {
                this.ps.Play();
            }
        }

        void Reload()
        {
            LoadObject(this.currentId);
        }

        void InitUi()
        {
            ButtonBuilder.SetDefaultSize(100, 100);
            // One ButtonBuilder is reused for every button: each Show creates a button from the
            // parent, label, action and auto-click settings set at that moment, so settings carry
            // over until changed.
            ButtonBuilder b;

            var group = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            group.SetPosition(-5, -20);
            group.SetOrigin(TextAnchor.UpperRight);
            group.SetChildAlignment(TextAnchor.UpperRight);
            group.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent = group.Show();

            b = new ButtonBuilder();
            b.SetParent(parent);
            b.SetLabel("オブジェクト切り替え");
            b.SetAction(() =>
            {
                UIUtil.OpenEffectPrefabIdList(delegate(int i, int v) {
                    this.LoadObject(i);
                });
            });
            b.Show();

            var group0 = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            group0.SetParent(parent);
            group0.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent0 = group0.Show();
            // From here the arrow buttons go into the horizontal row instead of the vertical
            // column.
            b.SetParent(parent0);

            b.SetLabel("←");
            // Holding an arrow button repeats its action, so a long press steps through several
            // prefabs.
            b.SetAutoClickByPress(50, 10);
            b.SetAction(() =>
            {
                LoadPrevious();
            });
            b.Show();
            b.SetLabel("→");
            b.SetAutoClickByPress(50, 10);
            b.SetAction(() =>
            {
                LoadNext();
            });
            b.Show();

            // Auto-click is cleared so the reload button, and every button after it, fires once
            // per press.
            b.ResetAutoClick();
            b.SetParent(parent);
            b.SetLabel("再ロード");
            b.SetAction(() =>
            {
                Reload();
            });
            b.Show();

            var group1 = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            group1.SetParent(parent);
            group1.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent1 = group1.Show();
            b.SetParent(parent1);

            b.SetLabel("ズームアウト");
            b.SetAction(() => {
                // The main camera and the UI particle camera change by the same step of 1, so
                // their sizes move together.
                Camera.main.orthographicSize += 1;
                var c = Util.GetUiParticleCamera();
                c.orthographicSize += 1;
            });
            b.Show();

            b.SetLabel("ズームイン");
            b.SetAction(() => {
                Camera.main.orthographicSize -= 1;
                var c = Util.GetUiParticleCamera();
                c.orthographicSize -= 1;
            });
            b.Show();

            b.SetParent(parent);
            b.SetLabel("背景カラー");
            b.SetAction(() => {
                // Each press flips the background between black and gray.
                if (Util.Equals(bgColor, Color.black))
                {
                    bgColor = Color.gray;
                }
                else
                {
                    bgColor = Color.black;
                }
                Camera.main.backgroundColor = bgColor;
            });
            b.Show();

            var t = new TextBuilder();
            t.SetOrigin(TextAnchor.LowerRight);
            t.SetPosition(-5, 10);
            t.SetColor(Color.white);
            t.SetAlinment(TextAnchor.LowerRight);
            t.SetFontSize(20);
            t.SetText("path/to/file");
            UnityEngine.UI.Text text = t.Show<UnityEngine.UI.Text>();

            // The label is rewritten whenever currentId changes, showing the path of the requested
            // prefab.
            text.gameObject
                .ObserveEveryValueChanged(_ => this.currentId)
                .Subscribe(_ =>
                {
                    text.text = this.prefabPaths[this.currentId];
                });
        }

        /// <summary>
        /// The index is recorded before loading, so the label and readout follow the request even
        /// if instantiation returns null.
        /// </summary>
        void LoadObject(int n)
        {
            this.currentId = n;
            LoadObject(this.prefabPaths[this.currentId]);
        }

        void LoadNext()
        {
            // Steps forward within 0 to Length-1; how the ends are handled is decided by
            // Util.Incr.
            this.currentId = Util.Incr(this.currentId, 0, this.prefabPaths.Length - 1);
            LoadObject(this.currentId);
        }

        void LoadPrevious()
        {
            // Same as LoadNext with a step of -1.
            this.currentId = Util.Incr(this.currentId, 0, this.prefabPaths.Length - 1, -1);
            LoadObject(this.currentId);
        }

        void LoadObject(string path)
        {
            // The previous instance is destroyed first, so at most one effect is shown at a time.
            Clear();

            this.particle = LoadEffectParticle(path);
            if (this.particle == null)
            {
                return;
            }

            this.ps = this.particle.GetComponent<ParticleSystem>();
            if (this.ps != null)
            {
                // Play is called only when the prefab is not already playing on its own.
                if (!this.ps.isPlaying)
                {
                    this.ps.Play();
                }
            }
        }

        GameObject LoadEffectParticle(string path)
        {
            var g = Util.Instantiate(path);
            if (g == null)
            {
                return null;
            }

            // Layer 9 instances get the UI particle camera; hooking OnDestroy ties that camera's
            // lifetime to this instance, so Clear removes it along with the effect.
            if (g.layer == 9)
            {
                Util.ActivateUiParticleCamera();

                g.OnDestroyAsObservable().Subscribe(_ =>
                {
                    Util.DestroyUiParticleCamera();
                });
            }
            return g;
        }

        void Clear()
        {
            Destroy(this.particle);
            this.particle = null;
            this.ps = null;
        }

        void OnGUI()
        {
            var d = LinearLayoutDrawer.Create();

            // Nothing is drawn until a ParticleSystem is held, since the readout reads
            // ps.isPlaying.
            if (this.ps != null)
            {
                d.DrawStringf("Current Object ID:{0} / {1}", this.currentId, this.prefabPaths.Length);
                d.DrawStringf("OrthoGraphicSize Main:{0}", Camera.main.orthographicSize);
                var camera = Util.GetUiParticleCamera();
                d.DrawStringf("OrthoGraphicSize Sub :{0}", camera.orthographicSize);
                d.DrawStringf("isPlaying:{0}", ps.isPlaying);
            }
        }

    }
}
