/*
 * Toggles the first AlarmController found on this object or its children each time the looping
 * timer fires; Start looks that controller up and starts the timer with an argument of 1.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class AlarmSwitcher : MonoBehaviour
    {
        private Timer timer = new Timer();
        private AlarmController ac;
        
        private void Start()
        {
            this.ac = this.GetComponentInChildren<AlarmController>();
            this.timer.InitRealTimeLoop(1);
        }

        private void Update()
        {
            if (this.timer.Update()) {
                ac.Toggle();
            }
        }
    }
}
