/*
 * Runs time-based actions on objects in the style of Cocos2D. Factory methods take a pooled action
 * of the wanted type and configure it. AddAction starts an action and puts it in one static list.
 * Update, called with the elapsed time, ticks each unfinished action and passes finished ones to
 * Pools.free. Factories only build actions, and nothing runs until the result is passed to
 * AddAction. Clear stops and frees everything at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameScripts.Utilities;
using Spine.Unity;

namespace GameScripts.Utilities {
    /** The Actions class allow node manipulation as Cocos2D does by passing an Action object that is executed */
    public class Actions {
        /// <summary>
        /// Shared by the whole program. An action stays here from AddAction until Update finds it
        /// finished or Clear empties the list.
        /// </summary>
        private static List<Action> actionsPending = new List<Action>();

        /// <summary>
        /// Finished state is checked before ticking, so an action that finishes inside its own
        /// Update stays listed until the next call. Count is read on each pass, so actions added
        /// during the loop are ticked in the same call.
        /// </summary>
        public static void Update(float dt) {
            for (int i = 0; i < actionsPending.Count; i++) {
                Action action = actionsPending[i];
                if (action.IsFinished()) {
                    // Removing at i shifts the next action into slot i, so i steps back to update
                    // it this call.
                    actionsPending.RemoveAt(i--);
                    free(action);
                } else {
                    action.Update(dt);
                }
            }
        }

        public static void AddAction(Action action) {
            actionsPending.Add(action);
            // Start runs at once, not on the next Update; FadeIn, for example, reads its starting
            // alpha here.
            action.Start();
        }
        

        /// <summary>
        /// Takes an instance of T from Pools instead of constructing one, so each factory below
        /// must set every value the action relies on.
        /// </summary>
        private static T action<T>() where T : Action, new() {
            return Pools.get<T>().obtain();
        }

        private static void free(Action action) {
            Pools.free(action);
        }

        /// <summary>
        /// With no target argument, the FadeIn keeps the target it already holds: 1 on a new
        /// instance, or the last value set on a reused one.
        /// </summary>
        public static Action FadeIn(Image image, float duration) {
            FadeIn fadeIn = action<FadeIn>();
            fadeIn.SetTarget(image);
            fadeIn.SetDuration(duration);
            return fadeIn;
        }

        public static Action FadeIn(Image image, float duration, float target) {
            FadeIn fadeIn = action<FadeIn>();
            fadeIn.SetTarget(image);
            fadeIn.SetDuration(duration);
            fadeIn.SetTargetValue(target);
            return fadeIn;
        }
        
        public static Action FadeIn(Renderer renderer, float duration) {
            FadeIn fadeIn = action<FadeIn>();
            fadeIn.SetTarget(renderer);
            fadeIn.SetDuration(duration);
            return fadeIn;
        }

        public static Action FadeIn(Renderer renderer, float duration, float target) {
            FadeIn fadeIn = action<FadeIn>();
            fadeIn.SetTarget(renderer);
            fadeIn.SetDuration(duration);
            fadeIn.SetTargetValue(target);
            return fadeIn;
        }

        public static Action FadeOut(Renderer renderer, float duration, float target) {
            FadeOut fadeOut = action<FadeOut>();
            fadeOut.SetTarget(renderer);
            fadeOut.SetDuration(duration);
            fadeOut.SetTargetValue(target);
            return fadeOut;
        }

        public static Action FadeOut(Renderer renderer, float duration) {
            FadeOut fadeOut = action<FadeOut>();
            fadeOut.SetTarget(renderer);
            fadeOut.SetDuration(duration);
            return fadeOut;
        }

        public static Action FadeOut(Image image, float duration, float target) {
            FadeOut fadeOut = action<FadeOut>();
            fadeOut.SetTarget(image);
            fadeOut.SetDuration(duration);
            fadeOut.SetTargetValue(target);
            return fadeOut;
        }

        public static Action FadeOut(Image image, float duration) {
            FadeOut fadeOut = action<FadeOut>();
            fadeOut.SetTarget(image);
            fadeOut.SetDuration(duration);
            return fadeOut;
        }

        public static Action FadeOut(SkeletonAnimation skeleton, float duration) {
            FadeOut fadeOut = action<FadeOut>();
            fadeOut.SetTarget(skeleton);
            fadeOut.SetDuration(duration);
            return fadeOut;
        }

        /// <summary>
        /// The given actions are handed to one pooled Sequence, and each call takes its own
        /// instance.
        /// </summary>
        public static Action Sequence(params Action[] actions) {
            Sequence sequence = action<Sequence>();
            sequence.SetActions(actions);
            return sequence;
        }

        public static Action Forever(params Action[] actions) {
            Forever forever = action<Forever>();
            forever.SetActions(actions);

            return forever;
        }

        public static Action Delay(float duration) {
            Delay delay = action<Delay>();
            delay.SetDuration(duration);
            return delay;
        }

        /// <summary>
        /// Wraps a callback that takes one object; the parameter defaults to null and is stored
        /// with it.
        /// </summary>
        public static Action Run(Action<object> runAction, object parameter = null) {
            Run run = action<Run>();
            run.SetRunAction(runAction);
            run.SetParameter(parameter);
            return run;
        }

        /// <summary>
        /// Unfinished actions get Stop before returning to the pool; finished ones are freed
        /// directly.
        /// </summary>
        public static void Clear() {
            for (int i = 0; i < actionsPending.Count; i++) {
                Action action = actionsPending[i];

                if (!action.IsFinished()) {
                    action.Stop();
                }
                free(action);
            }
            // The list is emptied only after the loop, so the indices stay valid while freeing.
            actionsPending.Clear();
        }
    }
}
