/*
 * Swings a light up and down around its X axis, facing sideways at 90 or 270 degrees depending on
 * isLeft. A coroutine restarts itself every 0.02 s. It changes the angle by increment degrees only
 * once tSpeed seconds have passed since the last change.
 */
using System;
using System.Collections;
using UnityEngine;

public class LightRotation : MonoBehaviour
{
	public bool isLeft;

	private float tCycle;

	private float tAux;

	private bool goingUp = true;

	/// <summary>
	/// The names are swapped: maxLimit is the lower bound (335) and minLimit is the upper bound
	/// (345) of the swing.
	/// </summary>
	private float maxLimit = 335f;

	private float minLimit = 345f;

	private float increment = 0.5f;

	private float tSpeed = 0.1f;

	public LightRotation()
	{
	}

	private void Start()
	{
		if (!this.isLeft)
		{
			base.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(this.minLimit, this.maxLimit), 270f, 0f);
		}
		else
		{
			base.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(this.minLimit, this.maxLimit), 90f, 0f);
		}
	}

	private void OnEnable()
	{
		this.StartSubRoutine();
	}

	public void StartSubRoutine()
	{
		base.StartCoroutine(this.SubRoutineMovement());
	}

	private IEnumerator SubRoutineMovement()
	{
		yield return new WaitForSeconds(0.02f);
		this.tAux = Time.time;
		if (this.tAux > this.tCycle)
		{
			this.tCycle = this.tAux + this.tSpeed;
			if (this.goingUp)
			{
				this.transform.eulerAngles = new Vector3(this.transform.localEulerAngles.x - this.increment, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z);
			}
			else
			{
				this.transform.eulerAngles = new Vector3(this.transform.localEulerAngles.x + this.increment, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z);
			}
			// Going up subtracts from X. For example, 335.2 − 0.5 = 334.7 falls below 335, so the
			// swing turns and starts adding.
			if (this.transform.localEulerAngles.x < this.maxLimit)
			{
				this.goingUp = false;
			}
			else if (this.transform.localEulerAngles.x > this.minLimit)
			{
				this.goingUp = true;
			}
		}
		// Instead of looping, each pass starts a fresh coroutine.
		this.StartSubRoutine();
	}
}
