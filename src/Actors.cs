/*
 * Loads actor definitions from an XML text resource into the shared Ma.Gc.Actors list, lets addon
 * XML files add or overwrite actors, and keeps Ma.Gc.AvailableActors filled with distinct actor
 * indices. Each slot in that array wants an actor of a target level, taken from one of three
 * per-slot tables. The hero player's upgrade flags 6 and 5 decide which table applies. initActors
 * must run before FillActors, because FillActors draws random indices from the loaded list.
 * HireActors charges for both actors of a script and refills any slot that held either of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Actors {
	private TextAsset GameAsset;
	/// <summary>
	/// Actor being built while parsing; an Id tag creates or selects it, and every later tag writes
	/// into it.
	/// </summary>
	private Actor Ac;
	public MainClass Ma;

	/// <summary>
	/// Target levels per slot, indexed by slot number; each table has ten entries, so
	/// MaxAvailableActors must not exceed ten.
	/// </summary>
	private int[] ActorsUpgrade0;
	private int[] ActorsUpgrade1;
	private int[] ActorsUpgrade2;

	private static Dictionary<string, int> dk; 


	private static Dictionary<string, int> dl; 



	public Actors () {
		GameAsset = Resources.Load("Actors") as TextAsset;

		ActorsUpgrade0 = new int[] {1, 1, 1, 1, 1, 2, 2, 2, 2, 3};
		ActorsUpgrade1 = new int[] {2, 2, 2, 3, 3, 3, 4, 4, 4, 5};
		ActorsUpgrade2 = new int[] {4, 4, 4, 4, 5, 5, 5, 5, 5, 3};
	}

	public void initActors() {
		// Clearing first matters because parseXML inserts actors at their id, which only lines up
		// with an empty list.
		Ma.Gc.Actors.Clear();
		getActors();
	}

	public void redoActors() {
		// Shuffling changes which slot asks for which level; resetting every slot to -1 then makes
		// FillActors refill them all.
		Ma.ShuffleArray(ActorsUpgrade0);
		Ma.ShuffleArray(ActorsUpgrade1);
		Ma.ShuffleArray(ActorsUpgrade2);
		for (int n=0; n<Ma.Gc.AvailableActors.Length; n++) {
			Ma.Gc.AvailableActors[n] = -1;
		}
		FillActors();
	}

	/// <summary>
	/// For each slot holding -1, draws random actor indices until one has the slot's target level
	/// and is not already in a slot. After more than 100 draws for one slot the level test is
	/// dropped, but the duplicate test still applies.
	/// </summary>
	public void FillActors() {
		int i;
		int j;
		int act;
		int count = 0;

		bool doDo;
		bool doWhile;
		int ActorsNum = Ma.Gc.Actors.Count;

		for(i=0; i<Ma.Gc.MaxAvailableActors; i++) {
			if (Ma.Gc.AvailableActors[i]==-1) {
				doWhile = true;
				act = -1;
				while (doWhile) {
					count++;
					act = Random.Range(0, ActorsNum);
					doDo = false;

					// Upgrade 6 takes precedence over upgrade 5; with neither, the base table is
					// used. For example, with upgrade 6 and an unshuffled table, slot 9 wants
					// level 3.
					if(Ma.Gc.Players[Ma.HeroScript.pInt].pUpgrades[6]){
						if(Ma.Gc.Actors[act].aLevel==ActorsUpgrade2[i]){
							doDo = true;
						}
					}
					else if(Ma.Gc.Players[Ma.HeroScript.pInt].pUpgrades[5]){
						if(Ma.Gc.Actors[act].aLevel==ActorsUpgrade1[i]){
							doDo = true;
						}
					}
					else {
						if(Ma.Gc.Actors[act].aLevel==ActorsUpgrade0[i]){
							doDo = true;
						}
					}
					if(doDo || count>100){
						doWhile = false;
						// The slot being filled still holds -1, so a chosen index never matches
						// that slot itself.
						for(j=0; j<Ma.Gc.MaxAvailableActors; j++) {
							if (Ma.Gc.AvailableActors[j]==act) {
								doWhile = true;
							}
						}
					}
				}
				Ma.Gc.AvailableActors[i] = act;
				// Resetting the counter gives the next empty slot its own 100 draws.
				count=0;
			}
		}
	}

	public bool AvailableActor(int actorId) {
		bool available = true;
		return available;
	}

	/// <summary>
	/// Returns 0 when hired, 1 when the money change fails, 2 when another player owns the script,
	/// and 3 when either actor is missing. An unowned script is claimed by playerId before these
	/// checks, so it stays claimed even after a result of 1 or 3.
	/// </summary>
	public int HireActors(int playerId, int scriptId) {
		int result = 0;
		Script tScript = Ma.Gc.Scripts[scriptId];
		if (tScript.sOwner==-1) {
			tScript.sOwner = playerId;
		}
		Debug.Log ("hireActors script->"+scriptId);
		if (tScript.sOwner==playerId) {
			if (tScript.sActor1==-1 || tScript.sActor2==-1) {
				return 3;
			}
			int a1 = Ma.Gc.Actors[tScript.sActor1].aSalary;
			int a2 = Ma.Gc.Actors[tScript.sActor2].aSalary;
			int mon = a1 + a2;

			// The bonus is a percent off, rounded up. Example: salaries 5000 + 7500 = 12500 with a
			// bonus of 10 gives ceil(1250), so 11250 is charged.
			mon -= Mathf.CeilToInt(0.01f*mon*Ma.Wo.GetBonusCostActor(Ma.HeroScript.pInt));
		
			if (Ma.HeroScript.modifyMoney(-mon, false)) {
				// The recorded movements and the log text below use the full salaries, not the
				// discounted sum.
				Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 9, a1);
				Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 9, a2);
				for (int rep=0; rep<Ma.Gc.AvailableActors.Length; rep++) {
					if (Ma.Gc.AvailableActors[rep]==tScript.sActor1 || Ma.Gc.AvailableActors[rep]==tScript.sActor2) {
						// ReplaceActor refills the slot at once, so later iterations compare
						// against the new pick.
						ReplaceActor(rep);
					}
				}
				if (tScript.sOwner==Ma.HeroScript.pInt) {
					string tmpStr = Ma.Gts.TheCombatlogTxt[16,Ma.Gc.Lang].Replace("%GOLD%", Ma.FormatGold(a1+a2));
					Ma.GL.SetText(tmpStr);
				}
				result = 0;		//OK
			}
			else {
				result = 1;		//NO MONEY
			}
		}
		else {
			result = 2;			//OWNED BY OTHER PLAYER
		}
		return result;
	}

	public void ReplaceActor(int posArray) {
		Ma.Gc.AvailableActors[posArray] = -1;
		FillActors();
	}

	/// <summary>
	/// Levels 1 to 4 map to fixed salaries; every other value, including 0 or a negative one, gets
	/// 30000.
	/// </summary>
	private int SalaryFromLevel (int level) {
		int salary = 0;
		if (level==1) {
			salary = 5000;
		}
		else if (level==2) {
			salary = 7500;
		}
		else if (level==3) {
			salary = 12500;
		}
		else if (level==4) {
			salary = 20000;
		}
		else {
			salary = 30000;
		}
		return salary;
	}

	/// <summary>
	/// Level 1 gives 0 fame and levels 2 to 4 give 100 per step above 1; any other level gets 400.
	/// </summary>
	private int FameFromLevel (int level) {
		int fame = 0;

		if(level == 1) {
			fame = 0;
		}
		else if(level == 2) {
			fame = 100;
		}
		else if(level == 3) {
			fame = 200;
		}
		else if(level == 4) {
			fame = 300;
		}
		else {
			fame = 400;
		}
		return fame;
	}

	public void getActors() {
		XMLReader xmlr = new XMLReader();
		XMLNode xmlp = xmlr.read(GameAsset.text);
		if (Ma.DebugMode) {
			Debug.Log("[ACTORS] ** INSERTING ACTORS **");
		}
		parseXML(xmlp, 0);
		// Addon actors are generated after the base file, so addon edits apply on top of the base
		// data.
		Ma.Mods.GenerateAddonActorsXML();

		// The tally has six entries, so an actor level outside 0 to 5 throws here.
		int[] cActors = {0, 0, 0, 0, 0, 0};
		for (int i=0; i<Ma.Gc.Actors.Count; i++) {
			Actor tActor = Ma.Gc.Actors[i];
			cActors[tActor.aLevel] += 1;
		}
	}

	public void getActorsAddon(string addonFolder) {
		string path = addonFolder + "/" + Ma.Mods.ModFileActors;
		if(System.IO.File.Exists(path)){
			var sr = System.IO.File.ReadAllText(path);
			
			XMLReader xmlr = new XMLReader();
			XMLNode xmlp = xmlr.read(sr);
			
			parseXMLAddon(xmlp, 0);
		}
		// Normalization runs even when the addon file is absent, clamping every actor already
		// flagged as modified by an addon.
		NormalizeActors();
	}




	private void SetImage (Actor theActor) {
		// For example, id 12 gives the image key "ac_12".
		theActor.aImageActor = "ac_" + theActor.aId;
	}

    /// <summary>
    /// Walks the tree recursively; the tag name selects the field and the attribute value supplies
    /// it. The switch runs once per attribute, so an element with several attributes writes its
    /// field several times. Genre0 allocates the skill array, so later Genre tags require it.
    /// Genre11 finishes the actor.
    /// </summary>
    private void parseXML(XMLNode node, int indent) {
        indent++;
		
        foreach (XMLNode child in node.children)
        {
			if (child.attributes.Count>0) {
 				foreach (KeyValuePair<string, string> attribute in child.attributes)
					switch(child.tagName){
				    	case "Id":
							Ac = new Actor();
							Ac.aId = int.Parse(attribute.Value);
						break;
						case "Name":
							Ac.aName = attribute.Value.ToUpper();
						break;
						case "Surname":
							Ac.aSurname = attribute.Value.ToUpper();
							Ac.aTotalName = (Ac.aName + " " + Ac.aSurname);
						break;
						case "Sex":
							Ac.aSex = int.Parse(attribute.Value);
						break;
						case "Level":
							Ac.aLevel = int.Parse(attribute.Value);
						break;
						case "Genre0":
							Ac.skCat = new float[Ma.Gc.MaxGenres];
							Ac.skCat[0] = int.Parse(attribute.Value);
						break;
						case "Genre1":
							Ac.skCat[1] = int.Parse(attribute.Value);
						break;
						case "Genre2":
							Ac.skCat[2] = int.Parse(attribute.Value);
						break;
						case "Genre3":
							Ac.skCat[3] = int.Parse(attribute.Value);
						break;
						case "Genre4":
							Ac.skCat[4] = int.Parse(attribute.Value);
						break;
						case "Genre5":
							Ac.skCat[5] = int.Parse(attribute.Value);
						break;
						case "Genre6":
							Ac.skCat[6] = int.Parse(attribute.Value);
						break;
						case "Genre7":
							Ac.skCat[7] = int.Parse(attribute.Value);
						break;
						case "Genre8":
							Ac.skCat[8] = int.Parse(attribute.Value);
						break;
						case "Genre9":
							Ac.skCat[9] = int.Parse(attribute.Value);
						break;
						case "Genre10":
							Ac.skCat[10] = int.Parse(attribute.Value);
						break;
						case "Genre11":
							Ac.skCat[11] = int.Parse(attribute.Value);
							Ac.aSalary = SalaryFromLevel(Ac.aLevel);
							Ac.aFame = FameFromLevel (Ac.aLevel);
							Ac.Portrait();
							SetImage(Ac);
							// Insert at aId requires ids to appear in order from 0; an id above
							// Count throws, and a smaller id shifts the actors after it.
							Ma.Gc.Actors.Insert(Ac.aId, Ac);
						break;
		
						default:
						break;
					}
			}
            parseXML(child, indent);
        }
    }

	/// <summary>
	/// Only actors flagged by an addon are touched. Sex is clamped to 0..1, level to 1..5, and
	/// genre skills to 0..10. Salary and fame are then recomputed from the clamped level, so level
	/// 7 becomes 5, with salary 30000 and fame 400.
	/// </summary>
	private void NormalizeActors() {
		for(int i=0; i<Ma.Gc.Actors.Count; i++) {
			Actor tActor = Ma.Gc.Actors[i];
			if (tActor!=null && tActor.aModifiedByAddon) {
				if(tActor.aSex<0) {
					tActor.aSex =0;}
				else if(tActor.aSex>1) {
					tActor.aSex=1;}

				if(tActor.aLevel<1) {
					tActor.aLevel =1;}
				else if(tActor.aLevel>5) {
					tActor.aLevel=5;}

				for(int j=0; j<Ma.Gc.MaxGenres; j++) {
					if(tActor.skCat[j]>10.0f) {
						tActor.skCat[j]=10.0f;}
					else if(tActor.skCat[j]<0.0f) {
						tActor.skCat[j]=0.0f;}
				}
				tActor.aSalary = SalaryFromLevel(tActor.aLevel);
				tActor.aFame = FameFromLevel (tActor.aLevel);
				tActor.Portrait();
			}
		}
	}

    /// <summary>
    /// Unlike parseXML, Genre11 does not finish the actor; salary, fame and portrait come from
    /// NormalizeActors instead. Image keys come only from an ImageActor tag.
    /// </summary>
    private void parseXMLAddon(XMLNode node, int indent) {
        indent++;
		
        foreach (XMLNode child in node.children)
        {
			if (child.attributes.Count>0) {
 				foreach (KeyValuePair<string, string> attribute in child.attributes)
					switch(child.tagName){
				    	case "Id":
							Ac = new Actor();
							// A non-empty Id overwrites an existing actor in place; an empty Id
							// appends a new actor whose id is the current count.
							if(attribute.Value!=string.Empty) {
								int idAct = int.Parse(attribute.Value);
								Ac = (idAct>=0 && idAct<Ma.Gc.Actors.Count) ? Ma.Gc.Actors[idAct] : null;
								if(Ac==null) {
									// This return leaves only the current recursive call, so the
									// rest of this element's siblings are skipped while the caller
									// continues.
									return; // Actor id not valid
								}
							}
							else {
								int aId = Ma.Gc.Actors.Count;
								Ma.Gc.Actors.Add(Ac);
								Ac.aId = aId;
							}
							Ac.aModifiedByAddon = true;
						break;
						case "Name":
							Ac.aName = attribute.Value.ToUpper();
						break;
						case "Surname":
							Ac.aSurname = attribute.Value.ToUpper();
							Ac.aTotalName = (Ac.aName + " " + Ac.aSurname);
						break;
						case "Sex":
							Ac.aSex = int.Parse(attribute.Value);
						break;
						case "Level":
							Ac.aLevel = int.Parse(attribute.Value);
						break;
						case "Genre0":
							Ac.skCat = new float[Ma.Gc.MaxGenres];
							Ac.skCat[0] = int.Parse(attribute.Value);
						break;
						case "Genre1":
							Ac.skCat[1] = int.Parse(attribute.Value);
						break;
						case "Genre2":
							Ac.skCat[2] = int.Parse(attribute.Value);
						break;
						case "Genre3":
							Ac.skCat[3] = int.Parse(attribute.Value);
						break;
						case "Genre4":
							Ac.skCat[4] = int.Parse(attribute.Value);
						break;
						case "Genre5":
							Ac.skCat[5] = int.Parse(attribute.Value);
						break;
						case "Genre6":
							Ac.skCat[6] = int.Parse(attribute.Value);
						break;
						case "Genre7":
							Ac.skCat[7] = int.Parse(attribute.Value);
						break;
						case "Genre8":
							Ac.skCat[8] = int.Parse(attribute.Value);
						break;
						case "Genre9":
							Ac.skCat[9] = int.Parse(attribute.Value);
						break;
						case "Genre10":
							Ac.skCat[10] = int.Parse(attribute.Value);
						break;
						case "Genre11":
							Ac.skCat[11] = int.Parse(attribute.Value);
						break;
						case "ImageActor":
							Ac.aImageActor = attribute.Value;
						break;
		
						default:
						break;
					}
			}
            parseXMLAddon(child, indent);
        }
    }
}
