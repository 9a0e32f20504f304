/*
 * Alarm built on a two-state StateManager that starts in the stop state. The stop state shows two
 * LightKitty1 effects, one on each side of centre. The playing state plays a sound, shows a single
 * LightKitty2 effect and mirrors its x on a 0.15 s looping timer, so that one light alternates
 * sides. Leaving either state stops the effects held in lights.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class KittyAlarmController : AlarmController
    {
        private Timer timer = new Timer();
        private State stopState;
        private State playingState; 
        private StateManager states;

        public ParticleSystem[] lights = new ParticleSystem[2];
        void Start()
        {
            this.InitStates();
        }
        
        void Update()
        {
            // states is built in Start, so any update before then is skipped.
            if (this.states == null)
                return;
            this.states.Update();
        }

        public override bool IsPlaying()
        {
            // Needs Start to have run, because states is null until then.
            return this.states.Current == this.playingState;
        }

        public override void Stop()
        {
            this.states.Change(this.stopState, false, false);
        }

        public override void Play()
        {
            this.states.Change(this.playingState, false, false);
        }

        private void EnterStop()
        {
            this.lights[0] = EffectManager.Play("prefabs/effect/LightKitty1", new Vector3(0.3f, 1.5f, 0.2f), this.transform);
            this.lights[1] = EffectManager.Play("prefabs/effect/LightKitty1", new Vector3(-0.3f, 1.5f, 0.2f), this.transform);
        }
        
        private void UpdateStop()
        {
        }
        
        private void ExitStop()
        {
            EffectManager.Stop(this.lights);
        }

        private void EnterPlaying()
        {
            SoundUtil.PlaySeWithPositionZ("sound/se_humikiri00", this.transform.position, 0f, 8f);
            this.timer.InitRealTimeLoop(0.15f);
            this.lights[0] = EffectManager.Play("prefabs/effect/LightKitty2", new Vector3(0.3f, 1.5f, 0.2f), this.transform);
            // Playing uses only one light; clearing the second slot leaves just this effect for
            // ExitPlaying to stop.
            this.lights[1] = null;
            // The first toggle flips x from 0.3 to -0.3, and each timer tick flips it again: 0.3,
            // -0.3, and so on, 0.15 s apart.
            this.ToggleLight();
        }
        
        private void UpdatePlaying()
        {
            // No toggling while the first slot holds no effect.
            if (this.lights[0] == null)
                return;
            if (this.timer.Update()) {
                this.ToggleLight();
            }
        }
        private void ToggleLight()
        {
            this.lights[0].transform.localPosition = new Vector3(-this.lights[0].transform.localPosition.x, this.lights[0].transform.localPosition.y, this.lights[0].transform.localPosition.z);
        }
        
        private void ExitPlaying()
        {
            EffectManager.Stop(this.lights);
        }

        private void InitStates()
        {
            this.stopState = new State(s =>
            {
                s.SetHandlers(this.EnterStop, this.UpdateStop, this.ExitStop);
            });
            
            this.playingState = new State(s =>
            {
                s.SetHandlers(this.EnterPlaying, this.UpdatePlaying, this.ExitPlaying);
            });
            
            this.states = new StateManager(this.stopState);
        }
    }
}
