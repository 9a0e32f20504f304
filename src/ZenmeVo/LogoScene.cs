/*
 * Shows the logo screen: music stops and the screen fades in over fadeTime, then the game moves to
 * the loading scene.
 */
using UnityEngine;

namespace ZenmeVo
{
    /// <summary>
    /// LogoScene.
    /// </summary>
    public class LogoScene : MonoBehaviour
    {
        private float fadeTime = 0.7f;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            SoundManager.Instance.StopBgm();
            Transition.Instance.Fadein(fadeTime,
                () =>
                {
                });

        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
            // Input is ignored until the 0.7 second fade-in ends. After that, a button press or 2
            // seconds since load starts the transition.
            if (Time.timeSinceLevelLoad > fadeTime)
            {
                if (GameInput.Instance.IsButton() ||
                    Time.timeSinceLevelLoad > 2f)
                {
                    SceneLoader.Instance.LoadScene(UnityScene.Loading, fadeTime, 0f);
                }
            }
        }
    }
}
