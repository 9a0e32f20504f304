/*
 * Controls game pause through Time.timeScale: 0 means paused, 1 means running. Also handles
 * optional automatic pausing when the application is suspended, resuming at once or through a
 * PauseResumer countdown.
 */
using UnityEngine;
namespace ZenmeVo {
    public class Pauser {
        static bool enableAutoPause = false;
        static bool didSuspendPause = false;
        public static void Pause() {
            Time.timeScale = 0f;
        }
        public static void Resume() {
            Time.timeScale = 1f;
        }
        public static bool IsPause() {
            return Time.timeScale <= 0f;
        }
        /// <summary>
        /// Returns the new state: true when this call paused.
        /// </summary>
        public static bool Toggle() {
            if(IsPause()) {
                Resume();
                return false;
            } else {
                Pause();
                return true;
            }
        }
        public static void EnableAutoPause() {
            enableAutoPause = true;
        }
        public static void DisableAutoPause() {
            enableAutoPause = false;
        }
        /// <summary>
        /// Does nothing while a PauseResumer exists or auto pause is disabled. The didSuspendPause
        /// flag makes resuming undo only a pause that this method caused, so a game already paused
        /// by the player stays paused.
        /// </summary>
        public static void OnApplicationPause(bool pauseStatus, int resumeTime = 0) {
            if(PauseResumer.Get(false, resumeTime) != null) {
                return;
            }
            if(!enableAutoPause) {
                return;
            }
            if(pauseStatus) {
                if(!IsPause()) {
                    Pause();
                    didSuspendPause = true;
                }
            } else {
                if(didSuspendPause) {
                    didSuspendPause = false;
                    if(resumeTime <= 0) {
                        Resume();
                    } else {
                        // CPUスリープをしない設定でもゲーム内時刻を一時停止したい
                        PauseResumer.Get(true, resumeTime);
                    }
                }
            }
        }
    }
}
