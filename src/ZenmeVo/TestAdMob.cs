/*
 * Test component that creates one button, starts banner and interstitial loading, and shows an
 * interstitial when the button is clicked. The button is disabled from each load request until
 * that load's callback re-enables it, and the callback passed to ShowInterstitial starts the next
 * load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ZeroFormatter;
using System;

namespace ZenmeVo
{
    public class TestAdMob : MonoBehaviour
    {
        public Button button;
        public AdManager ad = new AdManager();

        // Use this for initialization
        void Start()
        {
            var bb = new ButtonBuilder();
            bb.SetLabel("広告を見る");
            bb.SetSize(200f, 200f);
            button = bb.Show<Button>();
            ad.StartBannerLoading(true);
            StartInterstitialLoading();

            button.onClick.AddListener(() =>
                ad.ShowInterstitial((object sender, EventArgs e) => { StartInterstitialLoading(); })
            );
        }

        private void StartInterstitialLoading()
        {
            // Disabled first so a click cannot show an interstitial before the load callback below
            // re-enables the button.
            this.button.interactable = false;
            ad.StartInterstitialLoading((object sender, EventArgs e) =>
            {
                this.button.interactable = true;
            });
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
