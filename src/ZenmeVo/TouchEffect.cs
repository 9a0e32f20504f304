/*
 * Spawns short bursts of sprites at the current input position: a ring of eight on each click, and
 * a fan of five while a press is held, each time the pointer has moved more than 50 units since
 * the last burst. Start prepares one UIBuilder for the burst container, anchored lower-left under
 * this object, and one ImageBuilder for 25x25 images. Both builders are reused by MakeEffect,
 * which creates a fresh container on each call, fades and moves its images, and destroys the
 * container when the tween ends.
 */
using UnityEngine;
using com.valmeto.lib.core;
using UnityEngine.UI;
using UniRx;

namespace ZenmeVo {
    public class TouchEffect : MonoBehaviour {
        [SerializeField]
        private Sprite sprite;

        [SerializeField]
        [Range(0.1f, 10.0f)]
        private float effectTime = 1;

        private UIBuilder ub;
        private ImageBuilder ib;

        private Vector2 scale;

        // Start is called before the first frame update
        void Start() {
            // Inverse of this object's local scale per axis, used to map input positions into its
            // scaled space; e.g. a scale of 0.5 gives 2, turning (100, 40) into (200, 80).
            scale = new Vector2(1.0f / transform.localScale.x, 1.0f / transform.localScale.y);

            ub = new UIBuilder();
            ub.SetParent(transform);
            ub.SetOrigin(TextAnchor.LowerLeft);

            ib = new ImageBuilder(sprite);
            ib.SetSize(25, 25);

            // Fires each time IsClick changes to true and builds eight unit vectors at 45-degree
            // steps; e.g. i = 2 gives t = π/2 and the vector (0, 1).
            this.ObserveEveryValueChanged(_ => GameInput.Instance.IsClick())
                .Where(active => active)
                .Subscribe(_ => {
                    var xs = new Vector2[8];
                    for(var i = 0; i < xs.Length; i++) {
                        var t = 2 * Mathf.PI / xs.Length * i;
                        xs[i] = new Vector2(Mathf.Cos(t), Mathf.Sin(t));
                    }
                    MakeEffect(xs);
                });

            this.ObserveEveryValueChanged(_ => GameInput.Instance.IsDown())
                .Where(down => down)
                .Subscribe(_ => {
                    var beforePos = (Vector2)GameInput.Instance.GetPos();
                    // For each press, watches the position and emits only once it is more than 50
                    // units from beforePos. Updating beforePos after each burst means every
                    // further burst needs another 50 units of movement.
                    var s = this.ObserveEveryValueChanged(__ => GameInput.Instance.GetPos2d())
                        .Where(pos => Vector2.Distance(pos, beforePos) > 50.0f)
                        .Subscribe(pos => {
                            var xs = new Vector2[5];
                            var dir = (beforePos - pos).normalized;
                            var t = Mathf.Atan2(dir.y, dir.x);
                            for(var i = 0; i < xs.Length; i++) {
                                // Five directions run from t - 60° to t + 60° in 30° steps. They
                                // are centred on the direction from the new position back toward
                                // the previous one, and each is doubled in length.
                                var x = t + Mathf.PI / 6 * (i - 2);
                                xs[i] = new Vector2(Mathf.Cos(x), Mathf.Sin(x)) * 2;
                            }
                            MakeEffect(xs);
                            beforePos = pos;
                        });
                    // FirstOrDefault ends this watch at the first release, which disposes the
                    // movement subscription for this press.
                    this.ObserveEveryValueChanged(__ => GameInput.Instance.IsUp())
                        .Where(up => up)
                        .FirstOrDefault()
                        .Subscribe(__ => {
                            s.Dispose();
                            s = null;
                        });
                });
        }

        /// <summary>
        /// Each ub.Show creates a new container at the scaled input position, and ib is re-parented
        /// to it so all images of one burst share that container. dirs needs at least one entry,
        /// since images[0] drives the tween.
        /// </summary>
        private void MakeEffect(Vector2[] dirs) {
            ub.SetPosition(Vector2.Scale((Vector2)GameInput.Instance.GetPos(), scale));
            var go = ub.Show();
            ib.SetParent(go);
            var images = new Image[dirs.Length];
            for(var i = 0; i < dirs.Length; i++) {
                images[i] = ib.Show<Image>();
            }
            // Only images[0] is tweened, to transparent white over effectTime. The update callback
            // copies its colour to the other images and moves every image by its own direction on
            // each update. Destroying the container removes all the images at once.
            LeanTween.color(images[0].rectTransform, new Color(1, 1, 1, 0), effectTime)
                .setOnUpdateColor(color => {
                    images[0].rectTransform.anchoredPosition += dirs[0];
                    for(var i = 1; i < images.Length; i++) {
                        images[i].color = color;
                        images[i].rectTransform.anchoredPosition += dirs[i];
                    }
                }).setOnComplete(() => {
                    Destroy(go);
                });
        }
    }
}
