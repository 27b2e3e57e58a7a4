/*
 * Event payload that carries a brain count to its handlers.
 */
using UnityEngine;
using System;

public class BrainEventArgs : EventArgs
{
	public int brains;
	
	public BrainEventArgs(int Brain)
	{
		brains = Brain;
	}
}
