/*
 * Fades an Image or a Renderer's material in by raising its alpha while Actions.Update ticks it.
 * Start records the current alpha. Each Update adds target times the elapsed fraction of the
 * duration and clamps the result to 0–1. The action finishes once the elapsed time reaches the
 * duration. Pause and Resume stop and continue the clock, Stop ends it, and Reset clears the
 * object and progress so the pool can hand the instance out again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

namespace GameScripts.Utilities {
    public class FadeIn : Action {
        #region Variables

        private bool fadeStarted;
        private float timeSinceStart;
        private bool finished;
        private float duration = 1f;
        private Renderer renderer;
        private Image image;
        /// <summary>
        /// An amount added to the starting alpha, not the final alpha: from 0.2 with target 0.5,
        /// the fade ends at 0.7.
        /// </summary>
        private float target = 1;
        private float startingAlpha;
        /// <summary>
        /// A scratch color. Color is a struct, so this field only changes through CopyColor's
        /// return value.
        /// </summary>
        private Color tempColor;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless, so Actions can obtain it through its new()-constrained generic factory.
        /// </summary>
        public FadeIn() {
            
        }

        /// <summary>
        /// Reads the starting alpha now, but Start reads it again before the first tick.
        /// </summary>
        public FadeIn(Renderer renderer, float duration) : this() {
            this.renderer = renderer;
            this.duration = duration;
  
            startingAlpha = renderer.material.color.a;
            tempColor = CopyColor(renderer.material.color, tempColor);
        }

        public FadeIn(Image image, float duration) : this() {
            this.image = image;
            this.duration = duration;

            startingAlpha = image.color.a;
            tempColor = CopyColor(image.color, tempColor);
        }


        public FadeIn(Image image, float duration, float target) : this(image, duration) {
            this.target = target;
        }

        public FadeIn(Renderer renderer, float duration, float target) : this(renderer, duration) {
            this.target = target;
        }
        #endregion

        public void SetTarget(Image image) {
            this.image = image;
            CopyColor(image.color, tempColor);
        }

        public void SetTarget(Renderer renderer) {
            this.renderer = renderer;
            CopyColor(renderer.material.color, tempColor);
        }

        public void SetDuration(float duration) {
            this.duration = duration;
        }

        /// <summary>
        /// source and dest arrive as copies, so only the returned value carries the result.
        /// </summary>
        public static Color CopyColor(Color source, Color dest) {
            dest.r = source.r;
            dest.g = source.g;
            dest.b = source.b;
            dest.a = source.a;
            return dest;
        }

        public void SetTargetValue(float target) {
            this.target = target;
        }

        public void SetAlpha(Material material, float alpha) {
            Color color = material.color;
            color.a = alpha;
            material.color = color;
        }

        public void SetAlpha(Image image, float alpha) {
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }

        /// <summary>
        /// Rewrites the Spine skeleton's whole color, changing only its alpha.
        /// </summary>
        public void SetAlpha(Skeleton skeleton, float alpha) {
            tempColor = CopyColor(skeleton.GetColor(), tempColor);
            tempColor.a = alpha;
            skeleton.SetColor(tempColor);
        }

        public override void Update(float dt) {
            if (fadeStarted && !finished) {
                if (renderer == null) {
                    CopyColor(image.color, tempColor);
                } else {
                    CopyColor(renderer.material.color, tempColor);
                }

                timeSinceStart += dt;
                // The fraction of the duration that has elapsed, capped at 1 below: with duration
                // 2 and 0.5 s passed, it is 0.25. A zero duration makes it infinite on the first
                // positive dt, so the fade completes at once.
                float factor = timeSinceStart / duration;
                
                if (factor >= 1) {
                    finished = true;
                    factor = 1;
                }

                // Start 0.3 with the default target 1 reaches 1.3 at the end and is clamped to 1,
                // which already happens at 70% of the duration.
                float newAlpha = startingAlpha + target * factor;
                newAlpha = Mathf.Clamp(newAlpha, 0f, 1f);

                // A renderer, when set, takes priority over an image.
                if (renderer != null) {
                    SetAlpha(renderer.material, newAlpha);
                } else if (image != null) {
                    SetAlpha(image, newAlpha);
                }

                if (timeSinceStart >= duration) {
                    finished = true;
                }
            }
        }

        public override void Start() {
            if (image != null) {
                // Re-reading here gives the alpha at the moment the action is added, not when it
                // was configured.
                startingAlpha = image.color.a;
            } else if (renderer != null) {
                startingAlpha = renderer.material.color.a;
            }

            fadeStarted = true;
        }

        public override void Pause() {
            this.fadeStarted = false;
        }

        /// <summary>
        /// Does not re-read the alpha, so the fade continues from the same starting point.
        /// </summary>
        public override void Resume() {
            this.fadeStarted = true;
        }

        public override void Stop() {
            this.finished = true;
            Pause();
        }

        public override bool IsFinished() {
            return finished;
        }

        /// <summary>
        /// Clears progress and the object faded, so a pooled instance can fade another one; the
        /// duration and target value are kept, so a reused instance needs the setters called again.
        /// </summary>
        public override void Reset() {
            fadeStarted = false;
            renderer = null;
            image = null;
            timeSinceStart = 0;
            finished = false;
        }
    }
}
