/*
 * Models a grid of antennas, Ma.Gc.AntenaMap, that players buy to grow their channel audience.
 * InitAntenas fills the grid once with random viewers, cost and up to two audience groups per
 * cell. BuyAntena for a given cell and BuyAntenaIA for a random one both end in SetAntena, which
 * prices and sizes the antenna from the buyer's current count, adds its viewers to the channel and
 * the airing block, claims it and may raise the buyer's status. GetAvailableAntenas turns fame
 * into a count of antennas still allowed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Antena
{
	public int id;
	public int viewers;
	public int viewersFinal;
	public int fame;
	public int cost;
	public int costFinal;
	public float modifierViewers;
	public float modifierCost;
	/// <summary>
	/// -1 means unowned; the audience fields use -1 for no group.
	/// </summary>
	public int owner = -1;
	public int audience0 = -1;
	public int audience1 = -1;
	public int audience2 = -1;

	public Antena() {
	}
}

public class Antenas
{
	public MainClass Ma;

	public Antenas ()
	{

	}

	//Check number of antenas that owns a player
	public int GetOwnedAntenas (int idPlayer)
	{
		int cc = 0;
		Antena theAntena;

		for (int x = 0; x < Ma.Gc.AntenaMapX; x++) {
			for (int y = 0; y < Ma.Gc.AntenaMapY; y++) {
				theAntena = Ma.Gc.AntenaMap [x, y];
				if (theAntena.owner == idPlayer) {
					cc++;
				}
			}
		}

		return cc;
	}

	//Check the Multiplier, Bonus based on number of antenas 
	public int GetAudienceMultiplier (int idPlayer)
	{
		int numberOfAntenas = GetOwnedAntenas (idPlayer);

		// Example: owning 2 antennas gives 5, and three or more give 10.
		if (numberOfAntenas == 0) {
			return 1;
		}
		if (numberOfAntenas == 1) {
			return 3;
		}
		if (numberOfAntenas == 2) {
			return 5;
		}
		return 10;
	}

	//Calculate the final cost of an antenna
	public int GetAntenaCost (int idPlayer, Antena theAntena)
	{
		// Example: a base cost of 50000 while owning 2 antennas costs 150000.
		return theAntena.cost * (1 + GetOwnedAntenas (idPlayer));
	}

	//Calculate the final potency of an antenna
	public int GetAntenaPotency (int idPlayer, Antena theAntena)
	{
		return theAntena.viewers * GetAudienceMultiplier (idPlayer);
	}

	public int GetAvailableAntenas (int idPlayer)
	{
		int nneed = Ma.Gc.AntenaFame;
		int cur = Ma.Gc.Players [idPlayer].pFame;

		if (cur < nneed) {
			return 0;
		}

		// cur / nneed is integer division, so fame 2500 with AntenaFame 1000 gives 2, and owning 1
		// leaves 1 available.
		int nreq = Mathf.CeilToInt(cur / nneed);
		int antenasOwned = GetOwnedAntenas (idPlayer);
		if (antenasOwned > nreq) {
			return 0;
		}

		return (nreq - antenasOwned);
	}

	public void CheckFameAntenaPlayer(int idPlayer) {
		if (!Ma.Gc.Players [idPlayer].isHuman) {
			return;
		}

		Player player = Ma.Gc.Players [idPlayer];
		// pAntenaFame[0] holds the next fame threshold; crossing it sends one email and moves it
		// to the next multiple, e.g. fame 2500 with AntenaFame 1000 sets 3000.
		if (player.pFame > player.pAntenaFame [0]) {
			int num_antenas = player.pFame / Ma.Gc.AntenaFame;
			
			if (num_antenas > 0) {
				player.pAntenaFame [0] = (num_antenas + 1) * Ma.Gc.AntenaFame;
				Ma.Em.SendEmailAntenaUpgradeWarning();

				Debug.Log("WE SET FAME VALUE AS (" + num_antenas + ") " + player.pAntenaFame [0]);
				Debug.Log("SEND EMAIL FAME ANTENA");
			}
		}
	}

	public void BuyAntena (int idPlayer, int idAntenaX, int idAntenaY)
	{
		if (idAntenaX < 0 || idAntenaY < 0 || idAntenaX >= Ma.Gc.AntenaMapX || idAntenaY >= Ma.Gc.AntenaMapY) {
			Debug.Log ("Antena is out of bounds (" + idAntenaX + "," + idAntenaY + ")");
			return;
		}
		Antena theAntena = Ma.Gc.AntenaMap [idAntenaX, idAntenaY];
		if (theAntena.owner > -1) {
			Debug.Log ("Antena belongs to player " + theAntena.owner);
			return;
		}

		SetAntena (idPlayer, theAntena);

		Ma.S_Antenas.RefreshMap ();
	}

	public void BuyAntenaIA (int idPlayer)
	{
		bool found = false;
		int cc = -1;
		int rndX, rndY;
		Antena tAntena = null;

		// The first 200 tries accept only unowned cells without audience groups, later tries
		// accept any unowned cell, and once the counter passes 500 it returns without buying.
		while (!found) {
			cc++;

			rndX = (int)UnityEngine.Random.Range (0f, Ma.Gc.AntenaMapX);
			rndY = (int)UnityEngine.Random.Range (0f, Ma.Gc.AntenaMapY);

			tAntena = Ma.Gc.AntenaMap [rndX, rndY];

			if (tAntena.owner == -1) {
				if (cc < 200) {
					if (tAntena.audience0 == -1 && tAntena.audience1 == -1) {
						found = true;
					}
				} else {
					found = true;
				}
			}

			if (cc > 500) {
				return;
			}
		}
		if (tAntena != null) {
			SetAntena (idPlayer, tAntena);
		}
	}

	private void SetAntena(int idPlayer, Antena theAntena) {
		// Both are computed before owner is set, so the antenna being bought is not yet in the
		// count.
		theAntena.viewersFinal = Ma.ATs.GetAntenaPotency (idPlayer, theAntena);
		theAntena.costFinal = Ma.ATs.GetAntenaCost (idPlayer, theAntena);

		int theActPlayerAudience = Ma.Gc.Players [idPlayer].pChannelAudience;
		Ma.Gc.Players [idPlayer].pChannelAudience += theAntena.viewersFinal;

		// Modify on air audience
		if (Ma.Gc.ActBlock > -1) {
			if (!Ma.Au.dayBlock [1, idPlayer, Ma.Gc.ActBlock].bBlockAwards) { //block awards dont change audience
				if (Ma.Au.dayBlock [1, idPlayer, Ma.Gc.ActBlock].bAudienceNum > 0) {

					// The airing block gains the same share of the new viewers that it already
					// held of the channel. Example: 30000 of 100000 is 30 percent, so a
					// 20000-viewer antenna adds 6000.
					int cc = Mathf.CeilToInt ((float)Ma.Au.dayBlock [1, idPlayer, Ma.Gc.ActBlock].bAudienceNum / (float)theActPlayerAudience * 100);
					float newViewers = (float)theAntena.viewersFinal * (float)cc * 0.01f;
					int newAudiencia = Mathf.CeilToInt ((float)(Ma.Au.dayBlock [1, idPlayer, Ma.Gc.ActBlock].bAudienceNum + (int)newViewers));

					Ma.Au.dayBlock [1, idPlayer, Ma.Gc.ActBlock].bAudienceNum = newAudiencia;
					if (idPlayer == Ma.HeroScript.pInt) {
						Ma.Au.showTvData ();
						Ma.TvPicture.ShowChannel (true);
					}
				}
			}
		}
		theAntena.owner = idPlayer;
		if (theAntena.audience0 > -1) {
			Ma.Gc.AudienceRandomize [theAntena.audience0] += Ma.Gc.AntenaGroupValue;
		}
		if (theAntena.audience1 > -1) {
			Ma.Gc.AudienceRandomize [theAntena.audience1] += Ma.Gc.AntenaGroupValue;
		}

		//Upgrade the status
		Ma.Gc.Players [idPlayer].RefreshAntenas (idPlayer);
		int isOwned = Ma.Gc.Players [idPlayer].pOwnedAntenas;
		// Status rises to 2, 3 or 4 only on reaching exactly 2, 4 or 6 antennas, and is never
		// lowered here.
		if (isOwned == 2) {
			if (Ma.Gc.Players [idPlayer].pStatus < 2) {
				Ma.Gc.Players [idPlayer].pStatus = 2;
			}
		} else if (isOwned == 4) {
			if (Ma.Gc.Players [idPlayer].pStatus < 3) {
				Ma.Gc.Players [idPlayer].pStatus = 3;
			}
		} else if (isOwned == 6) {
			if (Ma.Gc.Players [idPlayer].pStatus < 4) {
				Ma.Gc.Players [idPlayer].pStatus = 4;
			}
		}

	}

	public void InitAntenas ()
	{
		// A filled cell [0,0] means the grid already exists, so repeat calls keep it.
		if (Ma.Gc.AntenaMap [0, 0] == null) {
			Antena auxAntena;
			int cont = 0;
			int chose;
			int audiencia0, audiencia1;
			float remover = 1f;
			float cantidad = 0.15f;

			for (int x = 0; x < Ma.Gc.AntenaMapX; x++) {
				for (int y = 0; y < Ma.Gc.AntenaMapY; y++) {
					audiencia0 = -1;
					audiencia1 = -1;
					remover = 1f;

					auxAntena = new Antena ();
					auxAntena.id = cont;
					// 7 of 10 cells get one audience group and 3 of 10 a second, distinct one;
					// groups whose CustomOptions entry is -1 are rerolled.
					chose = UnityEngine.Random.Range (0, 10);
					if (chose > 2) {
						remover -= cantidad;
						while (audiencia0 == -1) {
							audiencia0 = UnityEngine.Random.Range (0, Ma.Gc.MaxAudiences);
							if (Ma.Gc.CustomOptions [4 + audiencia0] == -1) {
								audiencia0 = -1;
							}
						}
						auxAntena.audience0 = audiencia0;
						if (chose > 6) {
							remover -= cantidad;
							while (audiencia1 == -1) {
								audiencia1 = UnityEngine.Random.Range (0, Ma.Gc.MaxAudiences);
								if (Ma.Gc.CustomOptions [4 + audiencia1] == -1 || audiencia1 == audiencia0) {
									audiencia1 = -1;
								}
							}
							auxAntena.audience1 = audiencia1;
						}
					}
					// Cells without groups get a viewer modifier from 2.0 to 10.0, one group -3.5
					// to 3.5, two groups -3.0 to 6.0; cost shifts a further -2.0 to 2.0.
					if (audiencia0 == -1 && audiencia1 == -1) {
						auxAntena.modifierViewers = UnityEngine.Random.Range (20, 101) * 0.1f;
					} else if (audiencia1 == -1) {
						auxAntena.modifierViewers = UnityEngine.Random.Range (-35, 36) * 0.1f;
					} else {
						auxAntena.modifierViewers = UnityEngine.Random.Range (-30, 61) * 0.1f;
					}
					auxAntena.modifierCost = auxAntena.modifierViewers + UnityEngine.Random.Range (-20, 21) * 0.1f;
					// Modifiers are percentages: modifierViewers 5.0 gives 1.05 times the base,
					// and modifierCost 6.0 gives a cost of 53000.
					auxAntena.viewers = auxAntena.viewersFinal = (int)(Ma.Gc.AntenaAudienceBase + Ma.Gc.AntenaAudienceBase * auxAntena.modifierViewers * 0.01f);
					auxAntena.cost = auxAntena.costFinal = (int)(50000 + 50000 * auxAntena.modifierCost * 0.01f);
					Ma.Gc.AntenaMap [x, y] = auxAntena;
					cont++;
				}
			}
		}
	}
}
