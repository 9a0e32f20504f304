/*
 * Drives several PingPong-based values and shows them as live text. Start fills only some slots in
 * three fixed arrays of five: one plain PingPong, three floats and three Vector3s. InitUi adds a
 * Time.time row and one row for every slot, so 16 text rows in all. Update advances each filled
 * slot every frame, and each row's per-frame subscription shows its slot's Value. Empty slots are
 * skipped in both places, so their rows keep the builder's text.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
    /// <summary>
    /// PingPongのテスト
    /// </summary>
    public class TestPingPong : MonoBehaviour
    {
        /// <summary>
        /// Each array has five slots so that more cases can be added without changing the UI or
        /// update loops; unfilled slots stay null.
        /// </summary>
        PingPong[] pp = new PingPong[5];
        PingPongFloat[] ppf = new PingPongFloat[5];
        PingPongVector3[] ppv = new PingPongVector3[5];

        private void Start()
        {
            pp[0] = PingPong.Create(3f, 0f, 1.0f, 2.0f);
            // The same PingPong arguments are mapped onto 10 to 200, here with linear easing and
            // with quad in-out easing on the next line, so the two curves can be compared.
            ppf[0] = new PingPongFloat(PingPong.Create(3f, 0f, 1.0f, 2.0f), 10f, 200f, PingPong.EaseLiner);
            ppf[1] = new PingPongFloat(PingPong.Create(3f, 0f, 1.0f, 2.0f), 10f, 200f, PingPong.EaseInOutQuad);
            // The other two Create arguments are 0 here, and the range spans negative to positive,
            // -2000 to 3000.
            ppf[2] = new PingPongFloat(PingPong.Create(3f, 0f, 0f, 0f), -2000f, 3000f, PingPong.EaseInOutQuad);

            ppv[0] = new PingPongVector3(PingPong.Create(3f, 0f, 1.0f, 2.0f), new Vector3(0f, 0f, 0f), new Vector3(10f, 20f, 30f), PingPong.EaseLiner);
            ppv[1] = new PingPongVector3(PingPong.Create(3f, 0f, 1.0f, 2.0f), new Vector3(0f, 0f, 0f), new Vector3(10f, 20f, 30f), PingPong.EaseInOutQuad);
            // The end vectors go in both directions: y from -100 to 200, and z from 60000 down to
            // -123456.
            ppv[2] = new PingPongVector3(PingPong.Create(3f, 0f, 0f, 0f), new Vector3(0f, -100f, 60000f), new Vector3(0f, 200f, -123456f), PingPong.EaseInOutQuad);

            InitUi();
        }

        void InitUi()
        {
            LayoutGroupBuilder lgb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            lgb.SetPosition(5f, -10f);
            lgb.SetOrigin(TextAnchor.UpperLeft);
            lgb.SetChildAlignment(TextAnchor.UpperLeft);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject panel = lgb.Show();

            // One text builder is reused; its parent, white colour, upper-left alignment and 32
            // font size apply to every row it shows.
            TextBuilder tb = new TextBuilder();
            tb.SetParent(panel);
            tb.SetColor(Color.white);
            tb.SetAlinment(TextAnchor.UpperLeft);
            tb.SetFontSize(32);

            {
                Text t = tb.Show<Text>();
                t.UpdateAsObservable().Subscribe(delegate (Unit _)
                {
                    // The first row shows Time.time as a reference for the values below it.
                    t.text = Time.time.ToString();
                });
            }

            for (int i = 0; i < pp.Length; i++)
            {
                // The loop variable is copied because a C# for-loop variable is shared by every
                // closure made in the loop; without the copy, every row would read the index left
                // after the loop.
                int ii = i;
                Text t = tb.Show<Text>();
                t.UpdateAsObservable().Subscribe(delegate (Unit _)
                {
                    // A null slot returns early, so its row never changes.
                    if (pp[ii] == null)
                    {
                        return;
                    }
                    t.text = pp[ii].Value.ToString();
                });
            }

            for (int i = 0; i < ppf.Length; i++)
            {
                int ii = i;
                Text t = tb.Show<Text>();
                t.UpdateAsObservable().Subscribe(delegate (Unit _)
                {
                    if (ppf[ii] == null)
                    {
                        return;
                    }
                    t.text = ppf[ii].Value.ToString();
                });
            }

            for (int i = 0; i < ppv.Length; i++)
            {
                int ii = i;
                Text t = tb.Show<Text>();
                t.UpdateAsObservable().Subscribe(delegate (Unit _)
                {
                    if (ppv[ii] == null)
                    {
                        return;
                    }

                    t.text = ppv[ii].Value.ToString();
                });
            }

        }

        /// <summary>
        /// Advances every filled slot once per frame; the text rows only read Value.
        /// </summary>
        void Update()
        {
            for (int i = 0; i < pp.Length; i++)
            {
                if (pp[i] == null)
                {
                    continue;
                }
                pp[i].Update();
            }

            for (int i = 0; i < ppf.Length; i++)
            {
                if (ppf[i] == null)
                {
                    continue;
                }
                ppf[i].Update();
            }

            for (int i = 0; i < ppv.Length; i++)
            {
                if (ppv[i] == null)
                {
                    continue;
                }
                ppv[i].Update();
            }
        }
    }
}
