/*
 * Wraps a callback taking one object parameter as an Action that invokes it once, either on Start
 * or on the first Update, and then reports finished.
 */
using UnityEngine;
using System;

namespace GameScripts.Utilities
{
	public class Run : Action {
		private bool finished = false;
		private Action<object> action;
		private object parameter;
		private static Action<object> dummyCallback = (object dummy) => {};
		
		public Run(){
			action = (object something) => {};
		}
		
		public Run(Action<object> action) : this(action, null) {
		}
		
		public Run(Action<object> action, object parameter){
			this.action = action;
			this.parameter = parameter;
		}
		
		public void SetRunAction(Action<object> action){
			this.action = action;
		}
		
		public void SetParameter(object parameter){
			this.parameter = parameter;
		}
		
		public override void Update (float dt){
			Start();
		}
		
		public override void Start (){
			// The finished flag keeps the callback to a single call, since Update calls Start on
			// every frame.
			if(finished){
				return;
			}
			
			action(parameter);
			
			finished = true;
		}
		
		public override void Stop(){
			
		}
		
		public override void Pause(){}
		
		public override void Resume() {}
		
		public override bool IsFinished(){
			return finished;
		}
		
		public override void Reset(){
			finished = false;
			// Swapping in the shared no-op callback means a reused Run does nothing until
			// SetRunAction supplies a new one; the parameter is kept.
			action = dummyCallback;
		}
	}
}
