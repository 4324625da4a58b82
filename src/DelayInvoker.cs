/*
 * DelayInvoker is a handle to a DelayInvokerProcessor. The processor stays disabled until
 * StartDelayInvoke, then counts down each frame. It runs the action once, logs any exception, and
 * destroys its own GameObject.
 */
using System;
using UnityEngine;

public sealed class DelayInvoker
{
	DelayInvokerProcessor processor;
	internal DelayInvoker (DelayInvokerProcessor processor)
	{
		this.processor = processor;
	}
	public void StopInvoke(){
		if (processor != null) {
			processor.enabled = false;
			UnityEngine.Object.Destroy (processor.gameObject);
		}
	}
	public void InvokeNow(){
		processor.InvokeAction ();
	}
}

internal sealed class DelayInvokerProcessor : MonoBehaviour
{
	Action action;
	float delay;
	void Awake(){
		enabled = false;
	}
	internal void StartDelayInvoke (float delay, Action action){
		this.delay = delay;
		this.action = action;
		enabled = true;
	}
	void Update(){
		// Example: a delay of 1 at 60 fps fires on about the 60th frame.
		delay -= Time.deltaTime;

		if (delay <= 0) {
			InvokeAction ();
		}
	}
	internal void InvokeAction(){
		try{
			if (action != null) {
				action ();
			}
		} catch(Exception ex){
			Debug.LogException (ex);
		}
		enabled = false;
		UnityEngine.Object.Destroy (gameObject);
	}
}
