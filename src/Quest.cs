/*
 * Holds one quest's data as plain public fields with no logic or checks, so callers must keep
 * pairs like qMinYear and qMaxYear consistent.
 */
using UnityEngine;

/// <summary>
/// Lets Unity serialize these public fields when a Quest is held by a serialized object.
/// </summary>
[System.Serializable]
public class Quest {

	public int      qId;

	public int      qGenre;
	public int      qType;

	public int      qImage;

	public int      qDificulty;

	public int      qHourlaunch;
	public int      qMinutelaunch;
	public int      qTime;

	public float    qRating;

	public string   qTAd;

	public string   qTNewad;
	public string   qTOldad;

	public int      qMinYear;
	public int      qMaxYear;

	public int      qRewardGold;
	public int      qRewardFame;
}
