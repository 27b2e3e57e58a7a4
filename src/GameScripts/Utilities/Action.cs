/*
 * Base class for what Actions runs: every hook does nothing and IsFinished returns true, so a
 * plain instance is removed and freed on the first Actions.Update.
 */
using UnityEngine;

namespace GameScripts.Utilities {
    public class Action : IPooleable {
        public virtual void Update(float dt) {

        }

        public virtual void Start() {

        }

        public virtual void Stop() {

        }

        public virtual void Pause() {

        }

        public virtual void Resume() {

        }

        public virtual bool IsFinished() {
            return true;
        }

        public GameObject Object {
            get {
                return null;
            }
        }

        public virtual void Reset() {

        }
    }
}
