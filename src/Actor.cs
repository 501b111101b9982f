/*
 * Builds a random portrait for an actor: Portrait sets sex and race codes, rolls an index for each
 * layer and composes sprite keys such as "body_mw_1". ActorPicture.Draw draws from those keys and
 * leaves blank any layer whose key is empty.
 */
using UnityEngine;

[System.Serializable]
public class Actor
{
	public int aId;
	public bool aModifiedByAddon;
	public string aName;
	public string aSurname;
	public string aTotalName;
	public int aSex;
	public string aSSex;
	public string aImageActor = string.Empty;
	public int aLevel = 1;
	public int aSalary;
	public int aSelected = -1;
	public int aFame;
	
	/// <summary>
	/// Skill values per category. ActorTip reads indices 0 to 11, so the array needs at least
	/// twelve entries.
	/// </summary>
	public float[] skCat;
	
	public string wSSex;
	public int wRace;
	public string wSRace;
	public int wIBody;
	public int wIFace;
	public int wIMouth;
	public int wIEyes;
	public int wIAccesory;
	public int wIUniform;
	public int wIUniformColor;
	public int wIHair;
	public int wIHairColor;
	public int wIBeard;
	public int wIBeardColor;
	public string wSBody = string.Empty;
	public string wSFace = string.Empty;
	public string wSMouth = string.Empty;
	public string wSEyes = string.Empty;
	public string wSAccesory = string.Empty;
	public string wSUniform = string.Empty;
	public string wSHair = string.Empty;
	public string wSBeard = string.Empty;

	public void Portrait()
	{
		if (this.aSex==0) this.wSSex = "m";
		else this.wSSex = "w";

		// Random.Range with ints excludes the upper bound, so wRace is 0 or 1, and Range(1,4)
		// below gives 1 to 3.
		this.wRace = Random.Range(0,2);
		if (this.wRace==0) this.wSRace = "w";
		else this.wSRace = "b";

		this.wIBody = 1;
		this.wSBody = "body_"+this.wSSex+this.wSRace+"_"+this.wIBody;

		this.wIFace = Random.Range(1,4);
		this.wSFace = "head_"+this.wSSex+this.wSRace+"_"+this.wIFace;

		if (this.aSex==0) 
		{
			this.wIMouth = Random.Range(1,10);
			this.wSMouth = "mouth_"+this.wSSex+this.wSRace+"_"+this.wIMouth;
		}
		else
		{
			this.wIMouth = Random.Range(1,11);
			// Mouth keys for aSex other than 0 leave out the race code, as in "mouth_w_7".
			this.wSMouth = "mouth_"+this.wSSex+"_"+this.wIMouth;
		}

		if (this.aSex==0)
		{
			this.wIEyes = Random.Range(1,15);
		}
		else
		{
			this.wIEyes = Random.Range(1,15);
		}
		this.wSEyes = "eyes_"+this.wSSex+this.wSRace+"_"+this.wIEyes;

		int randomNum;
		if (this.aSex==0)
		{
			// Only a roll of 4 passes, so one actor in five gets an accessory. Otherwise
			// wIAccesory keeps its prior value, which is 0 on a new Actor, and no accessory key is
			// built.
			randomNum = Random.Range(0,5);
			if (randomNum>3)
			{
				this.wIAccesory = Random.Range(1,5);
			}
		}
		else
		{
			randomNum = Random.Range(0,5);
			if (randomNum>3)
			{
				this.wIAccesory = Random.Range(1,7);
			}
		}
		if (this.wIAccesory>0) this.wSAccesory = "accesory_"+this.wSSex+"_"+this.wIAccesory;

		if (this.aSex==0) this.wIUniform = Random.Range(1,25);
		else this.wIUniform = Random.Range(1,25);
		this.wSUniform = "shirt_"+this.wSSex+"_"+this.wIUniform;

		if (this.aSex==0)
		{
			// Rolls of 3 to 9 pass, so seven in nine of these actors get hair. Without hair,
			// wSHair stays empty and no hair colour is rolled here.
			randomNum = Random.Range(1,10);
			if (randomNum>2)
			{
				this.wIHair = Random.Range(1,18);
				this.wSHair = "hair_"+this.wSSex+"_"+this.wIHair;
				this.wIHairColor = Random.Range(1,10);
			}
		}
		else
		{
			this.wIHair = Random.Range(1,16);
			this.wSHair = "hair_"+this.wSSex+"_"+this.wIHair;
			this.wIHairColor = Random.Range(1,10);
		}

		if (this.aSex==0)
		{
			randomNum = Random.Range(1,10);
			if (randomNum>2)
			{
				this.wIBeard = Random.Range(1,15);
				this.wSBeard = "beard_"+this.wIBeard;
				// The beard takes the hair colour when one was rolled. With a hair colour of 0 it
				// gets its own roll of 1 to 9.
				if (this.wIHairColor>0) this.wIBeardColor = this.wIHairColor;
				else this.wIBeardColor = Random.Range(1,10);
			}
		}
	}
}
