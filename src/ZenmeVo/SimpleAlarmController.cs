/*
 * Alarm driven by a StateManager with a stop state and a playing state, starting in stop. Entering
 * play creates one light effect under this transform, using the prefab and offset that subclasses
 * supply through GetEffectPrefab and GetEffectPosition. Leaving play stops that effect through
 * EffectManager. The stop state's handlers do nothing.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class SimpleAlarmController : AlarmController
    {
        public ParticleSystem light;
        private State stopState;
        private State playingState; 
        private StateManager states;

        /// <summary>
        /// Subclasses that override Start must call base. Otherwise states stays null: Update does
        /// nothing, and Play, Stop and IsPlaying dereference null.
        /// </summary>
        public virtual void Start()
        {
            InitStates();
        }
        
        void Update()
        {
            if (this.states == null)
                return;
            this.states.Update();
        }

        public override bool IsPlaying()
        {
            // Compares by reference against the cached playing state.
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

        protected virtual string GetEffectPrefab()
        {
            return "prefabs/effect/LightCinnamon";
        }

        protected virtual Vector3 GetEffectPosition()
        {
            return Vector3.zero;
        }




        private void EnterStop()
        {
        }
        
        private void UpdateStop()
        {
        }
        
        private void ExitStop()
        {
        }


        /// <summary>
        /// Subclasses override this to add a sound, and must call base so that the light is
        /// created.
        /// </summary>
        protected virtual void EnterPlaying()
        {
            this.light = EffectManager.Play(this.GetEffectPrefab(), this.GetEffectPosition(), this.transform);
        }
        
        private void UpdatePlaying()
        {
        }
        private void ToggleLight() { }
        private void ExitPlaying()
        {
            EffectManager.Stop(ref light);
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
