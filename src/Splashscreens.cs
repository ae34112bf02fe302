/*
 * Steps through the splash objects from the last index down, swapping one every SplashDuration
 * seconds, then destroys itself. With three entries, it hides 2 and shows 1, then hides 1 and is
 * destroyed.
 */
using System;
using UnityEngine;

internal class Splashscreens : MonoBehaviour
{
	private void Awake()
	{
		if (this.Splashs.Length > 0)
		{
			this.nbRemaining = this.Splashs.Length - 1;
		}
	}

	private void Update()
	{
		this.timer += Time.deltaTime;
		if (this.timer > this.SplashDuration)
		{
			this.timer = 0f;
			this.DisplaySplashscreen();
		}
	}

	internal void DisplaySplashscreen()
	{
		this.Splashs[this.nbRemaining].SetActive(false);
		this.nbRemaining--;
		if (this.nbRemaining > 0)
		{
			this.Splashs[this.nbRemaining].SetActive(true);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public GameObject[] Splashs;

	private int nbRemaining;

	public float SplashDuration = 1f;

	private float timer;
}
