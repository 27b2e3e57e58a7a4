/*
 * Holds one Pool per type in a static dictionary, creating and registering a pool the first time
 * get is asked for that type, and routes freed objects back to the pool for their type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameScripts.Utilities
{
	public class Pools  {

		static Dictionary<System.Type, IPool> pools = new Dictionary<System.Type, IPool>();

		public static Pool<T> set<T>(Pool<T> pool) where T : class, IPooleable, new(){
			var type = typeof(T);
			
			if(pools.ContainsKey(type)) {
				throw new ArgumentException("Pool with type " + type.Name + " already registered.");
			}
			
			pools.Add(type, pool);
			
			return pool;
		}

		public static Pool<T> get<T>() where T : class, IPooleable, new(){

			var type = typeof(T);
			Pool<T> pool = null;
			
			if(pools.ContainsKey(type)) {
				pool = (Pool<T>) pools[type];
			} else {
				pool = new Pool<T>();
				
				pool = set(pool);
			}
			
			return pool;
		}
		
		public static void free<T>(T value) where T : class, IPooleable, new(){
			if(value == null) {
				throw new ArgumentNullException("Object cannot be null.");
			}
			
			// The lookup uses the runtime type, not T, so free<Action> on a FadeOut goes to the
			// FadeOut pool; nothing happens for a value whose type has no registered pool.
			var objectType = value.GetType();

			if(pools.ContainsKey(objectType)) {
				IPool pool = pools[objectType];
				pool.free(value);
			}
		}

		public static void freeAll<T>(List<T> values) where T : class, IPooleable, new() {
			if(values == null) {
				throw new ArgumentNullException("Cannot free null list of Objects.");
			}

			for(int x = 0, size = values.Count; x < size; x++) {
				// Each element goes through free, so a null element throws ArgumentNullException
				// partway through the list.
				Pools.free(values[x]);
			}
		}
	}
}
