/*
 * Alarm base whose Play, Stop and IsPlaying do nothing until a subclass overrides them; Toggle
 * builds on those three.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class AlarmController : MonoBehaviour
    {
        public virtual void Play()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual bool IsPlaying()
        {
            return false;
        }

        /// <summary>
        /// Returns the new playing state: false after stopping, true after starting.
        /// </summary>
        public bool Toggle()
        {
            if (IsPlaying()) {
                Stop();
                return false;
            }
            Play();
            return true;
        }
    }
}
