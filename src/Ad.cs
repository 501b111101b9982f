/*
 * Serializable record for one ad, with per-language name and description fields, image keys, an
 * owner that starts at -1, audience and rating numbers, block and expiry counters, and payment and
 * penalty amounts.
 */
using UnityEngine;

[System.Serializable]
public class Ad {
	public string aImageTV = string.Empty;
	public string aImagePoster = string.Empty;
	public int aId;
    public string aName;
	public string aName_en;
	public string aName_es;
	public string aName_ru;
	public string aName_de;
	public string aName_fr;
	public string aName_pt;

	public string aArgument;
	public string aArgument_en;
	public string aArgument_es;
	public string aArgument_ru;
	public string aArgument_de;
	public string aArgument_fr;
	public string aArgument_pt;

	public bool aModifiedByAddon;
	public int aOwner = -1;
	public int aAudience;
	public int aPercent;
	/// <summary>
	/// AdTip shows a no-audience face when this is -1 and otherwise uses it as an index into
	/// Ma.Gc.AudienceGc.
	/// </summary>
	public int aTarget;
    public float aRating;
	/// <summary>
	/// AdTip treats aExpire minus aExpireDone as the days left, and aBlocks minus aBlocksDone as
	/// the blocks left.
	/// </summary>
	public int aExpire = 1;
	public int aBlocks;
	public int aBlocksDone;
	public int aBlocksTemporal;
	public int aByplayer;
	public int aGold;
	public int aPenalty;
	public int aExpireDone;
	public int aMinStatus;
	public int aMaxStatus;
}
