/*
 * Runs an array of Actions in order, once. Start starts the first action. Each Update either
 * updates the current action or, when it reports finished, starts the next one. The sequence
 * reports finished after the last action ends.
 */
using UnityEngine;

namespace GameScripts.Utilities
{
	public class Sequence : Action {
		Action[] actions;
		int currentAction;
		bool running;
		bool finished;
		
		private static Action[] dummyActions = {new Action()};
		
		public Sequence(){
			this.actions = new Action[1];
		}
		
		public Sequence(Action[] actions){
			this.actions = actions;
		}
		
		public void SetActions(Action[] actions){
			this.actions = actions;
		}
		
		public override void Start(){
			actions[currentAction].Start();
			running = true;
		}
		
		public Action Get(int index){
			return actions[index];
		}
		
		public int Size{
			get{
				return actions.Length;
			}
		}
		
		public override void Update (float dt){
			if(!running || actions == null || currentAction >= actions.Length){
				return;
			}
			
			// A finish is noticed on the frame after it happens, and the newly started action is
			// not updated until the following frame.
			if(actions[currentAction].IsFinished()){
				currentAction++;
				
				if(currentAction >= actions.Length){
					this.finished = true;
					return;
				}
				
				actions[currentAction].Start();
			} else {
				actions[currentAction].Update(dt);
			}
		}
		
		public override void Stop(){
			if(actions != null) {
				for (int i = currentAction; i < actions.Length; i++)
				{
					actions[i].Stop();
				}
			}
			
			finished = true;
			running = false;
		}
		
		public override void Pause(){
			running = false;
		}
		
		public override void Resume(){
			running = true;
		}
		
		public override bool IsFinished(){
			return finished;
		}
		
		public override void Reset(){
			// Every child is returned to the pools and the array is replaced by a shared
			// one-element placeholder, so the children must not be used after the sequence is
			// reset.
			for (int i = 0; i < actions.Length; i++) {
				Pools.free<Action> (actions[i]);
			}
			
			actions = dummyActions;
			running = false;
			finished = false;
			currentAction = 0;
		}
	}
}
