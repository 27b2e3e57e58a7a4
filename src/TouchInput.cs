/*
 * Each frame adds one to a running count for every active touch, never resetting it, and prints
 * the count after each increment.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {
    
    
	
	private Ray ray;
	private RaycastHit2D hit2D;
	private Vector3 rayhitpos;
	private int fingerCount;
	
   
    
	void Start () {
		
	}

  
	
	void Update () {
        foreach (Touch finger in Input.touches) {
                fingerCount++;
                print ( fingerCount);
		}
		
	}
}
