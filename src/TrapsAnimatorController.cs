/*
 * Drives a trap's end animation: it times from Start and sets the Animator bool "trapIsFinish"
 * once, endAnimDuration before the trap's duration runs out.
 */
using UnityEngine;
using Gameplay;

public class TrapsAnimatorController : MonoBehaviour {
	private float timer;
	private Traps trap;
	private Animator trapsAnimator;
	[SerializeField]
	private float endAnimDuration = 1.0f;
	private bool trapStarted, trapEnd;

	// Use this for initialization
	void Start () {
		trap = GetComponent<Gameplay.Traps>();
		trapStarted = true;
		trapEnd = false;
		trapsAnimator = trap.gameObject.GetComponentInChildren<Animator>();
		trapsAnimator.SetBool("trapIsFinish", false);
		timer = 0.0f;
	
	}
	
	// Update is called once per frame
	void Update () {
		if (trapStarted) { 
			timer += Time.deltaTime;
			// Example: TrapDuration 5 and endAnimDuration 1 set the flag at 4 s, and trapEnd keeps
			// it from being set again.
			if(timer >= (trap.TrapDuration - endAnimDuration) && !trapEnd)
			{
				trapsAnimator.SetBool("trapIsFinish", true);
				trapEnd = true;
			}
		}
	}
}
