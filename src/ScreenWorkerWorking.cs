/*
 * Runs the modal panel for one worker. ShowScreen resets the panel, blocks the hero and calls
 * DoWorker, which fills up to six WorkerAction slots from the worker's type, level and working
 * state. For writers it also lists ready scripts, and the panel can slide left to show
 * script-category buttons or a scrollable library of the player's own movies for a pre-sequel.
 * Script deletion goes through the shared confirm dialog, which Update polls while locked is set.
 * HideScreen first backs out of an open sub-screen, and only a second call closes the panel. Awake
 * must run first because it caches every child by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class ScreenWorkerWorking : MonoBehaviour 
{
	public MainClass Ma;

	public GameObject thePrefab;
	/// <summary>
	/// Seven slots with index 0 never filled, so slots 1–6 line up with the children Op1–Op6 and
	/// with op1–op6.
	/// </summary>
	public WorkerAction[] WAArray;

	Transform parentWorkers;

	Transform op1, op2, op3, op4, op5, op6;

	TextMesh actions, choose;
	ScreenWorkingScriptButton cat0, cat1, cat2, cat3, cat4, cat5, cat6, cat7, cat8, cat9, cat10, cat11;

	/// <summary>
	/// destBox equal to Vector3.zero means no scroll is pending. distWheel's 72 units equal two
	/// library rows of 36, so one scroll step moves two rows.
	/// </summary>
	Vector3 destBox = Vector3.zero, distWheel = new Vector3(0, 72, 0);

	Vector3 oriVector;

	Transform screenScript;
	Transform screenScriptPreSequel;
	public Worker theWorker;

	Transform ScriptButtons;
	ScriptActorButton[] ScriptActorButtonArr;
	TextMesh scriptsOwned;

	/// <summary>
	/// Set by DeleteScript and cleared by Update once the confirm dialog is answered. Without it,
	/// Update would react to a "DeleteScript" confirm that this panel did not open.
	/// </summary>
	bool locked;

	int idDeleteScript;

	Help help;

	/// <summary>
	/// boundsNow counts scroll steps taken from the top of the movie library, from 0 up to
	/// boundsMax, which DoLibrary computes.
	/// </summary>
	int boundsMax, boundsNow;

	ProdBotDirection libraryBotUp, libraryBotDown;
	SpriteRenderer libraryBotUpSpr, libraryBotDownSpr;

	WorkerItem theWorkerItem;

	/// <summary>
	/// Starts true so that the HideScreen call in Start gets past its guard and actually closes the
	/// panel. ShowScreen ignores calls while this is true.
	/// </summary>
	bool screenEnabled = true;


	void Awake() 
	{
		WAArray = new WorkerAction[7];

		// Children are matched by exact name. A child that is absent leaves its field null, and
		// later uses of that field will fail.
		foreach (Transform child in transform) 
		{
			if (child.name == "Help")
			{
				help = child.GetComponent<Help>();
			}
			else if (child.name == "Op1") 
			{				 
				op1 = child;
				WAArray[1] = child.GetComponent<WorkerAction>();
			}
			else if (child.name == "Op2") 
			{
				 
				op2 = child;
				WAArray[2] = child.GetComponent<WorkerAction>();
			}
			else if (child.name == "Op3") 
			{
				 
				op3 = child;
				WAArray[3] = child.GetComponent<WorkerAction>();
			}
			else if (child.name == "Op4") 
			{
				 
				op4 = child;
				WAArray[4] = child.GetComponent<WorkerAction>();
			}
			else if (child.name == "Op5") 
			{
				op5 = child;
				WAArray[5] = child.GetComponent<WorkerAction>();
			}
			else if (child.name == "Op6") 
			{
				 
				op6 = child;
				WAArray[6] = child.GetComponent<WorkerAction>();
			}
			else if (child.name == "Actions") 
			{
				actions = child.GetComponent<TextMesh>();

				// The panel's text and sprites are moved to the ParrillaFilms layer at order 11 so
				// they draw over the content below the modal.
				child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
				child.GetComponent<Renderer>().sortingOrder = 11;
			}
			else if (child.name == "ScreenWorkerScript") 
			{
				screenScript = child;
				foreach (Transform child2 in child) 
				{
					if (child2.GetComponent<Renderer>() != null) 
					{
						child2.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						child2.GetComponent<Renderer>().sortingOrder = 11;
					}

					if (child2.name == "Cat0") 
					{				
						cat0 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat1") 
					{				
						cat1 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat2") 
					{				
						cat2 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat3") 
					{				
						cat3 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat4") 
					{				
						cat4 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat5") 
					{				
						cat5 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat6") 
					{				
						cat6 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat7") 
					{				
						cat7 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat8") 
					{				
						cat8 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat9") 
					{				
						cat9 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat10") 
					{				
						cat10 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
					else if (child2.name == "Cat11") 
					{				
						cat11 = child2.GetComponent<ScreenWorkingScriptButton>();
					}
				}
			}
			else if (child.name == "ScreenWorkerScriptPreSequel") 
			{
				screenScriptPreSequel = child;
				// In this loop the Library branch is reached only by a child with no Renderer. A
				// Library that has a Renderer is sorted like its siblings, and its buttons are
				// never cached.
				foreach (Transform child2 in child) 
				{
					if (child2.GetComponent<Renderer>() != null) 
					{
						child2.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						child2.GetComponent<Renderer>().sortingOrder = 11;
					}
					else if (child2.name == "Library") 
					{
						foreach (Transform child3 in child2) 
						{
							if (child3.GetComponent<Renderer>() != null) 
							{
								// Library children go to FloatLayout order 41, above the rest of
								// the panel. BotUp and BotDown are recognised only if they carry a
								// Renderer.
								child3.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
								child3.GetComponent<Renderer>().sortingOrder = 41;

								if (child3.name == "BotUp") 
								{
									libraryBotUp = child3.GetComponent<ProdBotDirection>();
									libraryBotUpSpr = child3.GetComponent<SpriteRenderer>();
								}
								else if (child3.name == "BotDown") 
								{
									libraryBotDown = child3.GetComponent<ProdBotDirection>();
									libraryBotDownSpr = child3.GetComponent<SpriteRenderer>();
								}
							}
						}						
					}
				}
			}
			else if (child.name == "ScriptButtons") 
			{				 
				ScriptButtons = child;

				ScriptActorButtonArr = new ScriptActorButton[5];

				foreach (Transform child2 in ScriptButtons) 
				{
					if (child2.GetComponent<Renderer>() != null) 
					{
						child2.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						child2.GetComponent<Renderer>().sortingOrder = 11;

						if (child2.name == "ScriptsOwned") 
						{
							scriptsOwned = child2.GetComponent<TextMesh>();
						}
					}

					// Any child not named ButtonScript1–4 is written to slot 4, and the last such
					// child enumerated is the one kept.
					if (child2.name == "ButtonScript1") 
					{
						ScriptActorButtonArr[0] = child2.GetComponent<ScriptActorButton>();
					}
					else if (child2.name == "ButtonScript2") 
					{
						ScriptActorButtonArr[1] = child2.GetComponent<ScriptActorButton>();
					}
					else if (child2.name == "ButtonScript3") 
					{
						ScriptActorButtonArr[2] = child2.GetComponent<ScriptActorButton>();
					}
					else if (child2.name == "ButtonScript4") 
					{
						ScriptActorButtonArr[3] = child2.GetComponent<ScriptActorButton>();
					}
					else
					{
						ScriptActorButtonArr[4] = child2.GetComponent<ScriptActorButton>();
					}
				}
			}
			else if (child.name == "worker_0") 
			{				 
				theWorkerItem = child.GetComponent<WorkerItem>();
			}
		}

		// Stored so that ShowScreen can undo any slide left by moveWindow or moveWindowBack.
		oriVector = transform.localPosition;
	}

	// Use this for initialization
	void Start () 
	{		
		// Closes the panel at startup. This works because screenEnabled starts true.
		HideScreen();
	}
	
	// Update is called once per frame
	void Update() 
	{
		// The first branch waits for the delete dialog. While it is active, the library scroll
		// branch below is skipped.
		if (Ma.ConfirmScreenName == "DeleteScript" && locked)
		{
			if (Ma.Confirm.confirmStatus == 1)
			{				 
				// The script is removed only if it belongs to the hero or has no owner (-1). The
				// buttons are then rebuilt.
				if (Ma.Gc.Scripts[idDeleteScript].sOwner == Ma.HeroScript.pInt || Ma.Gc.Scripts[idDeleteScript].sOwner == -1)
				{
					Ma.Scs.deleteScript(idDeleteScript);
					FillScripts();
				}
			}
			// Status 0 means no answer yet. Any other answer resets the dialog and releases the
			// lock, whether or not a deletion happened.
			if (Ma.Confirm.confirmStatus != 0)
			{
				Ma.Confirm.ResetStatus();
				locked = false;
			}
		}else if (screenScriptPreSequel.gameObject.activeSelf)
        {
			if (destBox != Vector3.zero)
			{
				// A Lerp factor of 100 is clamped to 1, so the library jumps straight to destBox.
				// destBox is then cleared so the jump happens only once.
				moviesLibrary.transform.localPosition = Vector3.Lerp(moviesLibrary.transform.localPosition, destBox, 100f);
				destBox = Vector3.zero;
			}

			// Scrolling the wheel back calls moveUp, which raises the library and advances
			// boundsNow. Scrolling forward reverses this.
			if (Input.GetAxis("Mouse ScrollWheel") < 0f)
			{ // back
				moveUp();
			}
			else if (Input.GetAxis("Mouse ScrollWheel") > 0f)
			{ // forward
				moveDown();
			}
		}
	}




	private void SetScriptTexts() 
	{
		// Each category button holds an index into the worker's skCat. Its text shows the worker's
		// value for that category.
		cat0.SetText(theWorker.skCat[cat0.category]);
		cat1.SetText(theWorker.skCat[cat1.category]);
		cat2.SetText(theWorker.skCat[cat2.category]);
		cat3.SetText(theWorker.skCat[cat3.category]);
		cat4.SetText(theWorker.skCat[cat4.category]);
		cat5.SetText(theWorker.skCat[cat5.category]);
		cat6.SetText(theWorker.skCat[cat6.category]);
		cat7.SetText(theWorker.skCat[cat7.category]);
		cat8.SetText(theWorker.skCat[cat8.category]);
		cat9.SetText(theWorker.skCat[cat9.category]);
		cat10.SetText(theWorker.skCat[cat10.category]);
		cat11.SetText(theWorker.skCat[cat11.category]);
	}

	void SetHelp() 
	{
		// Writers (type 0) get a single fixed help entry. Every other type gets a help text built
		// per level.
		if (theWorker.wType == 0)
		{
			help.MakeHelpText(Ma.Gts.TheHelp[7, Ma.Gc.Lang].ToUpper());
		}
		else 
		{
			string theWorkerHelpText = "";        

			// Five sections follow, one per level 1–5. Each has a "%NUM%" title and the matching
			// DesWorker description.
			for (var tt = 0; tt < 5; tt++)
			{
				theWorkerHelpText = theWorkerHelpText + "[" + Ma.Gts.TheTxt[368, Ma.Gc.Lang].Replace("%NUM%", (tt + 1).ToString()) + "]\n";
				theWorkerHelpText = theWorkerHelpText + Ma.Gts.DesWorker[theWorker.wType, tt, Ma.Gc.Lang].ToUpper()+"\n\n";
			}

			// Type 4 gets no sixth "ultimate" section, which matches DoWorker offering type 4 no
			// ultimate action.
			if (theWorker.wType != 4) // Name Instagrammer
			{
				theWorkerHelpText = theWorkerHelpText + "[" + Ma.Gts.TheTxt[369, Ma.Gc.Lang].ToUpper() + "]\n";
				theWorkerHelpText = theWorkerHelpText + Ma.Gts.TheTxt[371, Ma.Gc.Lang].ToUpper() + " " + Ma.Gts.DesWorker[theWorker.wType, 5, Ma.Gc.Lang].ToUpper();
			}

			help.MakeHelpText(theWorkerHelpText);
		}

	}

	public void RemoveWorker() 
	{
	}

	public void DoWorker(int workerId) 
	{
		float parentWorkersx = -0.5f;
		float parentWorkersy = 270;		
 
		// The y offset is overwritten to 0, so only x is changed when the worker item is placed at
		// the end.
		parentWorkersy = 0; // if not, top the mask

		theWorker = Ma.Gc.Workers[workerId];

		int theOwner = theWorker.wOwner;

		// All six slots are hidden and their hover text cleared first, so nothing from the
		// previous worker shown stays visible.
		disableOp(op1);
		WAArray[1].SetMO(""); 

		disableOp(op2);
		WAArray[2].SetMO("");

		disableOp(op3);
		WAArray[3].SetMO("");

		disableOp(op4);
		WAArray[4].SetMO("");

		disableOp(op5);
		WAArray[5].SetMO("");

		disableOp(op6);
		WAArray[6].SetMO("");

		if (theWorker.wWorking == 1) 
		{
 
			// While a job is running, only the status text is shown and no action slot is enabled.
			// A finished job is closed through EndWorking instead.
			if (theWorker.wWorkingFinished == 0) 
			{
				if (theWorker.wWorkingType == 1)
				{
					actions.text = Ma.Gts.TheTxt[20, Ma.Gc.Lang];
				}else if (theWorker.wWorkingType == 2)
					actions.text = Ma.Gts.TheTxt[21, Ma.Gc.Lang]; // estudiando...
				else 
					actions.text = Ma.Gts.TheTxt[16, Ma.Gc.Lang]; // working...
			} 
			else 
			{
				Ma.Wo.EndWorking(workerId);
			}
		}

		// The flag is read again, so if EndWorking cleared it the idle action menu is built in the
		// same call.
		if (Ma.Gc.Workers[workerId].wWorking == 0) 
		{
			for (int i = 1; i <= 6; i++)
			{
				// Each slot is told which worker it acts for before any slot is configured.
				WAArray[i].workerId = workerId;
			}

			actions.text = Ma.Gts.TheTxt[1, Ma.Gc.Lang]; // actions


			// Writers get two actions. Slot 1 is create (workType 2), and slot 2 is pre-sequel
			// (30), the same code DoPreSequel confirms.
			if (theWorker.wType == 0) // Writers
			{
				enableOp(op1);
				WAArray[1].workType = 2;
				WAArray[1].SetIcon(Ma.resourcesClass.GetScreenByName("icoScript"));
				WAArray[1].SetText(Ma.Gts.TheTxt[14, Ma.Gc.Lang]); // Create  

				// OP 2
				enableOp(op2);
				WAArray[2].workType = 30;
				WAArray[2].SetIcon(Ma.resourcesClass.GetScreenByName("icoScript2"));
				WAArray[2].SetText(Ma.Gts.TheTxt[566, Ma.Gc.Lang]); // PreSequel

				SetScriptTexts();
			}
			else 
			{
				string moWo;

				// Levels 1–4 offer a level-up. Its time and cost come from tables indexed by
				// wLevel - 1, so level 1 reads entry 0.
				if (theWorker.wLevel < 5) 
				{
					enableOp(op1);
					WAArray[1].workType = 1;
					WAArray[1].SetIcon(Ma.resourcesClass.GetScreenByName("iconStatsUp"));
					WAArray[1].SetText(Ma.Gts.TheTxt[15, Ma.Gc.Lang] + ""); // UP LVL

					moWo = Ma.Gts.TheTxt[22, Ma.Gc.Lang] + " "; // Duration
					moWo = moWo + Ma.FormatTimeMin2Str(Ma.Gc.TimeWorkingLevelUp[theWorker.wLevel - 1] ) + "H.\n";

					moWo = moWo + Ma.Gts.TheTxt[23, Ma.Gc.Lang] + " "; // Cost
					moWo = moWo + Ma.FormatGold(Ma.Gc.CostWorkingLevelUp[theWorker.wLevel - 1]) + "$";

					WAArray[1].SetMO(moWo);
				}
				else if (theWorker.wType != 4) 
				{
					enableOp(op1);
					WAArray[1].workType = 20;
					WAArray[1].SetIcon(Ma.resourcesClass.GetScreenByName("icoStarWhite"));

					if (theWorker.wType == 1)
					{
						WAArray[1].SetText(Ma.Gts.TheTxt[346, Ma.Gc.Lang]);
					}
					else if (theWorker.wType == 2)
					{
						WAArray[1].SetText(Ma.Gts.TheTxt[347, Ma.Gc.Lang]);
					}
					else if (theWorker.wType == 3)
					{
						WAArray[1].SetText(Ma.Gts.TheTxt[348, Ma.Gc.Lang]);
					}
					else if (theWorker.wType == 5)
					{
						WAArray[1].SetText(Ma.Gts.TheTxt[349, Ma.Gc.Lang]);
					}
					else if (theWorker.wType == 6)
					{
						WAArray[1].SetText(Ma.Gts.TheTxt[350, Ma.Gc.Lang]);
					}
					else if (theWorker.wType == 7)
					{
						WAArray[1].SetText(Ma.Gts.TheTxt[534, Ma.Gc.Lang]);
					}
						
					moWo = Ma.Gts.TheTxt[372, Ma.Gc.Lang] + " " + Ma.Gts.DesWorker[theWorker.wType, 5, Ma.Gc.Lang].ToUpper();
					moWo = moWo + "\n\n" + Ma.Gts.TheTxt[23, Ma.Gc.Lang] + " "; // Cost
					moWo = moWo + Ma.FormatGold(Ma.Gc.CostWorkingUltimate) + "$";

					WAArray[1].SetMO(moWo);
				}
					
				// Type 4 gets marketing slots instead. Slot 2 is always available, and slots 3, 4,
				// 5 and 6 unlock at levels 2, 3, 4 and 5.
				if (theWorker.wType == 4) // Only for Instagrammer
				{
					// Instagram
					enableOp(op2);
					// workType packs the campaign and the owner together as base + owner*5. For
					// owner 1, the first campaign is 3 + 5 = 8, and 8 - 3 = 5 is passed to
					// availableMarketing.
					WAArray[2].workType = 3 + theOwner * 5;
					WAArray[2].SetIcon(Ma.resourcesClass.GetScreenByName("mkIco1"));
					WAArray[2].SetText(Ma.Gts.TheTxt[236, Ma.Gc.Lang].Replace("%MK%", Ma.Gts.TheMarketings[0, Ma.Gc.Lang]));


					// A campaign that is available shows its bonus, time and cost in normal
					// colours. Otherwise the slot shows a locked message and a locked colour.
					if (Ma.Mks.availableMarketing(WAArray[2].workType - 3)) 
					{
						moWo = Ma.Gts.TheMarketingsDesc[0, Ma.Gc.Lang].Replace("%BONUS%", Ma.Gc.Marketings[0].maIncrement.ToString());
						moWo = moWo + "\n\n" + Ma.Gts.TheTxt[22, Ma.Gc.Lang] + " " + Ma.FormatTimeMin2Str(Ma.Gc.Marketings[0].maTime);
						moWo = moWo + "\n" + Ma.Gts.TheTxt[23, Ma.Gc.Lang] + " " + Ma.FormatGold(Ma.Gc.Marketings[0].maCost) + "$";

						WAArray[2].SetMO(moWo);
						WAArray[2].UnlockColor();
					}
					else 
					{
						WAArray[2].SetMO(Ma.Gts.TheTxt[238, Ma.Gc.Lang]);
						WAArray[2].LockColor();
					}

					// Google Ad  (level >= 2)
					if (theWorker.wLevel >= 2) 
					{
						enableOp(op3);
						WAArray[3].workType = 4 + theOwner * 5;
						WAArray[3].SetIcon(Ma.resourcesClass.GetScreenByName("mkIco2"));
						WAArray[3].SetText(Ma.Gts.TheTxt[236, Ma.Gc.Lang].Replace("%MK%", Ma.Gts.TheMarketings[1, Ma.Gc.Lang]));


						if (Ma.Mks.availableMarketing(WAArray[3].workType - 3)) 
						{
							moWo = Ma.Gts.TheMarketingsDesc[0, Ma.Gc.Lang].Replace("%BONUS%", Ma.Gc.Marketings[1].maIncrement.ToString());
							moWo = moWo + "\n\n" + Ma.Gts.TheTxt[22, Ma.Gc.Lang] + " " + Ma.FormatTimeMin2Str(Ma.Gc.Marketings[1].maTime);
							moWo = moWo + "\n" + Ma.Gts.TheTxt[23, Ma.Gc.Lang] + " " + Ma.FormatGold(Ma.Gc.Marketings[1].maCost) + "$";

							WAArray[3].SetMO(moWo);
							WAArray[3].UnlockColor();
						}
						else 
						{
							WAArray[3].SetMO(Ma.Gts.TheTxt[238, Ma.Gc.Lang]);
							WAArray[3].LockColor();
						}

					}

					// Ad Facebook  (level >= 3)
					if (theWorker.wLevel >= 3) 
					{
						enableOp(op4);
						WAArray[4].workType = 5 + theOwner * 5;
						WAArray[4].SetIcon(Ma.resourcesClass.GetScreenByName("mkIco3"));
						WAArray[4].SetText(Ma.Gts.TheTxt[236, Ma.Gc.Lang].Replace("%MK%", Ma.Gts.TheMarketings[2, Ma.Gc.Lang]));


						if (Ma.Mks.availableMarketing(WAArray[4].workType - 3)) 
						{
							moWo = Ma.Gts.TheMarketingsDesc[0, Ma.Gc.Lang].Replace("%BONUS%", Ma.Gc.Marketings[2].maIncrement.ToString());
							moWo = moWo + "\n\n" + Ma.Gts.TheTxt[22, Ma.Gc.Lang] + " " + Ma.FormatTimeMin2Str(Ma.Gc.Marketings[2].maTime);
							moWo = moWo + "\n" + Ma.Gts.TheTxt[23, Ma.Gc.Lang] + " " + Ma.FormatGold(Ma.Gc.Marketings[2].maCost) + "$";

							WAArray[4].SetMO(moWo);
							WAArray[4].UnlockColor();
						}
						else 
						{
							WAArray[4].SetMO(Ma.Gts.TheTxt[238, Ma.Gc.Lang]);
							WAArray[4].LockColor();
						}
					}

					// Ad Twitter  (level >= 4)
					if (theWorker.wLevel >= 4) 
					{
						enableOp(op5);
						WAArray[5].workType = 6 + theOwner * 5;
						WAArray[5].SetIcon(Ma.resourcesClass.GetScreenByName("mkIco4"));
						WAArray[5].SetText(Ma.Gts.TheTxt[236, Ma.Gc.Lang].Replace("%MK%", Ma.Gts.TheMarketings[3, Ma.Gc.Lang]));


						if (Ma.Mks.availableMarketing(WAArray[5].workType - 3)) 
						{
							moWo = Ma.Gts.TheMarketingsDesc[0, Ma.Gc.Lang].Replace("%BONUS%", Ma.Gc.Marketings[3].maIncrement.ToString());
							moWo = moWo + "\n\n" + Ma.Gts.TheTxt[22, Ma.Gc.Lang] + " " + Ma.FormatTimeMin2Str(Ma.Gc.Marketings[3].maTime);
							moWo = moWo + "\n" + Ma.Gts.TheTxt[23, Ma.Gc.Lang] + " " + Ma.FormatGold(Ma.Gc.Marketings[3].maCost) + "$";

							WAArray[5].SetMO(moWo);
							WAArray[5].UnlockColor();
						}
						else 
						{
							WAArray[5].SetMO(Ma.Gts.TheTxt[238, Ma.Gc.Lang]);
							WAArray[5].LockColor();
						}
					}

					if (theWorker.wLevel == 5) 
					{
						enableOp(op6);
						WAArray[6].workType = 7 + theOwner * 5;
						WAArray[6].SetIcon(Ma.resourcesClass.GetScreenByName("mkIco5"));
						WAArray[6].SetText(Ma.Gts.TheTxt[236, Ma.Gc.Lang].Replace("%MK%", Ma.Gts.TheMarketings[4, Ma.Gc.Lang]));


						if (Ma.Mks.availableMarketing(WAArray[6].workType - 3)) 
						{
							moWo = Ma.Gts.TheMarketingsDesc[0, Ma.Gc.Lang].Replace("%BONUS%", Ma.Gc.Marketings[4].maIncrement.ToString());
							moWo = moWo + "\n\n" + Ma.Gts.TheTxt[22, Ma.Gc.Lang] + " " + Ma.FormatTimeMin2Str(Ma.Gc.Marketings[4].maTime);
							moWo = moWo + "\n" + Ma.Gts.TheTxt[23, Ma.Gc.Lang] + " " + Ma.FormatGold(Ma.Gc.Marketings[4].maCost) + "$";

							WAArray[6].SetMO(moWo);
							WAArray[6].UnlockColor();
						}
						else 
						{
							WAArray[6].SetMO(Ma.Gts.TheTxt[238, Ma.Gc.Lang]);
							WAArray[6].LockColor();
						}


					}

				}

			}
		}
		 
		// The existing worker_0 child is reused and redrawn for this worker rather than a new one
		// being created. PSprActivation(false) is applied to it before drawing.
		theWorkerItem.Ma = Ma;
		theWorkerItem.workerId = workerId;
		theWorkerItem.SetWorkerId();
		theWorkerItem.PSprActivation(false);
		theWorkerItem.Draw();

		Transform workerTransform = theWorkerItem.transform;
		workerTransform.name = "theWorker";
		workerTransform.tag = "WorkerCloned";

		// Only x moves to -0.5, because parentWorkersy is 0 by this point.
		workerTransform.position = new Vector2(parentWorkersx, workerTransform.position.y + parentWorkersy);
	}

	// Delete a loaded script
	public void DeleteScript(int idScript) 
	{

		// No delete is started while another confirm screen is open or while this panel is closed.
		if (!Ma.IsConfirmScreen && Ma.S_WorkerWorking.screenEnabled) 
		{
			idDeleteScript = idScript;
			// The script id is held until Update sees the confirm answer.
			locked = true;

			Ma.ConfirmScreenName = "DeleteScript";
			Ma.Confirm.Show();
			string descText = Ma.Gts.TheTxt[290, Ma.Gc.Lang].Replace("%GENRE%",Ma.Gts.GetGenreTxt(Ma.Gc.Scripts[idScript].sGenre));
			descText = descText.Replace("%NAME%", Ma.Gc.Scripts[idScript].sName);
			Ma.Confirm.SetText(descText);
		}
	}

	void FillScripts()  
	{
		// numRows counts scripts that get a button. numSdeleted counts the player's other scripts.
		int numRows = 0;
		int i, numScripts = Ma.HeroScript.pScripts.Count;
		int numSdeleted = 0;

		ScriptButtons.gameObject.SetActive(true);

		for (i = 0;i < numScripts ;i++ ) 
		{
			Script theScript = Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]];

			// Only scripts that are ready but not yet cast get a button. At most five can be
			// shown, because only five buttons exist.
			if (theScript.sReady && !theScript.sReadyActors)
			{
				ScriptActorButtonArr[numRows].SetScript(theScript.sId);
				ScriptActorButtonArr[numRows].botActive = false;
				ScriptActorButtonArr[numRows].DoActive(false);
				numRows ++;
			}
			else
			{
				numSdeleted++;
			}
		}

		if (numRows < 5)
		{	
			// Buttons past the last filled row are switched off, so a shorter list leaves no
			// leftover entries.
			for (i = numRows;i < 5 ;i++ ) 
			{
				ScriptActorButtonArr[i].Deactivate();
			}
		}

		if (numRows > 0) 
		{
			string moScripts;
			moScripts = Ma.Gts.TheTxt[289, Ma.Gc.Lang].Replace("%NUM%", numRows.ToString());
			// The maximum shown is reduced by the scripts that are not listed. With
			// MaxPlayerScripts 5, two listed scripts and one other, the text reads 2 of 4.
			moScripts = moScripts.Replace("%MAX%", (Ma.Gc.MaxPlayerScripts - numSdeleted).ToString());
			scriptsOwned.text = moScripts;
		} 
		else 
		{
			scriptsOwned.text = "";
		}
	}

    public GameObject moviesLibrary;
    public GameObject theMoviePrefab;
	public int moviePreSequelId;

	public void DoPreSequel(int category, int movieId)
    {
		// The pre-sequel job is confirmed on slot 2 with code 30 and the chosen category. The
		// movie id is stored in moviePreSequelId.
		Ma.S_WorkerWorking.WAArray[2].ConfirmWork(30, category);
		moviePreSequelId = movieId;
	}

	void DoLibrary() 
	{
		// Earlier library items are cleared before the list is rebuilt.
		RemoveFilms ();
		int j;
		GameObject itemMovie;

		float curry = 30f;
		float currx = 0f;
		int separation = 36;


		Movie theMovie;

		int row = 0;

		List<int> movieIdArr = new List<int>();

		// Null entries are skipped, and only movies made by the hero are kept.
		for (int index = 0; index < Ma.Gc.Movies.Count; index++)
		{
			if (Ma.Gc.Movies[index] != null)
			{
				theMovie = Ma.Gc.Movies[index];

				if (theMovie.mByplayerId == Ma.HeroScript.pInt)
				{
					movieIdArr.Add(theMovie.mId);
				}
			}
		}

		j = movieIdArr.Count - 1;

		if (j == -1)
		{
			boundsMax = 0;
		}
		else 
		{
			// With 13 movies, ceil(6.5) - 5 = 2 scroll steps. With 4 movies the result is -3,
			// which keeps the down button disabled.
			boundsMax = Mathf.CeilToInt(movieIdArr.Count * 0.5f) - 5;

			// The list is walked backwards, so the last movie collected lands in row 0 at the top.
			for (int index = j; index >= 0; index --) 
			{
				// The stored mId is used as an index into Ma.Gc.Movies, which relies on each
				// movie's id equal to its position there.
				theMovie = Ma.Gc.Movies[movieIdArr[index]];

				itemMovie = Instantiate (theMoviePrefab, transform.position, Quaternion.identity) as GameObject;

				MovieItemPrefab theItem = itemMovie.GetComponent<MovieItemPrefab> ();
				theItem.Ma = Ma;
				theItem.type = 5; // is commingsoon

				theItem.pos = index;
				theItem.SetMovie (theMovie.mId);
				// The price comes from the current worker's skill in the movie's genre.
				theItem.SetPrice(Ma.Wo.CalcCostScriptPreSequel(Ma.Gc.Workers[theWorker.wId].skCat[theMovie.mGenre]));

				itemMovie.transform.parent = moviesLibrary.transform;
				itemMovie.name = "film_x_" + index;
				itemMovie.tag = "FilmCloned";
				// Items form a single column starting at y = 30. Each row sits 36 units lower, so
				// row 2 is at y = -42.
				itemMovie.transform.localPosition = new Vector2 (currx, curry - (separation * row));

				row++;
			}
		}

		ResetLibraryButtons ();

	}

	void RemoveFilms()
    {
		// Every object tagged FilmCloned in the scene is found, not just children of this library.
		// Unity's Destroy takes effect at the end of the frame.
		GameObject[] theFilms = GameObject.FindGameObjectsWithTag("FilmCloned");
        if (theFilms.Length > 0)
        {
            foreach (GameObject film in theFilms)
            {
                Destroy(film);
            }
        }
	}

	public void ResetLibraryButtons() 
	{
		// The up button is dimmed to alpha 50 at the top (boundsNow 0). The down button is dimmed
		// once boundsNow reaches boundsMax.
		if (boundsNow == 0) 
		{
			libraryBotUp.Disable ();
			libraryBotUpSpr.color = new Color32 (255, 255, 255, 50);
		}
		else 
		{
			libraryBotUp.Enable ();
			libraryBotUpSpr.color = Ma.Gc.Cwhite;
		}

		if ((boundsMax - boundsNow) > 0) 
		{
			libraryBotDown.Enable ();
			libraryBotDownSpr.color = Ma.Gc.Cwhite;
		}
		else 
		{
			libraryBotDown.Disable ();
			libraryBotDownSpr.color = new Color32 (255, 255, 255, 50);
		}
	}

	public void moveUp() 
	{
		// Each step moves the library by 72 units, and the step counter keeps the position within
		// 0..boundsMax.
		if (boundsNow < boundsMax)
		{
			destBox = moviesLibrary.transform.localPosition + distWheel;
			boundsNow++;
		}

		ResetLibraryButtons ();
	}

	public void moveDown() 
	{
		if (boundsNow > 0)
		{
			destBox = moviesLibrary.transform.localPosition - distWheel;
			boundsNow--;
		}

		ResetLibraryButtons ();
	}

	public void showPreSequelScreen()
	{
		// A pre-sequel creates a script, so it needs a free script slot. Otherwise NoSizeScripts
		// is called instead.
		if (Ma.HeroScript.pScripts.Count < Ma.Gc.MaxPlayerScripts)
		{
			screenScriptPreSequel.gameObject.SetActive(true);
			actions.gameObject.SetActive(false);
			ScriptButtons.gameObject.SetActive(false);
			// The create action is hidden while the library is open. The other writer action, op2,
			// stays visible.
			op1.gameObject.SetActive(false);

			StartCoroutine(moveWindow());
			DoLibrary();
		}		
		else 
		{
			Ma.La.NoSizeScripts();
		}
	}

	public void showScriptScreen()
	{
		// Only if you hav free script place
		if (Ma.HeroScript.pScripts.Count < Ma.Gc.MaxPlayerScripts)
		{
			screenScript.gameObject.SetActive(true);
			actions.gameObject.SetActive(false);
			ScriptButtons.gameObject.SetActive(false);
			// The script screen hides the pre-sequel action instead, the mirror of
			// showPreSequelScreen.
			op2.gameObject.SetActive(false);
			StartCoroutine(moveWindow());
		}
		else 
		{
			Ma.La.NoSizeScripts();
		}
	}

	public void showInitScreen()
	{
		screenScript.gameObject.SetActive(false);
		screenScriptPreSequel.gameObject.SetActive(false);
		actions.gameObject.SetActive(true);
		op1.gameObject.SetActive(true);
		op2.gameObject.SetActive(true);

		// The script buttons are refilled only when the hero owns scripts. FillScripts also
		// reactivates them.
		if (Ma.HeroScript.pScripts.Count > 0) 
		{
			FillScripts ();
		}

		StartCoroutine(moveWindowBack());
	}

	IEnumerator moveWindow()
	{
		// Slides left 10 units per step until x reaches -150. WaitForSeconds resumes no sooner
		// than the next frame, so each step takes at least one frame.
		Vector3 movV = new Vector3 (10, 0, 0);

		while (transform.localPosition.x > -150) 
		{
			transform.localPosition -= movV;
			yield return new WaitForSeconds (0.005f);
		}
	}

	IEnumerator moveWindowBack()
	{
		Vector3 movV = new Vector3 (10, 0, 0);

		// Tablets slide back at 20 units per step. Starting from -150, the loop then ends at x =
		// 10, and ShowScreen later resets the position to oriVector.
		if (Ma.Gc.IsTablet)
		{
			movV = new Vector3 (20, 0, 0);
		}


		while (transform.localPosition.x < 0) 
		{
			transform.localPosition += movV;
			yield return new WaitForSeconds (0.005f);
		}
	}






	private void disableOp(Transform op) 
	{
		op.gameObject.SetActive(false);
	}

	private void enableOp(Transform op) 
	{
		// Enabling any slot also shows the actions label, which the sub-screens hide.
		actions.gameObject.SetActive(true);
		op.gameObject.SetActive(true);		
	}

	public void ShowScreen(int workerId) 
	{
		if (screenEnabled)
			return;

		// reset to the right position
		transform.localPosition = oriVector;

		// The hero is blocked and set to animation direction 4 while the modal is up. HideScreen
		// unblocks it.
		Ma.HeroScript.pBlocked = true;

		Ma.HeroAnimator.SetInteger ("Direction", 4);

		Ma.IsModalScreen = true;
		gameObject.SetActive(true);
		screenEnabled = true;			
		Ma.ShowMask();
		Ma.SetFrameRate(-1);

		ScriptButtons.gameObject.SetActive(false);
		screenScript.gameObject.SetActive(false);
		screenScriptPreSequel.gameObject.SetActive(false);


		// The Worker node is looked up by scene path only once and then cached.
		if (parentWorkers == null)
		{
			parentWorkers = GameObject.Find("LayoutFloating/ScreenWorkerWorking/Worker").transform;		
		}

		DoWorker (workerId);

		// Tutorials
		if (Ma.ConfigTutorial && Ma.Gc.TutorialActive == 4)
		{
			Ma.S_Tutorial.CheckTutorial (4);
		}

		if (theWorker.wType == 0) 
		{


			// The script buttons stay hidden, as set above, unless at least one script would get a
			// button. FillScripts is what shows them.
			bool existsScripts = false;

			for (int i = 0; i < Ma.HeroScript.pScripts.Count; i++)
			{
				if (Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sReady && !Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sReadyActors)
				{
					existsScripts = true;
					break;
				}
			}

			if (existsScripts)
			{
				FillScripts ();
			}
		}

		SetHelp ();

		// The game is paused last, after the panel has been built.
		Ma.SetPause(true, false, false);
	}

	public void HideScreen() 
	{
		if (!screenEnabled)
			return;

		// The library items are cleared on every hide, even when the call only backs out of a
		// sub-screen.
		RemoveFilms ();

		// An idle worker with a sub-screen open goes back to the action menu and stays open. The
		// next call closes the panel.
		if (Ma.IsPlaying && theWorker.wWorking == 0) 
		{
			if (screenScript.gameObject.activeSelf || screenScriptPreSequel.gameObject.activeSelf) 
			{
				showInitScreen ();
				return;
			}
		}

		RemoveWorker ();
		screenEnabled = false;	
		Ma.HideMask();
		Ma.IsModalScreen = false;
		screenScript.gameObject.SetActive(false);
		gameObject.SetActive(false);

		if (Ma.HeroScript != null) 
		{
			Ma.HeroScript.pBlocked = false;
		}

		if (Ma.IsPlaying)
			Ma.InterfaceButtonArray[0].CheckItems (true);
		

		// The pause set by ShowScreen is lifted once the panel is closed.
		Ma.SetPause(false, false, false);
	}
}
