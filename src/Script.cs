/*
 * Serializable record for one script: identity and owner, texts, genre, actors, roles and era,
 * ratings, readiness flags, sequel link, production progress and three event slots. Actor, role,
 * era, production type and event fields start at -1 rather than 0.
 */
using UnityEngine;
[System.Serializable]
public class Script
{
	public int sId;
	public int sOwner;

	public string sNameOriginal =string.Empty;
	public string sName;
	public string sAuthor;
	public string sBody;
	public string sBodyPlayer = string.Empty;
	
	public int sGenre;
	public int sActor1 = -1;
	public int sActor2 = -1;
	public int sRole1 = -1;
	public int sRole2 = -1;
	public int sEra = -1;
	
	public int sWorkerId;

	public float sFinalRating;
	public float sQuality;
	public float sQualityWorkerDone;
	public int sRandomDone;
	public bool sReady;
	public bool sReadyActors;
	public bool sInProduction;
	public bool sActorsInit;

	public float sActor1Rating;
	public float sActor2Rating;
	public float sResourcesRating;
	
	public bool sPreSequel;
	public int sPreSequelMovieId = -1;
	public int sNumeral=1;

	public bool sProductionPaused;
	public bool sProductionFinished;
	public float sProductionTimeLeft;
	public float sProductionTimeTotal;
	public int sProductionType = -1;
	/// <summary>
	/// Always holds ten production values when created.
	/// </summary>
	public int[] sProductionValues = new int[10];

	public int sSpecial;

	/// <summary>
	/// Each of the three event slots pairs an id, a time and an answer flag, with id and time
	/// starting at -1.
	/// </summary>
	public int sEvent1=-1;
	public float sEvent1Time=-1f;
	public bool sEvent1Answer;
	
	public int sEvent2=-1;
	public float sEvent2Time=-1f;
	public bool sEvent2Answer;
	
	public int sEvent3=-1;
	public float sEvent3Time=-1f;
	public bool sEvent3Answer;
	
}
