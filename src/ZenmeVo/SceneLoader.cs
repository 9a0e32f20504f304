/*
 * Loads Unity scenes by name or by enum member name, optionally wrapped in a fade-out and fade-in
 * from the Transition singleton. Every non-additive load goes through LoadScene(string, float,
 * float). That method ignores calls while a load is pending, resumes Pauser and records the active
 * scene in GameStatus.previousSceneName before loading. A next-scene name can be stored with
 * SetNextScene and later consumed by LoadNextScene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    /// <summary>
    /// シーンを管理するクラス
    /// </summary>
    public class SceneLoader : Singleton<SceneLoader>
    {
        /// <summary>
        /// Set while a fade-out is running before its load, and cleared right after
        /// SceneManager.LoadScene is called, so a new load can begin during the fade-in.
        /// </summary>
        private bool isLoading = false;
        private float defaultTransitionTime = 1f;
        /// <summary>
        /// Static, so the stored next scene is shared by all instances and survives scene changes.
        /// </summary>
        private static string nextSceneName;

        public SceneLoader() { }

        /// <summary>
        /// Write-only; the value is used by later calls that take no time argument, such as
        /// Reload() and LoadNextScene().
        /// </summary>
        public float DefaultTransitionTime
        {
            set { defaultTransitionTime = value; }
        }

        /// <summary>
        /// 現在のシーンをデフォルトのトランジション時間でリロードします
        /// </summary>
        public void Reload()
        {
            LoadScene(SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// 現在のシーンを指定のトランジション時間でリロードします 
        /// </summary>
        public void Reload(float time)
        {
            LoadScene(SceneManager.GetActiveScene().name, time, time);
        }

        /// <summary>
        /// 指定の名前のシーンをトランジションなしで即座にロードします
        /// </summary>
        public void LoadSceneImmediately(Enum scene)
        {
            // The enum overloads pass scene.ToString(), so member names must match scene names
            // exactly.
            LoadSceneImmediately(scene.ToString());
        }

        /// <summary>
        /// 指定の名前のシーンをトランジションなしで即座にロードします
        /// </summary>
        public void LoadSceneImmediately(string sceneName)
        {
            LoadScene(sceneName, 0f, 0f);
        }


        /// <summary>
        /// 指定の名前のシーンをデフォルトのトランジション時間でロードします
        /// </summary>
        public void LoadScene(Enum scene)
        {
            LoadScene(scene.ToString());
        }

        /// <summary>
        /// 指定の名前のシーンをデフォルトのトランジション時間でロードします
        /// </summary>
        public void LoadScene(string sceneName)
        {
            LoadScene(sceneName, defaultTransitionTime, defaultTransitionTime);
        }

        /// <summary>
        /// 指定の名前のシーンを指定のトランジション時間でロードします
        /// </summary>
        public void LoadScene(Enum scene, float fadeoutTime, float fadeinTime)
        {
            LoadScene(scene.ToString(), fadeoutTime, fadeinTime);
        }

        /// <summary>
        /// 指定の名前のシーンを指定のトランジション時間でロードします
        /// </summary>
        public void LoadScene(Enum scene, float time)
        {
            LoadScene(scene.ToString(), time, time);
        }

        /// <summary>
        /// 指定の名前のシーンを指定のトランジション時間でロードします
        /// </summary>
        public void LoadScene(string sceneName, float fadeoutTime, float fadeinTime)
        {
            if (isLoading)
            {
                return;
            }

            isLoading = true;
            Pauser.Resume();
            GameStatus.previousSceneName = SceneManager.GetActiveScene().name;

            // Example: with the default 1f, the screen fades out for one second, the scene loads
            // in the fade-out callback, then it fades in for one second. A fade-out of 0f or less
            // loads at once in the branch below.
            if (0f < fadeoutTime)
            {
                Singleton<Transition>.Instance.Fadeout(fadeoutTime, () =>
                {
                    SceneManager.LoadScene(sceneName);
                    isLoading = false;
                    // A fadeinTime of zero or less skips the fade-in.
                    if (0f < fadeinTime)
                    {
                        Singleton<Transition>.Instance.Fadein(fadeinTime, () => { });
                    }
                });
            }
            else
            {
                SceneManager.LoadScene(sceneName);
                isLoading = false;
                if (0f < fadeinTime)
                {
                    Singleton<Transition>.Instance.Fadein(fadeinTime, () => { });
                }
            }
        }

        /// <summary>
        /// 指定の名前のシーンをAdditiveで即座にロードします
        /// </summary>
        public void LoadSceneAdditive(Enum scene)
        {
            LoadSceneAdditive(scene.ToString());
        }

        /// <summary>
        /// 指定の名前のシーンをAdditiveで即座にロードします
        /// </summary>
        public void LoadSceneAdditive(string sceneName)
        {
            // Additive loads skip the isLoading guard, the transitions, Pauser and the
            // previous-scene record.
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }


        public void SetNextScene(Enum scene)
        {
            nextSceneName = scene.ToString();
        }

        public void SetNextScene(string scene)
        {
            nextSceneName = scene;
        }

        /// <summary>
        /// 次に呼び出されるシーンを現在のシーンに設定する
        /// </summary>
        public void SetNextSceneToCurrent()
        {
            SetNextScene(SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// SetNextScene()で設定した次のシーンがあるかどうかを返す
        /// </summary>
        /// <returns>次のシーンが設定されていれば <c>true</c>、なければ <c>false</c></returns>
        public bool HasNextScene()
        {
            // LoadNextScene clears the name to null, so this is false again once the next scene
            // has been consumed.
            return nextSceneName != null;
        }

        /// <summary>
        /// SetNextScene()で設定された 次のシーンをロードする
        /// 次のシーンがない場合 falseを返す
        /// </summary>
        public bool LoadNextScene()
        {
            return LoadNextScene(defaultTransitionTime);
        }

        public bool LoadNextScene(float time)
        {
            return LoadNextScene(time, time);
        }

        public bool LoadNextScene(float fadeoutTime, float fadeinTime)
        {
            if (!HasNextScene())
            {
                return false;
            }

            string sceneName = nextSceneName;
            // The name is cleared before LoadScene runs, so it is consumed and true is returned
            // even when LoadScene ignores the call because a load is pending.
            nextSceneName = null;
            LoadScene(sceneName, fadeoutTime, fadeinTime);
            return true;
        }
    }
}
