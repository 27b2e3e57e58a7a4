/*
 * Keeps a stack of reusable instances of T, filled with 12 at construction. obtain pops one, or
 * creates a new instance when the stack is empty, and free resets an instance before pushing it
 * back.
 */
using System;
using System.Collections.Generic;

namespace GameScripts.Utilities {
	public class Pool<T>: IPool where T : class, IPooleable, new(){
		private Stack<T> pool = new Stack<T>(12);
		
		public Pool(){
			for(int i = 0; i < 12; i++){
				pool.Push(new T());
			}
		}
		
		private T get(){
			if(pool.Count < 1){
				return new T();
			}
			
			return pool.Pop();
		}
		
		public T obtain(){
			return get();
		}
		
		public void free(T t){
			t.Reset();
			
			pool.Push(t);
		}

		public void free(object value){
			var t = (T)value;
			
			t.Reset();
			
			pool.Push(t);
		}
	}
}
