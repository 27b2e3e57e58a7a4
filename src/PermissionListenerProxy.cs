/*
 * Lets Java report a permission result to C#. The Java listener calls onComplete on this proxy,
 * which runs the granted callback when the result is true and the rejected one otherwise.
 */
using UnityEngine;
using System;

//Callback proxy for Permission Listener Native class
public class PermissionListenerProxy : AndroidJavaProxy {

	private Action onGranted;
	private Action onRejected;
	
	/// <summary>
	/// The base string names the Java interface this proxy implements.
	/// </summary>
	public PermissionListenerProxy(Action onGranted, Action onRejected) : 
		base("com.zombieinfection.utilities.permission.PermissionListener")
	{
		this.onGranted = onGranted;
		this.onRejected = onRejected;
	}
	
	public void onComplete(bool res)
	{
		if(res) {
			onGranted.Invoke();
		} else {
			onRejected.Invoke();
		}
	}
	
}
