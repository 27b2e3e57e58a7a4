/*
 * Runs an array of Actions one after another in an endless loop, starting the next one each time
 * the current one finishes and wrapping from the last back to the first. Start must be called
 * before Update does anything. Stop stops and frees the actions from the current one onward and
 * drops the array, after which IsFinished reports true.
 */
using UnityEngine;

namespace GameScripts.Utilities
{
	public class Forever : Action
	{
		Action[] actions;
		int currentAction;
		bool running;
		
		public Forever(){
			this.actions = new Action[1];
		}
		
		public Forever(Action[] actions){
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
			
			actions[currentAction].Update(dt);
			
			if(actions[currentAction].IsFinished()){
				// The finished action is reset before moving on, so it can be started again on the
				// next lap.
				actions[currentAction].Reset();
				currentAction++;
				
				if(currentAction >= actions.Length){
					currentAction = 0;
				}
				
				actions[currentAction].Start();
			}
		}
		
		public override void Stop(){
			if(actions != null) {
				for (int i = currentAction; i < actions.Length; i++)
				{
					actions[i].Stop();
					Pools.free<Action>(actions[i]);
				}
			}
			
			running = false;
			actions = null;
		}
		
		public override void Pause(){
			running = false;
		}
		
		public override void Resume(){
			running = true;
		}
		
		public override bool IsFinished(){
			return (actions == null || currentAction >= actions.Length);
		}
		
		public override void Reset(){
			running = false;
			currentAction = 0;
		}
	}
}
