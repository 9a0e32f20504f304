/*
 * Test screen for movie reward and movie interstitial ads. It finds the scene's AdfurikunManager,
 * registers this object as its observer, and builds a vertical layout with one play button per ad
 * type. Each button re-checks readiness every frame through a UniRx Update stream and is enabled
 * only while its ad reports prepared. The two callback methods store the latest status of each ad
 * type as text, and OnGUI prints both strings on every GUI pass.
 */
using System.Collections;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using System;
using UnityEngine.UI;

namespace ZenmeVo
{
    public class TestAdfurikun : MonoBehaviour
    {
        AdfurikunManager am;

        /// <summary>
        /// Both stay null until the first callback of their type arrives, so OnGUI shows an empty
        /// value until then.
        /// </summary>
        private string lastMovieRewardStatus;
        private string lastMovieInterstitialStatus;

        // Use this for initialization
        void Start()
        {
            // GameObject.Find returns null if no object has this name, and then GetComponent
            // throws, so the manager object must already exist in the scene when Start runs.
            am = GameObject.Find("AdfurikunManager").GetComponent<AdfurikunManager>();
            am.SetObserver(this.gameObject);
            InitUi();
        }

        private void InitUi()
        {
            // The SetSize calls below still set each of these buttons to 200 by 200.
            ButtonBuilder.SetDefaultSize(100f, 100f);
            var lb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            lb.SetFitMode(UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize, UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize);
            var layout = lb.Show();
            // One builder makes both buttons: the parent stays the layout, and the label, action
            // and size are set again before the second Show.
            var bb = new ButtonBuilder();
            bb.SetParent(layout);
            bb.SetLabel("動画リワード\n広告");
            bb.SetAction(() => { am.PlayMovieReward(); });
            bb.SetSize(200f, 200f);
            Button playMovieReward = bb.Show<Button>();
            // The subscription lasts as long as the button's GameObject, so readiness is polled
            // every frame and the button enables itself as soon as the reward ad is prepared.
            playMovieReward.gameObject.UpdateAsObservable().Subscribe(_ =>
            {
                if (am.IsPreparedMovieReward())
                {
                    playMovieReward.interactable = true;
                }
                else
                {
                    playMovieReward.interactable = false;
                }
            });
            bb.SetLabel("動画インタースティシャル\n広告");
            bb.SetAction(() => { am.PlayMovieInterstitial(); });
            bb.SetSize(200f, 200f);
            Button playMovieInterstitial = bb.Show<Button>();
            // Same per-frame polling as the reward button, checked against interstitial readiness
            // instead.
            playMovieInterstitial.gameObject.UpdateAsObservable().Subscribe(_ =>
            {
                if (am.IsPreparedMovieInterstitial())
                {
                    playMovieInterstitial.interactable = true;
                }
                else
                {
                    playMovieInterstitial.interactable = false;
                }
            });
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Expects the status as the first ArrayList element; an empty list or an element of
        /// another type makes the index or cast throw. A status outside the six cases leaves the
        /// stored text unchanged.
        /// </summary>
        public void MovieInterstitialCallback(System.Collections.ArrayList args)
        {
            AdfurikunMovieInterstitialUtility.ADF_MovieStatus arg =
                (AdfurikunMovieInterstitialUtility.ADF_MovieStatus)args[0];

            switch (arg)
            {
                case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.AdClose:
                    lastMovieInterstitialStatus = "AdClose";
                    break;
                case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FailedPlaying:
                    lastMovieInterstitialStatus = "FailedPlaying";
                    break;
                case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FinishedPlaying:
                    lastMovieInterstitialStatus = "FinishedPlaying";
                    break;
                case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.NotPrepared:
                    lastMovieInterstitialStatus = "NotPrepared";
                    break;
                case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.PrepareSuccess:
                    lastMovieInterstitialStatus = "PrepareSuccess";
                    break;
                case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.StartPlaying:
                    lastMovieInterstitialStatus = "StartPlaying";
                    break;
            }
        }

        /// <summary>
        /// Same mapping as MovieInterstitialCallback, using the reward utility's own status enum
        /// and writing lastMovieRewardStatus.
        /// </summary>
        public void MovieRewardCallback(System.Collections.ArrayList args)
        {
            AdfurikunMovieRewardUtility.ADF_MovieStatus arg =
                (AdfurikunMovieRewardUtility.ADF_MovieStatus)args[0];

            switch (arg)
            {
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
                    lastMovieRewardStatus = "AdClose";
                    break;
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
                    lastMovieRewardStatus = "FailedPlaying";
                    break;
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                    lastMovieRewardStatus = "FinishedPlaying";
                    break;
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
                    lastMovieRewardStatus = "NotPrepared";
                    break;
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
                    lastMovieRewardStatus = "PrepareSuccess";
                    break;
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
                    lastMovieRewardStatus = "StartPlaying";
                    break;
            }
        }

        void OnGUI()
        {
            // A new drawer is created on each OnGUI call, so the two status lines are laid out
            // again on every GUI pass.
            LinearLayoutDrawer layout = LinearLayoutDrawer.Create();
            layout.DrawStringf("Movie Interstitial Status:{0}", lastMovieInterstitialStatus);
            layout.DrawStringf("Movie Reward Status:{0}", lastMovieRewardStatus);
        }
    }
}
