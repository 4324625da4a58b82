/*
 * Schedules an action after a delay. It creates a separate DelayInvoke GameObject that holds a
 * processor, and returns a handle that can cancel the action or run it early.
 */
using System;
using UnityEngine;

public static class DelayInvokeExtension
{
	public static DelayInvoker DelayInvoke(this GameObject obj, float delay, Action action){
		var go = new GameObject ("DelayInvoke");
		var processor = go.AddComponent<DelayInvokerProcessor> ();
		processor.StartDelayInvoke (delay, action);
		return new DelayInvoker (processor);
	}

	public static DelayInvoker DelayInvoke(this MonoBehaviour obj, float delay, Action action){
		return DelayInvoke (obj.gameObject, delay, action);
	}
}
