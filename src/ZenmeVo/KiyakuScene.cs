/*
 * Shows an agreement screen when the scene starts: it stops the background music, opens a
 * two-button dialog, and lays out a header image above a scrollable panel that holds the
 * Kiyaku.Text body. Choosing button 0 records agreement under KiyakuKey and moves to the story
 * mode scene, while button 1 returns to the logo scene without storing anything.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenmeVo
{
    public class KiyakuScene : MonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs int key that is written as 1 only by the button 0 handler in Start.
        /// </summary>
        public const string KiyakuKey = "kiyakuAgree";

        // Use this for initialization
        void Start()
        {
            // BGM停止
            Singleton<SoundManager>.Instance.StopBgm();

            // ダイアログを表示
            var dlgbldr = new DialogBuilder(DialogType.YesNo2, false);
            dlgbldr.SetWindowImage(null);
            dlgbldr.SetWindowIcon(-1);
            dlgbldr.SetButtonListener(0, () =>
            {
                // ボタン処理を設定
                Singleton<SceneLoader>.Instance.LoadScene(UnityScene.StoryMode);

                // 規約情報を保存
                PlayerPrefs.SetInt(KiyakuKey, 1);
                // PlayerPrefs.Save writes the stored flag to disk now instead of leaving it until
                // the application quits.
                PlayerPrefs.Save();
            });
            // Button 1 changes scene only, so KiyakuKey is left untouched and agreement is not
            // recorded.
            dlgbldr.SetButtonListener(1, () =>
            {
            // ボタン処理を設定
            Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Logo);
            });
            dlgbldr.Show();

            // 画像を表示
            var imgbldr = new ImageBuilder("2d/image/system/kiyaku");
            imgbldr.SetSizeBySprite();
            imgbldr.SetPosition(0, 350);
            imgbldr.Show();

            var listbldr = new VerticalListBuilder();
            // 背景を設定
            listbldr.SetSize(600, 500);
            listbldr.SetPosition(0, 50);
            listbldr.SetBgImage("2d/image/system/window_info");

            listbldr.SetBarSize(50);

            // 領域を設定
            listbldr.SetScrollerRect(20, -20, 510, 460);

            var textbldr = new TextBuilder((string)null);
            // The text keeps a fixed width of 500 inside the 510-wide scroller area set above, and
            // its height starts at 0 before the resize call below.
            textbldr.SetSize(500, 0);
            textbldr.SetFontSize(20);
            textbldr.SetText(Kiyaku.Text);
            textbldr.ResizeForPreffedSize();

            // The text is added into the list's content so the scroller can move over text taller
            // than the 460-high area.
            listbldr.AppendBuilder(textbldr);

            listbldr.Show();
        }
    }
}
