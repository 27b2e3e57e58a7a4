/*
 * Writes each element of an int array to the log, one message per element.
 */
using UnityEngine;

public class CodeUtilities : MonoBehaviour {

 	public  void PrintArray(int[] array)
	{
		for(int i= 0; i < array.Length; i++)
		{
			print(array[i]);
		}
	}

}
