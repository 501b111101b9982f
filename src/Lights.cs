/*
 * Dims a global light as the day goes on and raises the other "Lights"-tagged lights as it
 * darkens. Awake collects each tagged light whose parent is not named "caverna", along with its
 * starting intensity; lights under "caverna" are only activated. UpdateLights, called directly or
 * through CheckByFloor, maps the hour to a global intensity and scales the collected lights
 * against it. ChangeLightAll switches the collected lights together and swaps the global light's
 * culling mask. Turning ConfigLights off, or pausing, switches them off, and while paused
 * UpdateLights returns early.
 */
using UnityEngine;

public class Lights : MonoBehaviour
{
	public MainClass Ma;

	public Transform GlobalLight;

	private Transform[] tLightsUni;

	private float[] tLightsUniRange;

	private bool lightPaused;

	private float maxIntensity = 3f;

	private float minIntensity = 2f;

	private float minHour;

	private float maxHour;

	private float actHour;

	private float globalIntensity;

	private GameObject[] lightObjects;

	private bool AllLightsOn;

	/// <summary>
	/// Awake replaces 10 with 150, which sizes both arrays. Unfilled slots stay null and are
	/// skipped.
	/// </summary>
	private int maxLights = 10;

	private LayerMask everythingCulling = -1;

	/// <summary>
	/// -8193 clears only bit 13 (value 8192), so this mask leaves out layer 13.
	/// </summary>
	private LayerMask allButCavernaCulling = -8193;

	public Lights()
	{
	}

	private void Awake()
	{
		this.maxLights = 150;
		this.tLightsUni = new Transform[this.maxLights];
		this.tLightsUniRange = new float[this.maxLights];
		this.lightObjects = GameObject.FindGameObjectsWithTag("Lights");
		int num = 0;
		GameObject[] gameObjectArray = this.lightObjects;
		for (int i = 0; i < gameObjectArray.Length; i++)
		{
			GameObject gameObject = gameObjectArray[i];
			if (gameObject.transform.parent.name != "caverna")
			{
				this.tLightsUni[num] = gameObject.transform;
				this.tLightsUniRange[num] = gameObject.transform.GetComponent<Light>().intensity;
				num++;
			}
			else
			{
				gameObject.SetActive(true);
			}
		}
	}

	private void ChangeLight(int floor, bool state)
	{
	}

	public void ChangeLightAll(bool state)
	{
		int num = this.tLightsUni.Length;
		if (num == 0)
		{
			return;
		}
		for (int i = 0; i < num; i++)
		{
			if (this.tLightsUni[i] != null)
			{
				this.tLightsUni[i].gameObject.SetActive(state);
			}
		}
		this.AllLightsOn = state;
		// With the collected lights off, the global light reaches every layer; with them on, it
		// skips layer 13.
		if (!state)
		{
			this.GlobalLight.GetComponent<Light>().cullingMask = this.everythingCulling;
		}
		else
		{
			this.GlobalLight.GetComponent<Light>().cullingMask = this.allButCavernaCulling;
		}
	}

	public void CheckByFloor()
	{
		if (!this.Ma.ConfigLights)
		{
			if (this.AllLightsOn)
			{
				this.ChangeLightAll(false);
			}
			this.AllLightsOn = false;
		}
		else
		{
			if (!this.AllLightsOn)
			{
				this.ChangeLightAll(true);
			}
			this.AllLightsOn = true;
		}
		this.UpdateLights(this.Ma.GetActHour());
	}

	public void PauseLight(bool state)
	{
		if (!this.Ma.ConfigLights)
		{
			return;
		}
		this.lightPaused = state;
		if (state)
		{
			if (this.AllLightsOn)
			{
				this.ChangeLightAll(false);
			}
		}
		else if (!this.AllLightsOn)
		{
			this.ChangeLightAll(true);
		}
	}

	private void Start()
	{
		// Runs after Awake. Darkening starts two hours after THoursMin.
		this.minHour = this.Ma.Gc.THoursMin + 2;
		this.maxHour = this.Ma.Gc.THoursMax;
	}

	public void UpdateLights(float HourInTotal)
	{
		if (this.lightPaused)
		{
			return;
		}
		if (!this.Ma.ConfigLights)
		{
			if (this.AllLightsOn)
			{
				this.ChangeLightAll(false);
			}
			// With ConfigLights off, the global light is held at full strength and the hour is
			// ignored.
			this.GlobalLight.GetComponent<Light>().intensity = this.maxIntensity;
			return;
		}
		if (!this.AllLightsOn)
		{
			this.ChangeLightAll(true);
		}
		this.actHour = HourInTotal;
		if (this.actHour <= this.minHour)
		{
			this.globalIntensity = this.maxIntensity;
		}
		else if (this.actHour >= this.maxHour)
		{
			this.globalIntensity = this.minIntensity;
		}
		else
		{
			// For example, with minHour 10, maxHour 22 and hour 16, the intensity is 3 − 3·(6/12)
			// = 1.5.
			this.globalIntensity = this.maxIntensity - this.maxIntensity * ((this.actHour - this.minHour) / (this.maxHour - this.minHour));
		}
		this.GlobalLight.GetComponent<Light>().intensity = this.globalIntensity;
		// The collected lights stay off only while the global light is at exactly full strength.
		if (this.globalIntensity != this.maxIntensity)
		{
			if (!this.AllLightsOn)
			{
				this.ChangeLightAll(true);
			}
		}
		else if (this.AllLightsOn)
		{
			this.ChangeLightAll(false);
		}
		for (int i = 0; i < this.maxLights; i++)
		{
			if (this.tLightsUni[i] != null)
			{
				if (this.actHour <= this.minHour)
				{
					this.tLightsUni[i].GetComponent<Light>().intensity = 0f;
				}
				else if (this.actHour >= this.maxHour)
				{
					this.tLightsUni[i].GetComponent<Light>().intensity = this.tLightsUniRange[i];
				}
				else
				{
					// Each light gets its stored intensity times (1 − global/3). At 1.5, a light
					// stored at 2 gets 1.
					this.tLightsUni[i].GetComponent<Light>().intensity = this.tLightsUniRange[i] - this.tLightsUniRange[i] * (this.globalIntensity / this.maxIntensity);
				}
			}
		}
	}
}
