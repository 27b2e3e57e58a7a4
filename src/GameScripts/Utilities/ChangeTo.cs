/*
 * Moves a float from a start value toward a target at a constant rate over a set duration, ticked
 * by Actions.Update through the Action hooks. Start and Resume let it advance, Pause freezes it,
 * and Stop marks it finished.
 */
using UnityEngine;

namespace GameScripts.Utilities {
    public class ChangeTo : Action {
        private bool finished;
        private bool running;
        /// <summary>
        /// One second until SetDuration is called. A zero duration makes SetValue's step infinite,
        /// or NaN when start and target are equal.
        /// </summary>
        private float duration = 1f;
        private float timePassed = 0f;

        private float currentValue;
        private float target;

        private float step;

        public void SetDuration(float duration) {
            this.duration = duration;
        }

        /// <summary>
        /// Call SetDuration first: the step is fixed here from the current duration, and a later
        /// SetDuration only changes when the action finishes.
        /// </summary>
        public void SetValue(float value, float target) {
            this.currentValue = value;
            this.target = target;
            // The step is (target - value) / duration. For example, going from 0 to 1 over 2
            // seconds gives 0.5.
            this.step = (target - currentValue) / duration;
        }

        public override void Update(float dt) {
            if (running && !finished) {
                // Advances by Time.deltaTime instead of the dt argument, so progress follows
                // Unity's frame time whatever the caller passes.
                currentValue += step * Time.deltaTime;
                timePassed += Time.deltaTime;
            }

            if (timePassed >= duration && (currentValue >= target - 0.01f || currentValue <= target + 0.01f)) {
                finished = true;
            }
        }

        public override void Start() {
            this.running = true;
        }

        public override void Pause() {
            this.running = false;
        }

        public override void Resume() {
            Start();
        }

        public override void Stop() {
            this.finished = true;
            Pause();
        }

        public override bool IsFinished() {
            return finished;
        }

        /// <summary>
        /// Reset leaves duration as it is, so a pooled instance keeps it from its previous use.
        /// </summary>
        public override void Reset() {
            finished = false;
            timePassed = 0f;
            running = false;
            step = 0f;
            currentValue = 0f;
            target = 0f;
        }
    }
}
