/*
 * Keeps the catalogue of ads in the shared Ma.Gc.Ads list, where an ad's index equals its id and
 * gaps hold null, and the hero's owned ids in Ma.HeroScript.pAds. getAds parses the bundled XML
 * into that list, getAdsAddon can then edit or append entries and clamps them, and ReplaceAds
 * picks each base ad's text for the current language. During play buyAd and sellAd move ids in and
 * out of the hero's list, successAd pays once every block has aired, and CheckAds charges the
 * penalty for expired ads; sellAd frees an ad for getAvailableAds through ResetAd.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Ads {

	//Text graph
	private TextAsset GameAsset;

	//Current ID
	private int theId;

	/// <summary>
	/// Record being filled by the parsers; each Id tag replaces it, and later attribute tags write
	/// into whichever ad the most recent Id chose.
	/// </summary>
	Ad Ad;

	//MAIN reference
	public MainClass Ma;

	public Ads() {
		GameAsset = Resources.Load("Ads") as TextAsset;
	}

	/// <summary>
	/// Drops owned ads whose maximum status is now below the hero's status and that have aired no
	/// block yet, then sends the warning email; with no ads it only sends the email.
	/// </summary>
	public void RemoveAdsUpgrade() {
		int contAdsPlayer = Ma.HeroScript.pAds.Count;

		if (contAdsPlayer == 0) {
			// Correo smartphone???
			Ma.Em.SendEmailAdsWarning();
			return;
		}

		Ad theAd;
		int u = 0;
		//remove all ads of lower status that have not aired yet

		int cc = 0;

		// The loop runs as many times as the list had entries at the start, and u advances only
		// when an ad is kept, because sellAd removes the current entry and shifts the next one
		// into index u. Example: with pAds [3, 8, 5] where only ad 8 is dropped, it checks index
		// 0, then 1 (ad 8, sold), then 1 again (ad 5), and stops after three passes.
		while (true) {
			theAd = Ma.Gc.Ads[Ma.HeroScript.pAds[u]];
			if (Ma.DebugMode) {
				Debug.Log (u + "|Ad->" + Ma.HeroScript.pAds[u] + "|name->" + theAd.aName);
			}

			if (theAd.aMaxStatus < Ma.HeroScript.pStatus) {
				if (Ma.DebugMode) {
					Debug.Log ("BLOCKSDONE->" + theAd.aBlocksDone);
				}
				if (theAd.aBlocksDone == 0) {
					if (Ma.DebugMode) {
						Debug.Log ("BORRAR!!!");
					}
					sellAd (theAd.aId, Ma.HeroScript.pInt);
				} else {
					u++;
				}
			} else {
				u++;
			}

			cc++;
			if (cc == contAdsPlayer)
				break;
		
		}

		Ma.Em.SendEmailAdsWarning();
	}



	//reset ad
	private void ResetAd(int aId) {
		// Setting the owner back to -1 is what lets getAvailableAds list the ad again; the
		// counters are zeroed so a later purchase starts a fresh expiry and block count.
		Ma.Gc.Ads [aId].aOwner = -1;
		Ma.Gc.Ads [aId].aExpireDone = 0;
		Ma.Gc.Ads [aId].aBlocksDone = 0;
		Ma.Gc.Ads [aId].aBlocksTemporal = 0;
	}

	//check if the ad by computer can be in a movie
	public bool CheckPlayerAdMovie(int playerId, int auxAd, int auxMovie) {
		if (auxAd == -1 || auxMovie == -1) {
			return false;
		}
		Ad theAd = Ma.Gc.Ads [auxAd];
		Movie theMovie = Ma.Gc.Movies [auxMovie];
		Block theBlock;

		// The block for playerId's slot is read, so the ban and fidelity checks use that player's
		// current block.
		theBlock = Ma.Au.dayBlock [1, playerId, Ma.Gc.ActBlock];

		// Check if the movie target includes
		bool everythingIsOk = true;
		// A targeted ad needs its audience among the three held by Ma.Au and must not be banned in
		// this block; a match with the block's fidelity audience overrides both failures.
		if (theAd.aTarget > -1) {
			if (theAd.aTarget != Ma.Au.audience1 && theAd.aTarget != Ma.Au.audience2 && theAd.aTarget != Ma.Au.audience3) {
				everythingIsOk = false;
			}

			if (everythingIsOk) {
				if (theAd.aTarget == theBlock.bBanAudience1 || theAd.aTarget == theBlock.bBanAudience2) {
					everythingIsOk = false;
				}
			}
			if (!everythingIsOk && theAd.aTarget == theBlock.bFidelityAudience) {
				everythingIsOk = true;
			}
		}

		// Check if the movie rating includes
		if (theAd.aRating > 0) {
			// Rating is checked after the fidelity override, so a fidelity match cannot rescue a
			// movie rated below the ad's minimum; a rating of 0 sets no requirement.
			if (theAd.aRating > theMovie.mRating) {
				everythingIsOk = false;
			}
		}

		// The player's bonus lowers the percent of the channel audience that the block must reach.
		// Example: audience 200000, aPercent 30 and bonus 5 need about 50000 viewers, so a block
		// with 40000 fails; a bonus above the percent leaves a need of 0.
		int auxPercent = theAd.aPercent - Ma.Wo.GetBonusAdsAudience(playerId);
		int audPlayer = Mathf.CeilToInt(0.01f * Ma.Gc.Players[playerId].pChannelAudience * auxPercent);

		if (audPlayer < 0)
			audPlayer = 0;

		if (audPlayer > Ma.Au.dayBlock [1, playerId, Ma.Gc.ActBlock].bAudienceNum) {
			everythingIsOk = false;
		}
			
		return everythingIsOk;
	}

	/// <summary>
	/// Advances every owned ad's expiry counter by one; an ad whose counter passes aExpire (with
	/// aExpire 3, on the fourth call) costs the hero aPenalty and is sold. The walk goes backwards
	/// because sellAd removes entries from this same list.
	/// </summary>
	public void CheckAds() {
		//repasa mis anuncios, los que caduquen, se libera la ocupacion
		for (int a = Ma.HeroScript.pAds.Count - 1; a >= 0; a--) {
			Ad ad = Ma.Gc.Ads [Ma.HeroScript.pAds [a]];
			if (ad != null) {
				ad.aExpireDone++;
				if (ad.aExpireDone > ad.aExpire) {
					Ma.HeroScript.modifyMoney (-ad.aPenalty, true);
					Ma.Gr.InsertMovement (Ma.HeroScript.pInt, Ma.Gt.tDay, 7, ad.aPenalty);

					string txtAux = Ma.Gts.TheCombatlogTxt [5, Ma.Gc.Lang].Replace ("%AD%", Ma.CutTxt (ad.aName, 16));
					txtAux = txtAux.Replace ("%GOLD%", Ma.FormatGold (ad.aPenalty));
					Ma.GL.SetText (txtAux);
					sellAd (ad.aId, Ma.HeroScript.pInt);
					Ma.STEAM.UnlockAchievement(16);
					if (Ma.IsPlaying) {
						Ma.InterfaceButtonArray [2].CheckItems (false);
					}
				}
			}
		}
	}

	public bool hasAd(int hAd, int hPlayer) {
		if (Ma.Gc.Ads [hAd].aOwner == hPlayer) 
			return true;
		else
			return false;
	}

	/// <summary>
	/// Counts one aired block and pays only on the call that makes aBlocksDone equal aBlocks;
	/// sellAd then resets the counter. Example: aGold 100000 with a money bonus of 10 pays 110000.
	/// </summary>
	public void successAd(int sAd, int sPlayer) {
		Ad ad = Ma.Gc.Ads [sAd];
		ad.aBlocksDone++;
		if (ad.aBlocksDone == ad.aBlocks) {	
			int gGold = ad.aGold;
			gGold += (int)Mathf.Round (0.01f * gGold * Ma.Wo.GetBonusAdsMoney (sPlayer));

			Ma.Gc.Players [sPlayer].modifyMoney (gGold, false);
			string txtAux = Ma.Gts.TheCombatlogTxt [6, Ma.Gc.Lang].Replace ("%AD%", Ma.CutTxt (ad.aName, 16));
			txtAux = txtAux.Replace ("%GOLD%", Ma.FormatGold (gGold));
			Ma.GL.SetText (txtAux);
			Ma.Gr.InsertMovement (sPlayer, Ma.Gt.tDay, 6, gGold);
				
			if (gGold > Ma.HeroScript.bestAdMoney) {
				Ma.HeroScript.bestAdMoney = gGold;
			}

			sellAd (sAd, sPlayer);

			Ma.STEAM.UnlockAchievement (14);
			if (gGold >= 750000) {
				Ma.STEAM.UnlockAchievement (15);
			}
			if (Ma.IsPlaying) {
				Ma.InterfaceButtonArray [2].CheckItems (true);
			}

		}
	}

	public void increaseTemporal(int idAd) {
		if (Ma.Gc.Ads [idAd].aBlocks > Ma.Gc.Ads [idAd].aBlocksTemporal) {
			Ma.Gc.Ads [idAd].aBlocksTemporal++;
		}
	}


	//buy an Ad by id
	public int buyAd(int bPlayer, int bAd) {
		// Returns 0 when bought, 1 when someone already owns the ad and 3 when the hero's list
		// already holds MaxPlayerAds.
		int success = 0;
		if (Ma.DebugMode) {
			Debug.Log ("*** Player [" + bPlayer + "] wants to buy ad [" + bAd + "]");
		}
		if (Ma.Gc.Ads [bAd].aOwner == -1) {
			if (Ma.HeroScript.pAds.Count >= Ma.Gc.MaxPlayerAds) {
				return 3;
			}   	

			Ma.HeroScript.pAds.Add (bAd);
			Ma.Gc.Ads [bAd].aOwner = bPlayer;
			if (Ma.DebugMode) {
				Debug.Log("+ SUCCESS + Player [" + bPlayer + "] bought ad [" + bAd + "]"); 
			}
			if (Ma.IsPlaying) {
				Ma.Sounds.SoundScriptOk ();
			}
		} else {
			if (Ma.DebugMode) {
				Debug.Log ("- ERROR - Cant buy ad [" + bAd + "] actually owned by [" + Ma.Gc.Ads [bAd].aOwner + "]");
			}
			success = 1;
		}
		return success;
			
	}

	//sell an ad by id
	public void sellAd(int bAd, int bPlayer) {

		if (Ma.DebugMode) {
			Debug.Log ("*** Player [" + bPlayer + "] wants to sell ad [" + bAd + "]");
		}
		// When bPlayer does not own the ad, only a debug line is written; otherwise the id leaves
		// the hero's list, the ad is reset, and Ma.Au and Ma.Pa are updated.
		if (hasAd (bAd, bPlayer)) {
			Ma.HeroScript.pAds.RemoveAt (Ma.HeroScript.pAds.IndexOf (bAd));
			ResetAd (bAd);
			
			if (Ma.DebugMode) {
				Debug.Log("+ SUCCESS + Player [" + bPlayer + "] sold ad [" + bAd + "]");
			}
			Ma.Au.removeAd (bAd, bPlayer);
			Ma.Pa.RefreshType ();
		} else {
			if (Ma.DebugMode) {
				Debug.Log("- ERROR - Cant sell ad [" + bAd + "], doesnt belong to the player [" + bPlayer + "]");
			}
		}
	}

	//get ads from XML file
	public void getAds() {
		//model graph
		XMLReader myXMLreader = new XMLReader(); 
		//new node
		XMLNode zzzz = myXMLreader.read (GameAsset.text);  

		if (Ma.DebugMode) {
			Debug.Log ("[ADS] ** INSERTING ADS **");
		}
		parseXML (zzzz, 0);

		Ma.Mods.GenerateAddonAdsXML ();


	}

	public void getAdsAddon(string addonFolder) {
		string path = addonFolder + "/" + Ma.Mods.ModFileAds;
		if (System.IO.File.Exists (path)) {
			string fileElements = System.IO.File.ReadAllText (path);

			//model graph
			XMLReader myXMLreader = new XMLReader (); 
			//new node
			XMLNode zzzz = myXMLreader.read (fileElements);  
			parseXMLAddon (zzzz, 0);

		}
		// Runs even when the addon file is missing; it touches only ads the addon parser flagged.
		NormalizeAds ();
	}

	/// <summary>
	/// Clamps addon-touched ads: target -1 to 7, blocks 1 to 5, gold and penalty at least 0,
	/// minimum status 0 to 3, maximum status 0 to 4 and not below the minimum.
	/// </summary>
	private void NormalizeAds() {
		for (int i = 0; i < Ma.Gc.Ads.Count; i++) {
			Ad tAd = Ma.Gc.Ads [i];
			if (tAd != null) {
				if (tAd.aModifiedByAddon) {
					if (tAd.aTarget < -1 || tAd.aTarget > 7) {
						tAd.aTarget = -1;
					}
				
					if (tAd.aBlocks < 1) {
						tAd.aBlocks = 1;
					} else if (tAd.aBlocks > 5) {
						tAd.aBlocks = 5;
					}
				
					if(tAd.aGold < 0) {
						tAd.aGold = 0;
					}

					if(tAd.aPenalty < 0) {
						tAd.aPenalty = 0;
					}

					if (tAd.aExpire < -1) {
						tAd.aExpire = 1;
					} else if(tAd.aExpire > 5) {
						tAd.aExpire = 5;
					}

					if (tAd.aMinStatus < 0) {
						tAd.aMinStatus = 0;
					} else if(tAd.aMinStatus > 3) {
						tAd.aMinStatus = 3;
					}
				
					if (tAd.aMaxStatus < 0) {
						tAd.aMaxStatus = 0;
					} else if(tAd.aMaxStatus > 4) {
						tAd.aMaxStatus = 4;
					}

					if (tAd.aMaxStatus < tAd.aMinStatus){
						tAd.aMaxStatus = tAd.aMinStatus;
					}
				}
			}
		}
	}

	//function that insert ad elements
	private void parseXMLAddon(XMLNode node, int indent) { 
		// Walks the tree depth-first; the tag name picks the field and the attribute value is its
		// data, so each value lands in the ad chosen by the latest Id tag.
		indent++;
		
		foreach (XMLNode n in node.children) { 

			if (n.attributes.Count > 0) {
				foreach (KeyValuePair<string, string> att in n.attributes) { 
					switch (n.tagName) {
					case "Id":
						Ad = new Ad ();
						// A non-empty Id edits the existing ad at that index; an empty one appends
						// a new ad numbered by the list size, so with 40 entries it creates ad 40.
						if (att.Value != string.Empty) {
							theId = int.Parse(att.Value);
							// An out-of-range or null index ends only this recursive call,
							// skipping that node's remaining children; the parent call keeps
							// walking.
							if (theId >= Ma.Gc.Ads.Count) {
								return;
							}

							if (Ma.Gc.Ads [theId] == null) {
								return;
							}
							Ad = Ma.Gc.Ads [theId];
						} else {
							theId = Ma.Gc.Ads.Count;
							Ad.aId = theId;
							Ma.Gc.Ads.Add (Ad);
						}
						// The flag makes NormalizeAds clamp this ad and makes ReplaceAds keep its
						// text.
						Ad.aModifiedByAddon = true;
					break;
					case "Name":
						Ad.aName = att.Value;
						break;
					case "Argument":
						Ad.aArgument = att.Value;
						break;
					case "Description":
						Ad.aArgument = att.Value;
						break;
					case "Percent":
						Ad.aPercent = int.Parse (att.Value);
						break;
					case "Target":
						Ad.aTarget = int.Parse (att.Value);
						break;
					case "Blocks":
						Ad.aBlocks = int.Parse (att.Value);
						break; 
					case "Gold":
						Ad.aGold = int.Parse (att.Value);
						break; 
					case "Penalty":
						Ad.aPenalty = int.Parse (att.Value);
						break; 
					case "Expire":
						Ad.aExpire = int.Parse (att.Value);
						Ad.aExpireDone = 0;
						break;
					case "MinStatus":
						Ad.aMinStatus = int.Parse (att.Value);
						break;
					case "MaxStatus":
						Ad.aMaxStatus = int.Parse (att.Value);
						break;
					case "ImageTV":
						Ad.aImageTV = att.Value;
						break;
					case "ImagePoster":
						Ad.aImagePoster = att.Value;
						break;
					}
				} //foreach
			} //att

			//recursive
			parseXMLAddon (n, indent);
		} //foreach
	}

	//function that insert ad elements
	private void parseXML(XMLNode node, int indent) { 
		// Each record is built in Ad and stored only when its Argument_pt tag is reached, so that
		// tag ends a record.
		indent++;
		
		foreach (XMLNode n in node.children) { 

			if (n.attributes.Count > 0) {
				foreach (KeyValuePair<string, string> att in n.attributes) { 
					switch (n.tagName) {
					case "Id":
						Ad = new Ad ();
						Ad.aId = int.Parse (att.Value);
						// Ids must rise; theId is the next free slot and gaps are filled with null
						// so Insert at aId is valid. Example: after ids 0 and 1 (theId 2), id 3
						// adds a null at index 2, sets theId to 4, and Insert places the ad at 3.
						while (theId < Ad.aId) {
							Ma.Gc.Ads.Add (null);
							theId++;
						}
						theId++;
						break;
					case "Name":
						Ad.aName = att.Value;
						break;
					case "Argument":
						Ad.aArgument = Ad.aArgument_en = att.Value;
						break;
					case "Audience":
						Ad.aAudience = int.Parse (att.Value);
						break;
					case "Percent":
						Ad.aPercent = int.Parse (att.Value);
						break;
					case "Target":
						Ad.aTarget = int.Parse (att.Value);
						break;
					case "Rating":
						Ad.aRating = float.Parse (att.Value);
						break;
					case "Blocks":
						Ad.aBlocks = int.Parse (att.Value);
						break; 
					case "Byplayer":
						Ad.aByplayer = int.Parse (att.Value);
						break; 
					case "Gold":
						Ad.aGold = int.Parse (att.Value);
						break; 
					case "Penalty":
						Ad.aPenalty = int.Parse (att.Value);
						break; 
					case "Expire":
						Ad.aExpire = int.Parse (att.Value);
						Ad.aExpireDone = 0;
						break;
					case "MinStatus":
						Ad.aMinStatus = int.Parse (att.Value);
						break;
					case "MaxStatus":
						Ad.aMaxStatus = int.Parse (att.Value);
						break;
					case "Argument_es":
						Ad.aArgument_es = att.Value;
						break;
					case "Argument_de":
						Ad.aArgument_de = att.Value;
						break;
					case "Argument_ru":
						Ad.aArgument_ru = att.Value;
						break;
					case "Argument_fr":
						Ad.aArgument_fr = att.Value;
						break;
					case "Argument_pt":
						Ad.aArgument_pt = att.Value;
						SetImage(Ad);
						Ma.Gc.Ads.Insert(Ad.aId, Ad);
						Ad = null; //mem
						break;
					}
				} //foreach
			} //att

			//recursive
			parseXML (n, indent);
		} //foreach
	}

	//Calculate the Gold
	private int CalcGold(Ad ad) {
		// Example: audience 50000, 2 blocks, rating 0, target 3 and expire 3 give 10000 + 30000 +
		// 8000 + 8000 = 56000; a shorter expiry earns more.
		int auxGold = (int)(10000 + ad.aAudience * 0.3f * ad.aBlocks * (1 + ad.aRating * 0.5f));

		if (ad.aTarget > 0) {
			auxGold += 4000 * ad.aBlocks; 
		}

		auxGold += 4000 * (5 - ad.aExpire);

		return auxGold;
	}

	//Test With new Ads
	private void mockAds() {
		// Appends 29 random ads after the last id, borrowing text from ads 1 to 29, which must be
		// non-null. Integer Random.Range excludes its maximum, so blocks run 1 to 4 and expire 2
		// or 3.
		int i, j;
		int ff = Ma.Gc.Ads.Count;
		j = ff;

		for (i = 1; i < 30; i++) {
			Ad ad = new Ad ();
			ad.aId = j;
			ad.aName = "Mock_" + j.ToString ();
			ad.aArgument = Ma.Gc.Ads [i].aArgument;			
			ad.aBlocks = UnityEngine.Random.Range (1, 5);
			ad.aAudience = UnityEngine.Random.Range (5, 11) * 10000;
			ad.aTarget = UnityEngine.Random.Range (-1, 8);
			ad.aRating = 0f;
			ad.aByplayer = 0;
			ad.aGold = CalcGold (ad);
			ad.aPenalty = (int)(ad.aGold * 1.3f);
			ad.aExpire = UnityEngine.Random.Range (2, 4);

			Ma.Gc.Ads.Insert (j, ad);
			j++;

			ad = null;
		}
	}
		

	//get available ads
	public int[] getAvailableAds() {
		// Returns ids of non-null, unowned ads whose status range holds the hero's status; in
		// custom mode a targeted ad stays only when its audience option is 1. The full-size array
		// is copied down to the found count.
		int cc, yy;
		int maxAds = Ma.Gc.Ads.Count;
		int cont;
		Ad ad;
		int[] auxArray = new int[maxAds];
		cont = 0;
		int[] auxArrayB;
		int heroStatus = Ma.HeroScript.pStatus; 
		for(cc = 0;cc < maxAds;cc++){
			ad = Ma.Gc.Ads[cc];
			if (ad != null) {
				if (ad.aMinStatus <= heroStatus && ad.aMaxStatus >= heroStatus && ad.aOwner == -1) {
					if (!Ma.Gc.CustomMode || (ad.aTarget == -1) ||
						(Ma.Gc.CustomMode && Ma.Gc.CustomOptions [4 + ad.aTarget] == 1)) {	 //normal ad or 
						auxArray [cont] = cc;
						cont++;
					}
				}
			}

		}

		auxArrayB = new int[cont];
		for (yy = 0; yy < cont; yy++) {
			auxArrayB [yy] = auxArray [yy];
		}

		return auxArrayB;
	}

	private void SetImage(Ad theAd) {
		theAd.aImageTV = "ad_" + theAd.aId;
		theAd.aImagePoster = "adp_" + theAd.aId;
	}

	/// <summary>
	/// Sets each base ad's text to the variant matching Gc.Lang 0 to 5; an empty variant or any
	/// other language value keeps the current text.
	/// </summary>
	public void ReplaceAds() {
		for (int i = 0; i < Ma.Gc.Ads.Count; i++) {
			if (Ma.Gc.Ads [i] != null) {
				if (!Ma.Gc.Ads [i].aModifiedByAddon) {
					if (Ma.Gc.Lang == 0) {
						if (!string.IsNullOrEmpty (Ma.Gc.Ads [i].aArgument_en)) {
							Ma.Gc.Ads [i].aArgument = Ma.Gc.Ads [i].aArgument_en;
						}
					} else if (Ma.Gc.Lang == 1) {
						if (!string.IsNullOrEmpty (Ma.Gc.Ads [i].aArgument_es)) {
							Ma.Gc.Ads [i].aArgument = Ma.Gc.Ads [i].aArgument_es;
						}
					} else if (Ma.Gc.Lang == 2) {
						if (!string.IsNullOrEmpty (Ma.Gc.Ads [i].aArgument_de)) {
							Ma.Gc.Ads [i].aArgument = Ma.Gc.Ads [i].aArgument_de;
						}
					} else if (Ma.Gc.Lang == 3) {
						if (!string.IsNullOrEmpty (Ma.Gc.Ads [i].aArgument_ru)) {
							Ma.Gc.Ads [i].aArgument = Ma.Gc.Ads [i].aArgument_ru;
						}
					} else if (Ma.Gc.Lang == 4) {
						if (!string.IsNullOrEmpty (Ma.Gc.Ads [i].aArgument_fr)) {
							Ma.Gc.Ads [i].aArgument = Ma.Gc.Ads [i].aArgument_fr;
						}
					} else if (Ma.Gc.Lang == 5) {
						if (!string.IsNullOrEmpty (Ma.Gc.Ads [i].aArgument_pt)) {
							Ma.Gc.Ads [i].aArgument = Ma.Gc.Ads [i].aArgument_pt;
						}
					}
				}
			}
		}
	}

}
