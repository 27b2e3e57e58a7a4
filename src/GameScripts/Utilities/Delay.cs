using UnityEngine;

namespace GameScripts.Utilities {
	/// <summary>
	/// Action that finishes after a set time has passed while running.
	/// </summary>
	public class Delay : Action {
		private float delay, currentTime;
		private bool running;

		public Delay(){}

		public Delay(float delay){
			this.delay = delay;
		}

		public void SetDuration(float duration){
			this.delay = duration;
		}

		override public void Update(float dt){
			if (running) {
				currentTime += dt;
			}
		}

		override public void Start(){
			running = true;
			currentTime = 0;
		}

		override public void Stop(){
			running = false;
			// Stop jumps to the end, so IsFinished becomes true right away.
			currentTime = this.delay;
		}

		override public void Pause(){
			running = false;
		}

		override public void Resume(){
			running = true;
		}

		override public bool IsFinished(){
			// A delay of zero is finished at once.
			return currentTime >= delay;
		}

		/// <summary>
		/// Reset leaves it not running; Start must be called to count again.
		/// </summary>
		override public void Reset(){
			running = false;
			currentTime = 0;
		}
	}
}
