/*
 * Runs the game's main and pause menus, the new-game setup (player, difficulty, mode, custom
 * rules, starting channel), and the options, stats, credits and mods panels. Awake finds the child
 * panels by name and caches their components, Start seeds the custom-rule defaults and hides
 * everything, and ShowMenu later turns the object back on and builds the main list. Each screen
 * builder gives eight reusable option slots a label and an action string through InitOption, and
 * DoAction maps those strings back to the builders. The current screen is recorded in
 * MenuScreenAct so goPrev knows where to return. Custom-game choices are written into
 * Ma.Gc.CustomOptions, and windows slide in and out through the MenuButtonsUp and MenuButtonsDown
 * coroutines, which share distanceMove.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
	/// <summary>
	/// Shared game controller. Awake already reads Ma.Gc.MaxGenres, so this reference must be set
	/// before the object wakes.
	/// </summary>
	public MainClass 					Ma; 
	
	// Init
	private Transform MenuButtons;
	private Transform MenuInitGame;
	private Transform MenuStats;
	private Transform MenuCredits;
	private Transform MenuChannel;
	private Transform MenuCustom;
	private Transform EmpireLogo;
	/// <summary>
	/// One content group per custom-rules section, indexed like MCSB; SelectCustomSection shows
	/// exactly one of them.
	/// </summary>
	private Transform[] CustomGroup;
	private Transform op1Bot;
	private Transform op2Bot;
	private Transform op3Bot;
	private Transform op4Bot;
	private Transform op5Bot;
	private Transform op6Bot;
	private Transform op7Bot;
	private Transform op8Bot;
	private Transform  opCredits;
	private Transform  version;
	private Transform  notes;
	private Transform victory1Select;
	private Transform victory2Select;

	// Option Handlers
	private MenuOption 					op1Script; 
	private MenuOption 					op2Script; 
	private MenuOption 					op3Script; 
	private MenuOption 					op4Script;
	private MenuOption 					op5Script; 
	private MenuOption					op6Script;
	private MenuOption					op7Script;
	private MenuOption					op8Script;
	private MenuOption 					opBackNewScript; 
	private MenuOption					opBackStats;
	private MenuOption					opResetStats;
	private MenuOption 					opBackCredits; 
	private MenuOption					opCreditsScript;
	private MenuOption 					opBackChannel;
	private MenuOption 					opContinueNewScript;
	private MenuOption 					opBackCustom;
	private MenuOption 					opContinueCustom;
	private TextMesh 					versionText;

	// Text descriptions
	private TextMesh 					difficultyExpl;

	private TextMesh					txtStats1;
	private TextMesh					txtStats2;
	private TextMesh					txtCredits; 
	private TextMesh					txtChannelBonus;
	private TextMesh					victory1SelectTxt;
	private TextMesh					victory2SelectTxt;
	private TextMesh					banTxt;
	private TextMesh					moneySelectTxt;
	/// <summary>
	/// Default texts for the three player choices, indexed [player, field]. Field 0 feeds the
	/// InputFieldPn inputs and field 1 the InputFieldPnc inputs.
	/// </summary>
	public string[,]					namesP;

	// Name inputs
	private InputField					inputNameP0;
	private InputField					inputNameP0c;
	private InputField					inputNameP1;
	private InputField					inputNameP1c;
	private InputField					inputNameP2;
	private InputField					inputNameP2c;
	
	// Handlers
	private MenuBeginButton 			begin;
	/// <summary>
	/// Selectable items on the new-game screen. MPS holds three players, MDB three difficulties
	/// (easy, medium, hard) and MMB three modes (arcade, endless, custom), matched by the Active*
	/// indexes below.
	/// </summary>
	private MenuPlayerSelection[] 		MPS;
	private MenuDifficultyButton[] 		MDB;
	private MenuModeButton[] 			MMB;
	/// <summary>
	/// Channel buttons, one more than MaxGenres. Slot k holds child Cat(k-1), so slot 0 is channel
	/// -1 and ActiveChannel c maps to MCB[c + 1].
	/// </summary>
	private MenuChannelButton[] 		MCB;
	/// <summary>
	/// Custom-rule checkboxes indexed [group, option]. The group number is the one DoCheckbox
	/// takes, and only the cells Awake assigns are filled.
	/// </summary>
	private MenuCheckbox[,] 			MCX;
	private MenuCustomSectionButton[] 	MCSB;
	
	// Init Vars
	public int 							ActivePlayer = -1;
	/// <summary>
	/// -1 means nothing is chosen yet. CheckContinueButton needs player, difficulty and mode all at
	/// 0 or above.
	/// </summary>
	public int 							ActiveDifficulty = -1;
	public int 							ActiveMode = -1;
	public int 							ActiveCustomSection = -1;
	/// <summary>
	/// -2 means no channel is chosen, because -1 is itself a selectable channel (MCB slot 0).
	/// </summary>
	public int							ActiveChannel = -2;
	/// <summary>
	/// Indexes into Ma.Gc.CustomFameVal, CustomAudienceVal and CustomMoneyVal, plus the ban count
	/// itself. -1 marks a value that has not been given a default yet.
	/// </summary>
	public int 							ActiveCustomFame = -1;
	public int							ActiveCustomAudience = -1;
	public int 							ActiveCustomMoney = -1;
	public int 							ActiveCustomBans = -1;
	
	// Movement
	private Vector3 					initMenuPos;
	/// <summary>
	/// Current screen code read by goPrev: 0 main, 1 slid-up window, 2 options, 3 video, 4 audio, 5
	/// general, 7 corrupted save, 8 language, 9 confirmation, 12 channel, 13 custom rules, 14 mods.
	/// </summary>
	public int 							MenuScreenAct; 
	
	// Resolution control
	private Resolution[] 				resolutions;
	public bool							screenEnabled = true;
	/// <summary>
	/// Stays -1 until DoVideoMenu first looks up the current screen size in resolutions.
	/// </summary>
	private int 						resolutionsIndex = -1;
	
	// Lang control
	private int[] 						langs;
	/// <summary>
	/// Language being previewed in the language menu. It differs from Ma.Gc.Lang until applylang
	/// copies it over, and DoMainMenu resets it to the active language.
	/// </summary>
	private int 						langIndex = -1;
	
	// Credits
	private TextSize 					creditsTS;
	private TextSize 					bonusTS;

	// Mods
	private Transform					MenuMods;
	private Transform					MenuModsForm;
	private Transform 					MenuModsUpload;
	private Transform 					MenuModsEdit;
	private Transform					MenuModsInstalled;
	private Transform					MenuModsAvailable;
	private Transform					ModList;
	private Transform					ModEnableBot;
	private Transform					ModDisableBot;
	private Transform					ModSteamBot;
	private ModUrlBot					ModSteamBotUrl;
	private ProdBotDirection			ModBotUp;
	private ProdBotDirection			ModBotDown;
	/// <summary>
	/// Mod tab on show: 0 available, 1 installed, 2 upload, 3 edit. It starts at -1 so the first
	/// ModChangeCategory call is not skipped.
	/// </summary>
	private int 						modCategoryAct = -1;
	public GameObject					modPrefab;
	private TextMesh					ModTitle;
	private TextMesh					ModDescription;
	private TextMesh					modUploadProgressTxt;
	private TextMesh					modEditDescription;
	private SpriteRenderer				ModImage;
	private SpriteRenderer				ModBotUpSpr;
	private SpriteRenderer				ModBotDownSpr;
	private ModCategoryBot[] 			modCategoryBots;
	private ModCheckbox[] 				modCheckbox;
	/// <summary>
	/// Pending scroll target for ModList. Vector3.zero means none, so Update applies a target once
	/// and then clears it.
	/// </summary>
	private Vector3 					destBox = Vector3.zero;
	/// <summary>
	/// One scroll step of 124 units, which is two rows of the 62-unit spacing DoModList uses.
	/// </summary>
	private Vector3 					distWheel = new Vector3(0.0f, 124.0f, 0.0f);
	private InputField 					inputModTitle;
	private InputField 					inputModDescription;
	private InputField 					inputModFolder;
	private InputField 					inputModImage;
	private Dropdown					dropwdownEdit;
	private TextSize					modEditTS;
	/// <summary>
	/// The real chosen paths. The input fields show them upper-cased, or placeholder text when they
	/// are empty.
	/// </summary>
	private string 						modUploadFolder;
	private string						modUploadImage;
	private ItemMouseOver				modUploadFolderBotIMO;
	private ItemMouseOver				modUploadImageBotIMO;
	private Mod							modActive;
	private ModEnableButton				ModEnableBotBot;
	private ModEnableButton				ModDisableBotBot;
	private ItemMouseOver				ModEnableBotIMO;
	private ItemMouseOver				ModDisableBotIMO;
	private Vector3						ModListOriPosition;
	private Transform 					modUploadSubmit;
	private Transform 					modUploadProgress;
	private Transform					modEditSubmit;
	private Renderer 					ModDescriptionRenderer;
	/// <summary>
	/// Index in Ma.STEAM.modListOwner of the mod loaded into the edit form, or -1 after
	/// ResetModUpload.
	/// </summary>
	public int 							dropdownSelectedValue;
	public bool							refreshingMods = false;
	/// <summary>
	/// Scroll steps available for the installed list (boundsMax) and steps already taken
	/// (boundsNow). moveDownMods and moveUpMods keep boundsNow between 0 and boundsMax.
	/// </summary>
	private int 						boundsMax;
	private int 						boundsNow;

	/// <summary>
	/// While false, DoNewGameWindow keeps the hard difficulty button locked.
	/// </summary>
	private bool						hardAchievement;
	/// <summary>
	/// While true, DoModList keeps boundsNow, boundsMax and the list position. RefreshMods clears
	/// it.
	/// </summary>
	public bool							sortedByPriority;

	private TextSize					TSModDescription;
	private float						menuDestY;
	private float						distanceMove;
	/// <summary>
	/// Set by SetStats, so DoStatsWindow builds the stats text only once. ResetStats rebuilds it.
	/// </summary>
	private bool						statsReady = false;

	private CanvasScaler cs;

	// METHODS 
	void Awake(){	
		// The arrays must exist before the child scan below fills them. MCB is sized from Ma.Gc,
		// which is why Ma has to be assigned in advance.
		MPS = new MenuPlayerSelection[3];
		MDB = new MenuDifficultyButton[3];
		MMB = new MenuModeButton[3];
		MCB = new MenuChannelButton[Ma.Gc.MaxGenres+1];
		MCX = new MenuCheckbox[11,10];
		MCSB = new MenuCustomSectionButton[4];
		CustomGroup = new Transform[4];
		modCategoryBots = new ModCategoryBot[4];
		modCheckbox = new ModCheckbox[5];

		// The whole menu root goes to a fixed world position; MenuPos later places each panel.
		this.transform.position = new Vector3(-3, -3, 0);
		
		// Each known panel is matched by its exact child name. A child with any other name is
		// skipped, and its fields stay null.
		foreach (Transform child in this.transform)
		{
			if (child.name == "MenuButtons")
			{
				this.MenuButtons = child;
				foreach (Transform obj in child)
				{
					// This loop has no Renderer check, so every child of MenuButtons must carry a
					// Renderer. All of them draw in the ParrillaFilms layer at order 50.
					obj.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
					obj.GetComponent<Renderer>().sortingOrder = 50;
					
					if (obj.name == "op1Bot"){
						this.op1Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "op2Bot") {
						this.op2Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "op3Bot") {
						this.op3Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "op4Bot") {
						this.op4Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "op5Bot") {
						this.op5Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "op6Bot") {
						this.op6Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "op7Bot") {
						this.op7Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "op8Bot") {
						this.op8Bot = obj;
						this.op8Script = obj.GetComponent<MenuOption>();
					} else if (obj.name == "version") {
						this.version = obj;
						this.versionText = obj.GetComponent<TextMesh>();
					} else if (obj.name == "notes") {
						this.notes = obj;
					} else if (obj.name == "credits") {
						this.opCredits = obj;
						this.opCreditsScript = obj.GetComponent<MenuOption>();
					} else if (obj.name == "Logotype") {
						this.EmpireLogo = obj;
					}
				}
			} else if (child.name == "MenuChannel") {
				this.MenuChannel = child;
				foreach (Transform obj in child)
				{
					if (obj.GetComponent<Renderer>() != null) {
						obj.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						obj.GetComponent<Renderer>().sortingOrder = 50;
					}
					if (obj.name == "Begin") {
						// The label child goes to order 62 so it draws above its button at 50.
						obj.Find("BeginTxt").GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						obj.Find("BeginTxt").GetComponent<Renderer>().sortingOrder = 62;
						begin = obj.GetComponent<MenuBeginButton>();
					} 
					else if (obj.name == "Back") {
						// Back and Continue buttons get order 63 so they stay above every other
						// item in their panel.
						obj.GetComponent<Renderer>().sortingOrder = 63;
						opBackChannel = obj.GetComponent<MenuOption>();
					} else if (obj.name == "Bonus") {
						txtChannelBonus = obj.GetComponent<TextMesh>();
						bonusTS = new TextSize(txtChannelBonus);
					}
				}
				
				// Child names run from Cat-1 to Cat(MaxGenres-1). For example, with MaxGenres 12,
				// MCB[0] is Cat-1 and MCB[12] is Cat11.
				for (int k = 0;k< MCB.Length;k++){
					MCB[k] = child.Find("Cat"+(k-1)).GetComponent<MenuChannelButton>();
				}
				
			} else if (child.name == "MenuStats") {
				this.MenuStats = child;
				foreach (Transform obj in child)
				{
					if (obj.GetComponent<Renderer>() != null) {
						obj.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						obj.GetComponent<Renderer>().sortingOrder = 50;
						
						if (obj.name == "TxtStats1") {
							txtStats1 = obj.GetComponent<TextMesh>();
						} else if (obj.name == "TxtStats2"){
							txtStats2 = obj.GetComponent<TextMesh>();
						}
						else if (obj.name == "Back") {
							obj.GetComponent<Renderer>().sortingOrder = 63;
							opBackStats = obj.GetComponent<MenuOption>();
						}  
						else if (obj.name == "Reset") {
							obj.GetComponent<Renderer>().sortingOrder = 63;
							opResetStats = obj.GetComponent<MenuOption>();
						}
					}
				}
			} else if (child.name == "MenuCredits") {
				this.MenuCredits = child;
				foreach (Transform obj in child)
				{
					if (obj.GetComponent<Renderer>() != null) {
						obj.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						obj.GetComponent<Renderer>().sortingOrder = 50;
						
						if (obj.name == "TxtCredits") {
							txtCredits = obj.GetComponent<TextMesh>();
							creditsTS = new TextSize(txtCredits);
						}
						else if (obj.name == "Back") {
							obj.GetComponent<Renderer>().sortingOrder = 63;
							opBackCredits = obj.GetComponent<MenuOption>();
						}
					}
				}
			} else if (child.name == "MenuInitGame") {
				this.MenuInitGame = child;
				
				// The canvas holding the name inputs; CanvasResize sets its scale factor.
				cs = child.Find("Canvas").GetComponent<CanvasScaler>();
				inputNameP0 = child.Find("Canvas/InputFieldP0").GetComponent<InputField>();
				inputNameP0c = child.Find("Canvas/InputFieldP0c").GetComponent<InputField>();
				inputNameP1 = child.Find("Canvas/InputFieldP1").GetComponent<InputField>();
				inputNameP1c = child.Find("Canvas/InputFieldP1c").GetComponent<InputField>();
				inputNameP2 = child.Find("Canvas/InputFieldP2").GetComponent<InputField>();
				inputNameP2c = child.Find("Canvas/InputFieldP2c").GetComponent<InputField>();
				
				MPS[0] = child.Find("ItemPlayer0").GetComponent<MenuPlayerSelection>();
				MPS[1] = child.Find("ItemPlayer1").GetComponent<MenuPlayerSelection>();
				MPS[2] = child.Find("ItemPlayer2").GetComponent<MenuPlayerSelection>();
				
				MDB[0] = child.Find("DifEasy").GetComponent<MenuDifficultyButton>();
				MDB[1] = child.Find("DifMedium").GetComponent<MenuDifficultyButton>();
				MDB[2] = child.Find("DifHard").GetComponent<MenuDifficultyButton>();
				
				MMB[0] = child.Find("TxtModeArcade").GetComponent<MenuModeButton>();
				MMB[1] = child.Find("TxtModeEndless").GetComponent<MenuModeButton>();
				MMB[2] = child.Find("TxtModeCustom").GetComponent<MenuModeButton>();
				
				foreach (Transform obj in child)
				{
					if (obj.GetComponent<Renderer>() != null) {
						obj.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						// Inside MenuInitGame only Back and Continue get an explicit order; other
						// renderers keep their own order.
						if (obj.name == "Back") {
							obj.GetComponent<Renderer>().sortingOrder = 63;
							opBackNewScript = obj.GetComponent<MenuOption>();
						} else if (obj.name == "Continue") {
							obj.GetComponent<Renderer>().sortingOrder = 63;
							opContinueNewScript = obj.GetComponent<MenuOption>();
							
						} else if(obj.name == "TipDifficulty") {
							// Do nothing
						} else if(obj.name == "TxtDifficultyDesc") {
							difficultyExpl = obj.GetComponent<TextMesh>();
						}
					}
				}
			} else if (child.name == "MenuCustom") {
				MenuCustom = child;
				// Section buttons are in the same order as CustomGroup: victory, audience,
				// economy, others.
				MCSB[0] = child.Find("TxtVictory").GetComponent<MenuCustomSectionButton>();
				MCSB[1] = child.Find("TxtAudience").GetComponent<MenuCustomSectionButton>();
				MCSB[2] = child.Find("TxtEconomy").GetComponent<MenuCustomSectionButton>();
				MCSB[3] = child.Find("TxtOthers").GetComponent<MenuCustomSectionButton>();

				foreach (Transform obj in child) {
					if (obj.GetComponent<Renderer>() != null) {
						obj.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						obj.GetComponent<Renderer>().sortingOrder = 50;
					}
					if (obj.name == "Back") {
						obj.GetComponent<Renderer>().sortingOrder = 63;
						opBackCustom = obj.GetComponent<MenuOption>();
					}  else if (obj.name == "Continue") {	
						obj.GetComponent<Renderer>().sortingOrder = 63;
						opContinueCustom = obj.GetComponent<MenuOption>();
					}
				}
				

				CustomGroup[0] = child.Find("Group0");
				CustomGroup[1] = child.Find("Group1");
				CustomGroup[2] = child.Find("Group2");
				CustomGroup[3] = child.Find("Group3");

				// Value pickers for the fame and audience victory targets. DoCheckbox shows only
				// the one that matches the chosen victory option.
				victory1Select = CustomGroup[0].Find("victory1Select");
				victory1SelectTxt = victory1Select.Find("numTxt").GetComponent<TextMesh>();

				victory2Select = CustomGroup[0].Find("victory2Select");
				victory2SelectTxt = victory2Select.Find("numTxt").GetComponent<TextMesh>();

				// Group 0 is the victory condition, with three exclusive options, and group 1 is
				// the single negative-balance toggle.
				MCX[0,0] = CustomGroup[0].Find("victory0").GetComponent<MenuCheckbox>();
				MCX[0,1] = CustomGroup[0].Find("victory1").GetComponent<MenuCheckbox>();
				MCX[0,2] = CustomGroup[0].Find("victory2").GetComponent<MenuCheckbox>();
				MCX[1,0] = CustomGroup[0].Find("negativeBalance").GetComponent<MenuCheckbox>();

				banTxt = CustomGroup[1].Find("bansSelect/numTxt").GetComponent<TextMesh>();
				// The eight audience checkboxes form group 2, and Start turns all of them on.
				for (int k = 0;k<8;k++){
					MCX[2,k] = CustomGroup[1].Find("audience"+k).GetComponent<MenuCheckbox>();
				}
				
				MCX[3, 0] = CustomGroup[1].Find("randomLike0").GetComponent<MenuCheckbox>();
				MCX[3, 1] = CustomGroup[1].Find("randomLike1").GetComponent<MenuCheckbox>();
				MCX[3, 2] = CustomGroup[1].Find("randomLike2").GetComponent<MenuCheckbox>();

				MCX[4 ,0] = CustomGroup[1].Find("randomBlocks0").GetComponent<MenuCheckbox>();
				MCX[4 ,1] = CustomGroup[1].Find("randomBlocks1").GetComponent<MenuCheckbox>();
				
				moneySelectTxt = CustomGroup[2].Find("inimoneySelect/numTxt").GetComponent<TextMesh>();
				MCX[7,0] = CustomGroup[2].Find("penalty0").GetComponent<MenuCheckbox>();
				MCX[8,0] = CustomGroup[2].Find("upgrades0").GetComponent<MenuCheckbox>();

				MCX[9, 0] = CustomGroup[3].Find("AIdif0").GetComponent<MenuCheckbox>();
				MCX[9, 1] = CustomGroup[3].Find("AIdif1").GetComponent<MenuCheckbox>();
				MCX[9, 2] = CustomGroup[3].Find("AIdif2").GetComponent<MenuCheckbox>();

				MCX[5, 0] = CustomGroup[3].Find("aicatch0").GetComponent<MenuCheckbox>();

				MCX[6, 0] = CustomGroup[3].Find("freshness0").GetComponent<MenuCheckbox>();
				MCX[6, 1] = CustomGroup[3].Find("freshness1").GetComponent<MenuCheckbox>();
				MCX[6, 2] = CustomGroup[3].Find("freshness2").GetComponent<MenuCheckbox>();
				MCX[6, 3] = CustomGroup[3].Find("freshness3").GetComponent<MenuCheckbox>();

				MCX[10, 0] = CustomGroup[3].Find("moviespecial0").GetComponent<MenuCheckbox>();

			} else if (child.name == "MenuMods") {
				this.MenuMods = child;

				modCategoryBots[0] = child.Find("ModCategory0").GetComponent<ModCategoryBot>();
				modCategoryBots[1] = child.Find("ModCategory1").GetComponent<ModCategoryBot>();
				modCategoryBots[2] = child.Find("ModCategory2").GetComponent<ModCategoryBot>();
				modCategoryBots[3] = child.Find("ModCategory3").GetComponent<ModCategoryBot>();
				foreach (Transform obj in child) {
					// Mods panel items draw at 110, above the 50 to 63 used by the other panels,
					// with the panel background at 105 behind them.
					if (obj.GetComponent<Renderer>() != null) {
						obj.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						obj.GetComponent<Renderer>().sortingOrder = 110;
						if (obj.name == "Bg") {
							obj.GetComponent<Renderer>().sortingOrder = 105;
						}
					} else if (obj.name == "MenuModsInstalled")	{
						this.MenuModsInstalled = obj;
						
						foreach (Transform objIns in obj) {
							if (objIns.GetComponent<Renderer>() != null) {
								objIns.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
								objIns.GetComponent<Renderer>().sortingOrder = 110;
								// List-area items (ModScript and the scroll arrows) drop to 106,
								// between the background and the rest.
								if (objIns.name == "ModScript") {
									objIns.GetComponent<Renderer>().sortingOrder = 106;
								} else if (objIns.name == "BotUp") {
									objIns.GetComponent<Renderer>().sortingOrder = 106;
									this.ModBotUp = objIns.GetComponent<ProdBotDirection>();
									this.ModBotUpSpr = objIns.GetComponent<SpriteRenderer>();
								} else if (objIns.name == "BotDown") {
									objIns.GetComponent<Renderer>().sortingOrder = 106;
									this.ModBotDown = objIns.GetComponent<ProdBotDirection>();
									this.ModBotDownSpr = objIns.GetComponent<SpriteRenderer>();
								}	
							} else if(objIns.name == "ModList") {
								ModList = objIns;
							} else if(objIns.name == "Refresh" || objIns.name == "DisableBot" || objIns.name == "EnableBot" ||  objIns.name == "SteamLink") {
								foreach (Transform objIn in objIns) {
									objIn.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
									objIn.GetComponent<Renderer>().sortingOrder = 120;
									if (objIn.name == "Bg") {
										objIn.GetComponent<Renderer>().sortingOrder = 115;
									}
								}
								if (objIns.name == "EnableBot") {
									this.ModEnableBot = objIns;
									this.ModEnableBotBot = objIns.GetComponent<ModEnableButton>();
									this.ModEnableBotIMO = objIns.GetComponent<ItemMouseOver>();
								} else if (objIns.name == "DisableBot") {
									this.ModDisableBot = objIns;
									this.ModDisableBotBot = objIns.GetComponent<ModEnableButton>();
									this.ModDisableBotIMO = objIns.GetComponent<ItemMouseOver>();
								} else if (objIns.name == "SteamLink") {
									this.ModSteamBot = objIns;
									this.ModSteamBotUrl = objIns.GetComponent<ModUrlBot>();
								}
							}
						}

						ModTitle = obj.Find("ModTitle").GetComponent<TextMesh>();
				        ModDescription = obj.Find("ModDescription").GetComponent<TextMesh>();
				        ModDescriptionRenderer = ModDescription.transform.GetComponent<Renderer>();
				        ModImage = obj.Find("ModImage").GetComponent<SpriteRenderer>();
				        // TextSize on the description lets SetModAvailable wrap it to a fixed
				        // width.
				        TSModDescription = new TextSize(ModDescription);
					} else if (obj.name == "MenuModsAvailable") {
						this.MenuModsAvailable = obj;

						foreach (Transform objIns in obj) {
							if (objIns.GetComponent<Renderer>() != null) {
								objIns.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
								objIns.GetComponent<Renderer>().sortingOrder = 110;
							}
						}
					} else if (obj.name == "MenuModsForm") {
						this.MenuModsForm = obj;
						foreach (Transform objIns in obj) {
							if (objIns.GetComponent<Renderer>() != null) {
								objIns.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
								objIns.GetComponent<Renderer>().sortingOrder = 110;
								if (objIns.name == "Bg") {
									objIns.GetComponent<Renderer>().sortingOrder = 107;
								}
							} else if (objIns.name == "Submit") {
								foreach (Transform objIn in objIns) {
									objIn.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
									objIn.GetComponent<Renderer>().sortingOrder = 120;
									if (objIn.name == "Bg") {
										objIn.GetComponent<Renderer>().sortingOrder = 115;
									}
								}
							} else if (objIns.name == "SubmitEdit") {
								foreach (Transform objIn in objIns) {
									objIn.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
									objIn.GetComponent<Renderer>().sortingOrder = 120;
									if (objIn.name == "Bg") {
										objIn.GetComponent<Renderer>().sortingOrder = 115;
									}
								}
							}
						}

						inputModTitle = obj.Find("Canvas/InputTitle").GetComponent<InputField>();
						inputModDescription = obj.Find("Canvas/InputDescription").GetComponent<InputField>();
						inputModFolder = obj.Find("Canvas/InputFolder").GetComponent<InputField>();
						inputModImage = obj.Find("Canvas/InputImage").GetComponent<InputField>();

						modUploadFolderBotIMO = obj.Find("ModUploadFolderBot").GetComponent<ItemMouseOver>();
				        modUploadImageBotIMO = obj.Find("ModUploadImageBot").GetComponent<ItemMouseOver>();
						modCheckbox[0] = obj.Find("tag0").GetComponent<ModCheckbox>();
						modCheckbox[1] = obj.Find("tag1").GetComponent<ModCheckbox>();
						modCheckbox[2] = obj.Find("tag2").GetComponent<ModCheckbox>();
						modCheckbox[3] = obj.Find("tag3").GetComponent<ModCheckbox>();
						modCheckbox[4] = obj.Find("tag4").GetComponent<ModCheckbox>();
				        // Both submit buttons live on the shared form. The upload tab (category 2)
				        // and the edit tab (category 3) decide which one is visible.
				        modUploadSubmit = obj.Find("Submit");
				        modEditSubmit = obj.Find("SubmitEdit");
				        modUploadProgress = obj.Find("ModUploadProgress");
				        modUploadProgressTxt = modUploadProgress.GetComponent<TextMesh>();
					} else if (obj.name == "MenuModsEdit") {
						this.MenuModsEdit = obj;
						foreach (Transform objIns in obj) {
							if (objIns.GetComponent<Renderer>() != null) {
								objIns.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
								objIns.GetComponent<Renderer>().sortingOrder = 110;
							} else if (objIns.name == "Refresh") {
								foreach (Transform objIn in objIns) {
									objIn.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
									objIn.GetComponent<Renderer>().sortingOrder = 120;
									if (objIn.name == "Bg") {
										objIn.GetComponent<Renderer>().sortingOrder = 115;
									}
								}
							}
						}

						modEditDescription = obj.Find("ModSubheader").GetComponent<TextMesh>();
				        modEditTS = new TextSize(modEditDescription);
				        // Dropdown listing the user's own mods; Start wires its change event to
				        // SetModEditable.
				        dropwdownEdit = obj.Find("Canvas/DropdownEdit").GetComponent<Dropdown>();
					} else if (obj.name == "MenuModsUpload") {
						this.MenuModsUpload = obj;
						foreach (Transform objIns in obj) {
							if (objIns.GetComponent<Renderer>() != null) {
								objIns.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
								objIns.GetComponent<Renderer>().sortingOrder = 110;
							} else if (objIns.name == "Forum") {
								foreach (Transform objIn in objIns) {
									objIn.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
									objIn.GetComponent<Renderer>().sortingOrder = 120;
									if (objIn.name == "Bg") {
										objIn.GetComponent<Renderer>().sortingOrder = 115;
									}
								}
							}
						}
					}
				}
			}
		} 
	}

	void Start(){
		// ModList's starting position is recorded so RefreshMods and DoModList can scroll it back
		// to the top.
		ModListOriPosition = ModList.transform.localPosition;

		// All eight audience options start enabled, both on their checkboxes and in CustomOptions
		// slots 4 to 11.
		for (int h = 0; h <= 7; h++) {
			MCX[2,h].Activate();
			Ma.Gc.CustomOptions[4+h] = 1;
		}

		// Default custom choices: the first option of groups 3 and 4, a toggle of group 5, and the
		// third option of group 6.
		DoCheckbox(3,0);
		DoCheckbox(4,0);
		DoCheckbox(5,0);
		DoCheckbox(6,2);

		// Desktop reads the monitor's resolutions here. On tablets, resolutions stays null unless
		// something calls StablishResolutions, and DoOptionsMenu then hides the video entry.
		if (!Ma.Gc.IsTablet) {
			Resolution[] resolutionsAux = Screen.resolutions;
			StablishResolutions(resolutionsAux);
		}

		// langs just lists the indexes 0 to MaxLangs-1.
		langs = new int[Ma.Gts.MaxLangs];
		for (int le = 0; le < Ma.Gts.MaxLangs; le++) {
			langs[le] = le;
		}
		
		this.opBackChannel.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
		this.opBackCustom.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
		this.opCreditsScript.InitOption(Ma.Gts.TheMenuTxt[24, Ma.Gc.Lang].ToUpper(), "credits", false, true);
		this.opCreditsScript.CenterOffset();
		
		versionText.text = Ma.Gts.TheTxt[373, Ma.Gc.Lang].Replace("%VER%", Ma.Version);

		if (Ma.Gc.IsTablet) {
			hardAchievement = true;
		} else {
			// Hard difficulty stays locked unless this achievement is held; tablets skip the
			// check.
			this.hardAchievement = Ma.STEAM.HaveAchievementDirect(25);
		}

		
		DoNotes();

		// The listener forwards the dropdown's new index to SetModEditable through
		// dropwdownEditValueChangedHandler.
		dropwdownEdit.onValueChanged.AddListener(delegate {dropwdownEditValueChangedHandler(dropwdownEdit);});

		if (Ma.Gc.IsTablet) {
			this.opCredits.gameObject.SetActive(false);
			this.version.gameObject.SetActive(false);
			difficultyExpl.GetComponent<Translate>().enabled = false;
			difficultyExpl.text = string.Empty;
		}

		// Once setup is done, every panel and then the menu root are hidden; ShowMenu turns the
		// root back on.
		this.MenuInitGame.gameObject.SetActive(false);
		this.MenuStats.gameObject.SetActive(false);
		this.MenuCredits.gameObject.SetActive(false);
		this.MenuChannel.gameObject.SetActive(false);
		this.MenuCustom.gameObject.SetActive(false);
		this.MenuMods.gameObject.SetActive(false);
		
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Keeps the resolutions whose width lies in [limit, 1920], where limit is 1200 on desktop and
	/// 1024 on tablets. A first pass counts the matches to size the array and a second pass fills
	/// it, so the input order is kept. For example, widths 800, 1280, 1920 and 2560 on desktop give
	/// a two-entry array of 1280 and 1920.
	/// </summary>
	public void StablishResolutions(Resolution[] resolutionsAux) {
		int limit = 1200;
		if (Ma.Gc.IsTablet) {
			limit = 1024;
		}
		int count = 0;
		foreach (Resolution reso in resolutionsAux) {
			if (reso.width >= limit && reso.width <= 1920) {
				count++;
			}
		}

		resolutions = new Resolution[count];
		count = 0;
		foreach (Resolution reso in resolutionsAux) {
			if (reso.width >= limit && reso.width <= 1920) {
				resolutions[count] = reso;
				count++;
			}
		}
	}

	/// <summary>
	/// Doubles the name-input canvas scale on retina displays and uses 1 otherwise.
	/// </summary>
	public void CanvasResize() {
		float scaleF = 1;
		if (Ma.Gc.IsRetina) {
			scaleF = 2;
		}

		cs.scaleFactor = scaleF;
	}

	/// <summary>
	/// Mouse-wheel scrolling of the installed mods list, only on desktop and only while that tab is
	/// active.
	/// </summary>
	void Update() {
		if (!Ma.Gc.IsTablet) {
			if (this.MenuModsInstalled.gameObject.activeSelf) {
		      if (this.destBox != Vector3.zero) {
		        // Vector3.Lerp clamps its factor to 1, so a factor of 100 puts the list straight
		        // onto the target in one frame, and the target is then cleared.
		        ModList.transform.localPosition = Vector3.Lerp(ModList.transform.localPosition, this.destBox, 100f);
		        this.destBox = Vector3.zero;
		      }
		      // A negative wheel axis calls moveDownMods. Each frame moves at most one step.
		      if (Input.GetAxis("Mouse ScrollWheel") < 0f){
		        moveDownMods();
		      } else if(Input.GetAxis("Mouse ScrollWheel") > 0f){
		        moveUpMods();
		      }
		    }
	    }
	}

	/// <summary>
	/// Applies a click on custom-rule checkbox [group, num], updating both the checkbox and
	/// Ma.Gc.CustomOptions, where 1 means on and -1 off. Exclusive groups (0, 3, 4, 6, 9) clear all
	/// their slots before setting the chosen one. Single toggles (1, 5, 7, 8, 10) flip their slot,
	/// and group 2 is a multi-select with a minimum. Slots used: group 0 uses 0-2, 1 uses 3, 2 uses
	/// 4 onward, 3 uses 21-23, 4 uses 24-25, 5 uses 26, 6 uses 27-30, 7 uses 31, 8 uses 33, 9 uses
	/// 34-36 and 10 uses 37.
	/// </summary>
	public void DoCheckbox(int group, int num) {
		int i;
		if (group == 0) {
			for (i = 0; i < 3; i ++) {
				this.MCX[0, i].DeActivate();
				Ma.Gc.CustomOptions[i] = -1;
			} 
			this.MCX[group, num].Activate();
			this.victory1Select.gameObject.SetActive(false);
			this.victory2Select.gameObject.SetActive(false);
			// Victory option 0 just sets slot 0. Options 1 and 2 reveal their value picker, and
			// DoFameValue or DoAudienceValue writes the first value into slot 1 or 2.
			if (num == 0) {
				Ma.Gc.CustomOptions[0] = 1;
			} else if (num == 1) {
				this.victory1Select.gameObject.SetActive(true);
				DoFameValue(0);
			} else if (num == 2) {
				this.victory2Select.gameObject.SetActive(true);
				DoAudienceValue(0);
			}
			// Continue appears once any victory slot is above -1.
			CheckContinueCustomButton();
		} else if (group == 1) {
			if (Ma.Gc.CustomOptions[3] == -1) {
				Ma.Gc.CustomOptions[3] = 1;
				this.MCX[group, num].Activate();
			} else {
				Ma.Gc.CustomOptions[3] = -1;
				this.MCX[group, num].DeActivate();		
			}
		} else if (group == 2) {
			// Counts how many audience options are on before this click.
			int count = 0;
			for (i = 0; i < Ma.Gc.MaxAudiences; i ++) {
				if (Ma.Gc.CustomOptions[4+i] == 1){
					count++;
				}
			}

			// An option that is off always turns on. An option that is on turns off only when more
			// than four are on, so at least four stay selected. With five on, clicking one leaves
			// four; with four on, the click is ignored.
			if (Ma.Gc.CustomOptions[num+4] == -1) {
				Ma.Gc.CustomOptions[num+4] = 1;
				this.MCX[group, num].Activate();
			} else if (count>4) {
				Ma.Gc.CustomOptions[num+4] = -1;
				this.MCX[group, num].DeActivate();	
			}
		} else if (group == 3) {
			for (i = 0; i < 3; i ++) {
				this.MCX[3, i].DeActivate();
				Ma.Gc.CustomOptions[i+21] = -1;
			} 

			if (num == 0) {
				Ma.Gc.CustomOptions[21] = 1;
			} else if (num == 1) {
				Ma.Gc.CustomOptions[22] = 1;
			} else if (num == 2) {
				Ma.Gc.CustomOptions[23] = 1;
			}

			this.MCX[3, num].Activate(); 
		} else if (group == 4) {
			for (i = 0; i < 2; i ++) {
				this.MCX[4, i].DeActivate();
				Ma.Gc.CustomOptions[i+24] = -1;
			} 

			if (num == 0) {
				Ma.Gc.CustomOptions[24] = 1;
			} else if (num == 1) {
				Ma.Gc.CustomOptions[25] = 1;
			}

			this.MCX[4, num].Activate();
		} else if (group == 5) {
			// Toggles keep no state of their own; the slot value decides. So DoCheckbox(5,0) in
			// Start flips whatever CustomOptions[26] held.
			if (Ma.Gc.CustomOptions[26] == -1) {
				Ma.Gc.CustomOptions[26] = 1;
				this.MCX[5, 0].Activate();
			} else {
				Ma.Gc.CustomOptions[26] = -1;
				this.MCX[5, 0].DeActivate();		
			}
		} else if (group == 6) {
			for (i = 0; i < 4; i ++) {
				this.MCX[6, i].DeActivate();
				Ma.Gc.CustomOptions[i+27] = -1;
			} 

			if (num == 0) {
				Ma.Gc.CustomOptions[27] = 1;
			} else if (num == 1) {
				Ma.Gc.CustomOptions[28] = 1;
			} else if (num == 2) {
				Ma.Gc.CustomOptions[29] = 1;
			} else if (num == 3) {
				Ma.Gc.CustomOptions[30] = 1;
			}

			this.MCX[6, num].Activate();
		} else if (group == 7) {
			if (Ma.Gc.CustomOptions[31] == -1) {
				Ma.Gc.CustomOptions[31] = 1;
				this.MCX[7, 0].Activate();
			} else {
				Ma.Gc.CustomOptions[31] = -1;
				this.MCX[7, 0].DeActivate();		
			}
		} else if (group == 8) {
			if (Ma.Gc.CustomOptions[33] == -1) {
				Ma.Gc.CustomOptions[33] = 1;
				this.MCX[8, 0].Activate();
			} else {
				Ma.Gc.CustomOptions[33] = -1;
				this.MCX[8, 0].DeActivate();		
			}
		}  else if (group == 9) {
			for (i = 0; i < 3; i ++) {
				this.MCX[9, i].DeActivate();
				Ma.Gc.CustomOptions[i+34] = -1;
			} 

			if (num == 0) {
				Ma.Gc.CustomOptions[34] = 1;
			} else if (num == 1) {
				Ma.Gc.CustomOptions[35] = 1;
			} else if (num == 2) {
				Ma.Gc.CustomOptions[36] = 1;
			}

			this.MCX[9, num].Activate();
		} else if (group == 10) {
			if (Ma.Gc.CustomOptions[37] == -1) {
				Ma.Gc.CustomOptions[37] = 1;
				this.MCX[10, 0].Activate();
			} else {
				Ma.Gc.CustomOptions[37] = -1;
				this.MCX[10, 0].DeActivate();		
			}
		}
	}

	/// <summary>
	/// num 0 selects the first value, 1 steps forward and any other value steps back, wrapping at
	/// both ends of Ma.Gc.CustomFameVal. The chosen value is shown and stored in CustomOptions[1].
	/// With three values, stepping forward from index 2 returns to 0.
	/// </summary>
	public void DoFameValue(int num) {
		if (num == 0) {
			ActiveCustomFame = 0;
		} else if (num == 1) {
			ActiveCustomFame++;
			if (ActiveCustomFame >= Ma.Gc.CustomFameVal.Length) {
				ActiveCustomFame = 0;
			}
		} else {
			ActiveCustomFame--;
			if (ActiveCustomFame < 0) {
				ActiveCustomFame = Ma.Gc.CustomFameVal.Length-1;
			}
		}

		this.victory1SelectTxt.text = Ma.Gc.CustomFameVal[ActiveCustomFame].ToString();
		Ma.Gc.CustomOptions[1] = Ma.Gc.CustomFameVal[ActiveCustomFame];
	}

	/// <summary>
	/// Same stepping as DoFameValue, over CustomAudienceVal. The value is stored in
	/// CustomOptions[2] and shown through Ma.FormatAudience.
	/// </summary>
	public void DoAudienceValue(int num) {
		if (num == 0) {
			ActiveCustomAudience = 0;
		} else if (num == 1) {
			ActiveCustomAudience++;
			if (ActiveCustomAudience >= Ma.Gc.CustomAudienceVal.Length) {
				ActiveCustomAudience = 0;
			}
		} else {
			ActiveCustomAudience--;
			if (ActiveCustomAudience < 0) {
				ActiveCustomAudience = Ma.Gc.CustomAudienceVal.Length-1;
			}
		}
		
		this.victory2SelectTxt.text = Ma.FormatAudience(Ma.Gc.CustomAudienceVal[ActiveCustomAudience]);
		Ma.Gc.CustomOptions[2] = Ma.Gc.CustomAudienceVal[ActiveCustomAudience];
	}

	/// <summary>
	/// num 0 picks a default index from ActiveDifficulty: 4 for easy, 3 for medium and 2 for
	/// anything else, including hard. Other values step forward or back with wrap-around over
	/// CustomMoneyVal. The money value, not the index, goes into CustomOptions[32].
	/// </summary>
	public void DoMoneyValue(int num) {
		if (num == 0) {
			if (ActiveDifficulty == 0) {
				ActiveCustomMoney = 4;
			} else if (ActiveDifficulty == 1) {
				ActiveCustomMoney = 3;
			} else {
				ActiveCustomMoney = 2;
			}
		} else if (num == 1) {
			ActiveCustomMoney++;
			if (ActiveCustomMoney >= Ma.Gc.CustomMoneyVal.Length) {
				ActiveCustomMoney = 0;
			}
		} else {
			ActiveCustomMoney--;
			if (ActiveCustomMoney < 0) {
				ActiveCustomMoney = Ma.Gc.CustomMoneyVal.Length-1;
			}
		}
		
		this.moneySelectTxt.text = Ma.FormatGold(Ma.Gc.CustomMoneyVal[ActiveCustomMoney]);
		Ma.Gc.CustomOptions[32] = Ma.Gc.CustomMoneyVal[ActiveCustomMoney];
	}

	/// <summary>
	/// The ban count runs from 0 to 5 with wrap-around: stepping up from 5 gives 0 and stepping
	/// down from 0 gives 5. num 0 starts from Ma.Gc.GetBanPoints for the current difficulty. The
	/// count itself goes into CustomOptions[12].
	/// </summary>
	public void DoBansValue(int num) {
		if (num == 0) {

			ActiveCustomBans = Ma.Gc.GetBanPoints(ActiveDifficulty);
		} else if (num == 1) {
			ActiveCustomBans++;
			if (ActiveCustomBans > 5) {
				ActiveCustomBans = 0;
			}
		} else {
			ActiveCustomBans--;
			if (ActiveCustomBans < 0) {
				ActiveCustomBans = 5;
			}
		}
		
		this.banTxt.text = ActiveCustomBans.ToString();
		Ma.Gc.CustomOptions[12] = ActiveCustomBans;
	}

	// NEWS
	private void DoNotes() {
	}

	/// <summary>
	/// Copies the stored names and lays out the panels for the current screen.
	/// </summary>
	public void InitMenu() {
		CleanNames();
		MenuPos(); 
	}

	/// <summary>
	/// The stats text is rebuilt one second after the reset call rather than immediately.
	/// </summary>
	private void ResetStats() {
		Ma.STEAM.ResetStats();
		StartCoroutine(CallDelayedSetStats());
	}

	IEnumerator CallDelayedSetStats() {
		yield return new WaitForSeconds(1f);
		SetStats();
	}

	/// <summary>
	/// Fills two localized templates by replacing %..% tokens with Ma.STEAM counters. Genres 0 to 5
	/// go into the %GENREMOVIES% block of the first panel and genres 6 to 11 into %GENREMOVIES2% of
	/// the second. Each genre gets one line, its name passed through Ma.CutTxt with 8, then the
	/// movie and TV-show counts separated by a bar.
	/// </summary>
	public void SetStats() {
		string stats_mes1 = Ma.Gts.TheTxt[425, Ma.Gc.Lang];
		stats_mes1 = stats_mes1.Replace("%DP%", Ma.STEAM.st_days_played.ToString()); 
		stats_mes1 = stats_mes1.Replace("%DBA%", Ma.STEAM.st_days_best_audience.ToString()); 
		stats_mes1 = stats_mes1.Replace("%AB%", Ma.FormatAudience(Ma.STEAM.st_audience_best));
		stats_mes1 = stats_mes1.Replace("%AA%", Ma.STEAM.st_audience_average.ToString()); 
		stats_mes1 = stats_mes1.Replace("%BM%", Ma.STEAM.st_movies_buy.ToString()); 
		stats_mes1 = stats_mes1.Replace("%SM%", Ma.STEAM.st_movies_sell.ToString()); 
		// The best produced value is shown with one decimal (format F1).
		stats_mes1 = stats_mes1.Replace("%BCP%", Ma.STEAM.st_movies_produced_best.ToString("F1")); 
		stats_mes1 = stats_mes1.Replace("%CM%", Ma.STEAM.st_movies_produced_movie.ToString()); 
		stats_mes1 = stats_mes1.Replace("%CT%", Ma.STEAM.st_movies_produced_tvshow.ToString()); 
		stats_mes1 = stats_mes1.Replace("%AW%", Ma.STEAM.st_awards_won.ToString()); 
		stats_mes1 = stats_mes1.Replace("%AWB%", Ma.STEAM.st_awards_best_movie.ToString()); 

		string statsReplaceGenres = "<color='#FFFFFF'>";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(0), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_0 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_0 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(1), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_1 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_1 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(2), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_2 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_2 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(3), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_3 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_3 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(4), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_4 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_4 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(5), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_5 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_5 + "\n";
		statsReplaceGenres += "</color>";
		stats_mes1 = stats_mes1.Replace("%GENREMOVIES%", statsReplaceGenres);

		this.txtStats1.text = stats_mes1;


		string stats_mes2 = Ma.Gts.TheTxt[426, Ma.Gc.Lang];

		statsReplaceGenres = "<color='#FFFFFF'>";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(6), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_6 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_6 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(7), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_7 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_7 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(8), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_8 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_8 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(9), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_9 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_9 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(10), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_10 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_10 + "\n";
		statsReplaceGenres += "  <color='#888888'>" + Ma.CutTxt(Ma.Gts.GetGenreTxt(11), 8) + ":</color> " + Ma.STEAM.st_movies_produced_movie_11 + " <color='#888888'>|</color> " + Ma.STEAM.st_movies_produced_tvshow_11 + "\n";
		statsReplaceGenres += "</color>";
		stats_mes2 = stats_mes2.Replace("%GENREMOVIES2%", statsReplaceGenres);

		txtStats2.text = stats_mes2;

		statsReady = true;
	}

	/// <summary>
	/// Allocates a fresh 3x2 table and copies Ma.namesP into it. An empty entry stays empty, which
	/// is what DoNewGameWindow checks before filling in random defaults.
	/// </summary>
	public void CleanNames() {
		namesP = new string[3,2];

		for (int i = 0; i <= 2; i++) {
			for (int j = 0; j < 2; j++) {
				if (Ma.namesP[i,j] != string.Empty) {
					namesP[i,j] = Ma.namesP[i,j];
				} else {
					namesP[i,j] = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Copies Ma.namesP into the existing table without reallocating it, so CleanNames must have
	/// run first.
	/// </summary>
	public void SaveNames() {
		for (int i = 0; i <= 2; i++) {
			for (int j = 0; j < 2; j++) {
				if (Ma.namesP[i,j] != string.Empty) {
					namesP[i,j] = Ma.namesP[i,j];
				} else {
					namesP[i,j] = string.Empty;
				}
			}
		}
	}

	public void RepositionInput() {
	}

	/// <summary>
	/// Blanks all eight option slots. The screen builders call this first and then fill only the
	/// slots they need, so layouts can have gaps; the tablet main menu without a save, for example,
	/// uses slots 2, 3 and 5.
	/// </summary>
	private void ResetMenu() {
		op1Script.InitOption(string.Empty, string.Empty, false, false);
		op2Script.InitOption(string.Empty, string.Empty, false, false);
		op3Script.InitOption(string.Empty, string.Empty, false, false);
		op4Script.InitOption(string.Empty, string.Empty, false, false);
		op5Script.InitOption(string.Empty, string.Empty, false, false);
		op6Script.InitOption(string.Empty, string.Empty, false, false);
		op7Script.InitOption(string.Empty, string.Empty, false, false);
		op8Script.InitOption(string.Empty, string.Empty, false, false);
	}

	// P- MAIN MENU
	public void DoMainMenu(){
		// Three layouts: with a save the list opens with resume-load, without one it opens with
		// new game, and during play it offers resume, options, resign and save-and-quit. Tablets
		// drop the mods and stats entries.
		ResetMenu();
		EmpireLogo.gameObject.SetActive (true);
		if (!Ma.IsPlaying) {	
			// ExistsSave also decides in DoAction whether a new game asks for confirmation first.
			if (GameControl.control.ExistsSave()) {
				op1Script.InitOption(Ma.Gts.TheMenuTxt[12, Ma.Gc.Lang].ToUpper(), "resumeload", false, true);
				op3Script.InitOption(Ma.Gts.TheMenuTxt[0, Ma.Gc.Lang].ToUpper(), "newgame", false, true);
				op4Script.InitOption(Ma.Gts.TheMenuTxt[3, Ma.Gc.Lang].ToUpper(), "options", false, true);
				if (!Ma.Gc.IsTablet) {
					op5Script.InitOption(Ma.Gts.TheMenuTxt[42, Ma.Gc.Lang].ToUpper(), "mods", false, true);
					op6Script.InitOption(Ma.Gts.TheMenuTxt[38, Ma.Gc.Lang].ToUpper(), "stats", false, true);
					op7Script.InitOption(Ma.Gts.TheMenuTxt[4, Ma.Gc.Lang].ToUpper(), "quit", false, true);
				} else {
					op6Script.InitOption(Ma.Gts.TheMenuTxt[4, Ma.Gc.Lang].ToUpper(), "quit", false, true);
				}
				
			} else {
				if (!Ma.Gc.IsTablet) {
					op1Script.InitOption(Ma.Gts.TheMenuTxt[0, Ma.Gc.Lang].ToUpper(), "newgame", false, true);
					op2Script.InitOption(Ma.Gts.TheMenuTxt[3, Ma.Gc.Lang].ToUpper(), "options", false, true);
					op3Script.InitOption(Ma.Gts.TheMenuTxt[42, Ma.Gc.Lang].ToUpper(), "mods", false, true);
					op4Script.InitOption(Ma.Gts.TheMenuTxt[38, Ma.Gc.Lang].ToUpper(), "stats", false, true);
					op5Script.InitOption(Ma.Gts.TheMenuTxt[4, Ma.Gc.Lang].ToUpper(), "quit", false, true);
				} else {
					op2Script.InitOption(Ma.Gts.TheMenuTxt[0, Ma.Gc.Lang].ToUpper(), "newgame", false, true);
					op3Script.InitOption(Ma.Gts.TheMenuTxt[3, Ma.Gc.Lang].ToUpper(), "options", false, true);
					op5Script.InitOption(Ma.Gts.TheMenuTxt[4, Ma.Gc.Lang].ToUpper(), "quit", false, true);
				}
			}
		} else {
			// Credits, version and notes are hidden in the in-game menu.
			this.opCredits.gameObject.SetActive(false);
			this.version.gameObject.SetActive(false);
			this.notes.gameObject.SetActive(false);
			op1Script.InitOption(Ma.Gts.TheMenuTxt[20, Ma.Gc.Lang].ToUpper(), "resume", false, true);
			op3Script.InitOption(Ma.Gts.TheMenuTxt[3, Ma.Gc.Lang].ToUpper(), "options", false, true);
			op4Script.InitOption(Ma.Gts.TheMenuTxt[34, Ma.Gc.Lang].ToUpper(), "resign", false, true);
			op5Script.InitOption(Ma.Gts.TheMenuTxt[19, Ma.Gc.Lang].ToUpper(), "savequit", false, true);
		}
		this.MenuScreenAct = 0;
		// The language preview restarts from the active language.
		langIndex = Ma.Gc.Lang;
	}

	/// <summary>
	/// Maps an arrow press on an option to its forward action (type true) or to the matching
	/// ...Prev action (type false). Actions other than the four listed are ignored.
	/// </summary>
	public void DoActionArrow(bool type, string action) {
		if (type) { // left
			if (action == "changeresolution") {
				DoAction("changeresolution");

			} else if (action == "changeVolumeSound") {
				DoAction("changeVolumeSound");

			} else if (action == "changeVolumeEffects") {
				DoAction("changeVolumeEffects");

			} else if (action == "changeLang") {
				DoAction("changeLang");

			} 
		} else {
			if (action == "changeresolution") {
				DoAction("changeresolutionPrev");

			} else if (action == "changeVolumeSound") {
				DoAction("changeVolumeSoundPrev");

			} else if (action == "changeVolumeEffects") {
				DoAction("changeVolumeEffectsPrev");
				
			} else if (action == "changeLang") {
				DoAction("changeLangPrev");
				
			}
		}
	}

	/// <summary>
	/// The video entry appears only when at least one resolution passed StablishResolutions and the
	/// device is desktop or Android.
	/// </summary>
	public void DoOptionsMenu() {
		this.MenuScreenAct = 2;
		ResetMenu();

		if (resolutions != null) {
			if (!Ma.Gc.IsTablet || Ma.Gc.IsAndroid) {
				if (resolutions.Length > 0) {
					op1Script.InitOption(Ma.Gts.TheMenuTxt[18, Ma.Gc.Lang].ToUpper(), "video", false, true);
				}
			}
		}
		
		op2Script.InitOption(Ma.Gts.TheMenuTxt[25, Ma.Gc.Lang].ToUpper(), "audio", false, true);
		op3Script.InitOption(Ma.Gts.TheMenuTxt[31, Ma.Gc.Lang].ToUpper(), "language", false, true);
		op4Script.InitOption(Ma.Gts.TheMenuTxt[26, Ma.Gc.Lang].ToUpper(), "general", false, true);
		op6Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
	}

	/// <summary>
	/// Name of the previewed language, upper-cased. langIndex must already be a valid index, which
	/// DoMainMenu sets up.
	/// </summary>
	private string getLanguage() {
		return Ma.Gts.TheLangs[langIndex].ToUpper();
	}

	/// <summary>
	/// The apply label and the warning come from the previewed language (langIndex) rather than
	/// Ma.Gc.Lang, so they read in the language that is about to be applied. Languages 2 and 6 add
	/// an extra plain line, language 2 only on desktop.
	/// </summary>
	public void DoLanguageMenu() {
		MenuScreenAct = 8;
		ResetMenu();
		op1Script.InitOption(getLanguage(), "changeLang", true, true);
		if (langIndex == 2) {
			if (!Ma.Gc.IsTablet) {
				op2Script.InitPlain("BY NOVAWRITER & LUMENTEXT");
			}
		} else if (langIndex == 6) {
			op2Script.InitPlain(Ma.Gts.TheTxt[630, Ma.Gc.Lang]);
		}
		op3Script.InitOption(Ma.Gts.TheMenuTxt[21, langIndex], "applylang", false, true);
		op4Script.InitWarning(Ma.Gts.TheMenuTxt[32, langIndex]);
		op6Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
	}

	/// <summary>
	/// Fills the edit dropdown with the names from Ma.STEAM.modListOwner. When that list is empty,
	/// it hides the dropdown and shows a no-mods message instead. The upload button is always
	/// hidden here, and the edit submit is shown only on the edit tab.
	/// </summary>
	public void SetEditMods() {
		dropwdownEdit.options.Clear();
		int editableMods = this.Ma.STEAM.modListOwner.Count;
		this.modUploadSubmit.gameObject.SetActive(false);
		if (editableMods > 0) {
			this.dropwdownEdit.transform.gameObject.SetActive(true);
			modEditDescription.text = Ma.Gts.TheTxt[627, Ma.Gc.Lang];
			for (int i = 0; i < editableMods; i++) {
				Mod mod = this.Ma.STEAM.modListOwner[i];
				this.dropwdownEdit.options.Add(new Dropdown.OptionData() { text = mod.mName });
			}

	    	// Assigning 1 first makes the final assignment of 0 a change, so onValueChanged fires
	    	// and SetModEditable loads the first mod into the form.
	    	this.dropwdownEdit.value = 1;
	    	this.dropwdownEdit.value = 0;

	    	if (modCategoryAct == 3) {
				this.modEditSubmit.gameObject.SetActive(true);
			}
		} else {
			this.dropwdownEdit.transform.gameObject.SetActive(false);
			this.modEditSubmit.gameObject.SetActive(false);
			modEditDescription.text = Ma.Gts.TheTxt[628, Ma.Gc.Lang];
		}

		// Wraps the subheader to 260 units.
		modEditTS.FitToWidth(260);
	}

	/// <summary>
	/// Loads the given entry of modListOwner into the upload form. ResetModUpload runs first
	/// because it clears the fields and sets dropdownSelectedValue to -1, so the index must be
	/// stored after it. Each known tag turns on its checkbox (movies 0, advertisement 1, actors 2,
	/// news 3, configuration 4), and unknown tags are ignored.
	/// </summary>
	private void SetModEditable(int number) {
      Mod mod = this.Ma.STEAM.modListOwner[number];
      if (mod != null) {

        ResetModUpload(true);

        this.dropdownSelectedValue = number;
        this.inputModTitle.text = mod.mName;
        this.inputModDescription.text = mod.mDescription;
        
		if (mod.mTags != null) {
			for (int i = 0; i < mod.mTags.Length; i++) {
				if (mod.mTags[i] == "movies") {
					this.modCheckbox[0].Activate();
				} else if (mod.mTags[i] == "advertisement") {
					this.modCheckbox[1].Activate();
				} else if (mod.mTags[i] == "actors") {
					this.modCheckbox[2].Activate();
				} else if (mod.mTags[i] == "news") {
					this.modCheckbox[3].Activate();
				} else if (mod.mTags[i] == "configuration") {
					this.modCheckbox[4].Activate();
				}
			}
		}
      }
	}

	/// <summary>
	/// Removes every listener from the dropdown's change event.
	/// </summary>
	void Destroy() {
		this.dropwdownEdit.onValueChanged.RemoveAllListeners();
	}

	void dropwdownEditValueChangedHandler(Dropdown target) {
		SetModEditable(target.value);

	}

	/// <summary>
	/// Assigning a value that differs from the current one triggers the change handler.
	/// </summary>
	public void SetDropdownIndex(int index) {
		this.dropwdownEdit.value = index;
	}

	public void RefreshModAvailable() {
		SetModAvailable(this.modActive);
	}

	/// <summary>
	/// Shows one installed mod in the detail area, or clears the area for null. The title adds the
	/// author, the version and a green or red enabled label. The description adds the tag list when
	/// there are tags and is then wrapped to 230 units.
	/// </summary>
	public void SetModAvailable(Mod theMod) {
		if (theMod != null) {
			this.modActive = theMod;

			ModTitle.text = theMod.mName;
			ModTitle.text += "\n<size=100><color='#DBAB6D'>BY " + theMod.mAuthorName + " (V." + theMod.mVersion + ")</color>";
			if (theMod.mEnabled) {
				ModTitle.text += " <color='green'>[" + Ma.Gts.TheTxt[611, Ma.Gc.Lang] + "]</color>";
			} else {
				ModTitle.text += " <color='red'>[" + Ma.Gts.TheTxt[612, Ma.Gc.Lang] + "]</color>";
			}
			ModTitle.text += "</size>";

			ModDescription.text = theMod.mDescription;

			if (theMod.mTags != null) {
				int countTags = theMod.mTags.Length;
				if (countTags > 0) {
					ModDescription.text += "\n\n<color='#AA7A3D'>" + Ma.Gts.TheTxt[582, Ma.Gc.Lang] + ": ";
					for (int i = 0; i < countTags; i++) {
						ModDescription.text += theMod.mTags[i].ToUpper();
						if (i < countTags - 1) {
							ModDescription.text += ", ";
						}
					}
					ModDescription.text += "</color>";
				}
			}

			TSModDescription.FitToWidth(230);

			// The placeholder sprite is loaded first. It is replaced only when the preview file
			// name is non-empty and found in Ma.Gc.ModSpritesConfig.
			ModImage.sprite = Resources.Load<Sprite>("noImage");
			if (theMod.mPreviewFile != string.Empty && Ma.Gc.ModSpritesConfig.ContainsKey(theMod.mPreviewFile)) {
				ModImage.sprite = Ma.Gc.ModSpritesConfig[theMod.mPreviewFile];
			}

			// Only the button for the opposite state is shown; it is given the mod's file, and
			// doExit is called on its ItemMouseOver.
			if (theMod.mEnabled) {
				ModEnableBot.gameObject.SetActive(false);
				ModDisableBot.gameObject.SetActive(true);
				ModDisableBotIMO.doExit();
				ModDisableBotBot.file = theMod.mFile;
			} else {
				ModEnableBot.gameObject.SetActive(true);
				ModEnableBotBot.file = theMod.mFile;
				ModEnableBotIMO.doExit();
				ModDisableBot.gameObject.SetActive(false);
			}

			if (theMod.mUrl != string.Empty) {
				ModSteamBot.gameObject.SetActive(true);
				ModSteamBotUrl.url = theMod.mUrl;
				// The link button goes just below the description, its y being the description's y
				// minus the description renderer's height, so it follows the length of the wrapped
				// text.
				ModSteamBot.transform.localPosition = new Vector3(
					ModSteamBot.transform.localPosition.x,
					ModDescription.transform.localPosition.y - ModDescriptionRenderer.bounds.size.y,
					-2
				);
			} else {
				ModSteamBot.gameObject.SetActive(false);
			}

		} else {
			ModTitle.text = string.Empty;
			ModDescription.text = string.Empty;
			ModImage.sprite = null;
			ModEnableBot.gameObject.SetActive(false);
			ModDisableBot.gameObject.SetActive(false);
			ModSteamBot.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the list items and scroll state, then requests the mod list again. It goes through
	/// Ma.STEAM, with refreshingMods set, when that is initialized, and through
	/// Ma.Mods.Workshop_LoadMods otherwise.
	/// </summary>
	public void RefreshMods() {
		RemoveModList();
		boundsNow = boundsMax = 0;

		this.ModList.transform.localPosition = ModListOriPosition;
		this.destBox = Vector3.zero;

		ResetModInstalledButtons();

		// Cleared so the next DoModList resets the scroll position and bounds.
		this.sortedByPriority = false;
		if (this.Ma.STEAM.SteamInitialized()) {
			this.refreshingMods = true;
			this.Ma.STEAM.GetMods();
		} else {
			this.Ma.Mods.Workshop_LoadMods();
		}
	}

	// MODS
	public void DoModsMenu() {
		// Hides the logo, shows the mods panel on the available tab, puts the back option in the
		// bottom slot and refreshes the list.
		MenuScreenAct = 14;
		ResetMenu();
		EmpireLogo.gameObject.SetActive(false);
		MenuMods.gameObject.SetActive(true);
		// If the available tab was already active from an earlier visit, ModChangeCategory does
		// nothing and the tab keeps its state.
		ModChangeCategory(0);
		this.op8Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
		RefreshMods();
	}

	/// <summary>
	/// Hides all five sub-panels, highlights the chosen category button and shows that category's
	/// panels. Choosing the current category again does nothing. The upload and edit tabs share
	/// MenuModsForm and differ in which side panel and submit button are visible.
	/// </summary>
	public void ModChangeCategory(int category) {
		if (category != this.modCategoryAct) {
			this.modCategoryAct = category;
			this.MenuModsAvailable.gameObject.SetActive(false);
			this.MenuModsInstalled.gameObject.SetActive(false);
			this.MenuModsForm.gameObject.SetActive(false);
			this.MenuModsUpload.gameObject.SetActive(false);
			this.MenuModsEdit.gameObject.SetActive(false);

			// Actualizar botones
			for (int i = 0; i < 4; i++) {
				modCategoryBots[i].DisableBot();
			}
			modCategoryBots[category].EnableBot();

			if (category == 0) {
				this.MenuModsAvailable.gameObject.SetActive(true);
			} else if (category == 1) {
				this.MenuModsInstalled.gameObject.SetActive(true);
				// Clears the detail view until a mod is picked, then rebuilds the list.
				SetModAvailable(null);
				DoModListCo();
			} else if (category == 2) {
				ResetModUpload(true);
				this.MenuModsForm.gameObject.SetActive(true);
				this.MenuModsUpload.gameObject.SetActive(true);
				modEditSubmit.gameObject.SetActive(false);
			} else if (category == 3) {
				ResetModUpload(true);
				this.MenuModsForm.gameObject.SetActive(true);
				this.MenuModsEdit.gameObject.SetActive(true);
				this.SetEditMods();
			}
		}
	}

	/// <summary>
	/// Undoes the lock that UploadMod applies: the inputs become editable, the tag checkboxes
	/// unlock and, on the upload tab, the upload submit returns.
	/// </summary>
	private void UnblockModUpload() {
		this.inputModTitle.interactable = true;
		this.inputModDescription.interactable = true;
		this.inputModImage.interactable = true;
		this.inputModFolder.interactable = true;
		this.modCheckbox[0].locked = false;
		this.modCheckbox[1].locked = false;
		this.modCheckbox[2].locked = false;
		this.modCheckbox[3].locked = false;
		this.modCheckbox[4].locked = false;
		if (modCategoryAct == 2) {
			this.modUploadSubmit.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Clears the form: empty title and description, placeholder texts for folder and image, tag
	/// checkboxes off and no selected mod. With resetMsg false the current status text stays, which
	/// ModifyUploadStatus relies on after a finished upload.
	/// </summary>
	private void ResetModUpload(bool resetMsg) {
		this.inputModTitle.text = string.Empty;
		this.inputModDescription.text = string.Empty;
		this.SetModUploadFolder(string.Empty);
		this.SetModUploadImage(string.Empty);
		this.dropdownSelectedValue = -1;
		
		modCheckbox[0].DeActivate();
		modCheckbox[1].DeActivate();
		modCheckbox[2].DeActivate();
		modCheckbox[3].DeActivate();
		modCheckbox[4].DeActivate();

		if (modCategoryAct == 2) {
			this.modUploadSubmit.gameObject.SetActive(true);
		}
		if (modCategoryAct == 3) {
			this.modEditSubmit.gameObject.SetActive(true);
		}
		if (resetMsg) {
			ModifyUploadStatus(0, 0);
		}
		this.UnblockModUpload();
	}

	/// <summary>
	/// Publishing needs a title, a description, and folder and image fields that no longer show
	/// their placeholder text, which SetModUploadFolder and SetModUploadImage put there for an
	/// empty path. On success the form is copied into Ma.STEAM, each tag checkbox becomes a 0/1
	/// flag, the form is locked and Ma.STEAM.UploadMod is started. Otherwise status 6 is shown.
	/// </summary>
	public void UploadMod(bool isEdit) {
		bool canPublish = true;
		if (inputModTitle.text == string.Empty) {
		  canPublish = false;
		}
		if (inputModDescription.text == string.Empty) {
		  canPublish = false;
		}
		if (inputModFolder.text == Ma.Gts.TheTxt[592, Ma.Gc.Lang]) {
		  canPublish = false;
		}
		if (inputModImage.text == Ma.Gts.TheTxt[593, Ma.Gc.Lang]) {
		  canPublish = false;
		}

		if (canPublish) {
			this.Ma.STEAM.modUploadTitle = this.inputModTitle.text;
			this.Ma.STEAM.modUploadDescription = this.inputModDescription.text;
			this.Ma.STEAM.modUploadFolder = this.modUploadFolder;
			this.Ma.STEAM.modUploadImage = this.modUploadImage;

			this.Ma.STEAM.tag0 = 0;
			this.Ma.STEAM.tag1 = 0;
			this.Ma.STEAM.tag2 = 0;
			this.Ma.STEAM.tag3 = 0;
			this.Ma.STEAM.tag4 = 0;

			if (modCheckbox[0].active) {
				this.Ma.STEAM.tag0 = 1;
			}
			if (modCheckbox[1].active) {
				this.Ma.STEAM.tag1 = 1;
			}
			if (modCheckbox[2].active) {
				this.Ma.STEAM.tag2 = 1;
			}
			if (modCheckbox[3].active) {
				this.Ma.STEAM.tag3 = 1;
			}
			if (modCheckbox[4].active) {
				this.Ma.STEAM.tag4 = 1;
			}

			this.inputModTitle.interactable = false;
			this.inputModDescription.interactable = false;
			this.inputModImage.interactable = false;
			this.inputModFolder.interactable = false;
			modCheckbox[0].locked = true;
			modCheckbox[1].locked = true;
			modCheckbox[2].locked = true;
			modCheckbox[3].locked = true;
			modCheckbox[4].locked = true;
			this.modUploadSubmit.gameObject.SetActive(false);
			this.modEditSubmit.gameObject.SetActive(false);
			ModifyUploadStatus(1, 0);

			this.Ma.STEAM.UploadMod(isEdit);
		} else {
			ModifyUploadStatus(6, 0);
		}
	}

	/// <summary>
	/// Rewrites the status text as a header plus one line chosen by type. Type 0 is idle. Type 1 is
	/// in progress, with %NUM% replaced by the progress and a percent sign, or completed once
	/// progress reaches 100. Types 2 to 5 are red error lines and 6 is the missing-fields line.
	/// Every case except 0 and in-progress 1 unlocks the form.
	/// </summary>
	public void ModifyUploadStatus(int type, int progress) {
		this.modUploadProgressTxt.text = Ma.Gts.TheTxt[613, Ma.Gc.Lang];
		this.modUploadProgressTxt.text += "\n<size=100>";
		if (type == 0) {
			this.modUploadProgressTxt.text += "<color='#999999'>" + Ma.Gts.TheTxt[614, Ma.Gc.Lang] + "</color>";
		} else if (type == 1) {
			if (progress < 100) {
				this.modUploadProgressTxt.text += "<color='blue'>" + Ma.Gts.TheTxt[615, Ma.Gc.Lang] + "</color>";
				this.modUploadProgressTxt.text = this.modUploadProgressTxt.text.Replace("%NUM%", progress + "%");
			} else {
				// Completion reloads the mod list and resets the form while keeping this success
				// message.
				this.modUploadProgressTxt.text += "<color='green'>" + Ma.Gts.TheTxt[620, Ma.Gc.Lang] + "</color>";
				RefreshMods();
				ResetModUpload(false);
			}
		} else if (type == 2) {
			this.modUploadProgressTxt.text += "<color='red'>" + Ma.Gts.TheTxt[616, Ma.Gc.Lang] + "</color>";
			this.UnblockModUpload();
		} else if (type == 3) {
			this.modUploadProgressTxt.text += "<color='red'>" + Ma.Gts.TheTxt[617, Ma.Gc.Lang] + "</color>";
			this.UnblockModUpload();
		} else if (type == 4) {
			this.modUploadProgressTxt.text += "<color='red'>" + Ma.Gts.TheTxt[618, Ma.Gc.Lang] + "</color>";
			this.UnblockModUpload();
		} else if (type == 5) {
			this.modUploadProgressTxt.text += "<color='red'>" + Ma.Gts.TheTxt[619, Ma.Gc.Lang] + "</color>";
			this.UnblockModUpload();
		} else if (type == 6) {
			this.modUploadProgressTxt.text += "<color='#999999'>" + Ma.Gts.TheTxt[625, Ma.Gc.Lang] + "</color>";
			this.UnblockModUpload();
		}
		this.modUploadProgressTxt.text += "</size>";
	}

	/// <summary>
	/// Stores the real path and shows it upper-cased, with the full path as the hover description.
	/// An empty path shows placeholder text 592, which UploadMod reads as not chosen.
	/// </summary>
	public void SetModUploadFolder(string path) {
		this.modUploadFolder = path;
		if (path != string.Empty) {
			this.inputModFolder.text = path.ToUpper();
			this.modUploadFolderBotIMO.description = path;
		} else {
			this.inputModFolder.text = Ma.Gts.TheTxt[592, Ma.Gc.Lang];
			this.modUploadFolderBotIMO.description = string.Empty;	
		}
	}

	/// <summary>
	/// Same as SetModUploadFolder, but for the preview image, with placeholder text 593.
	/// </summary>
	public void SetModUploadImage(string path) {
		this.modUploadImage = path;
		if (path != string.Empty) {
			this.inputModImage.text = path.ToUpper();
			this.modUploadImageBotIMO.description = path;
		} else {
			this.inputModImage.text = Ma.Gts.TheTxt[593, Ma.Gc.Lang];
			this.modUploadImageBotIMO.description = string.Empty;	
		}
	}

	/// <summary>
	/// Destroys every scene object tagged ModCloned, which is the tag DoModList gives its list
	/// items.
	/// </summary>
	public void RemoveModList() {
		GameObject[] modRemove = GameObject.FindGameObjectsWithTag("ModCloned");
		if (modRemove.Length > 0) {
			foreach (GameObject go in modRemove) {
				Destroy(go);
			}
		}
	}

	/// <summary>
	/// When boundsNow is below boundsMax, sets a target one distWheel step further (local y plus
	/// 124) for Update to apply. The arrows are refreshed either way.
	/// </summary>
	public void moveDownMods() {
		if (this.boundsNow < this.boundsMax) {
			this.destBox = ModList.transform.localPosition + this.distWheel;
			this.boundsNow += 1;
		}
		ResetModInstalledButtons();
	}

	/// <summary>
	/// The mirror of moveDownMods: subtracts one step, never going below step 0.
	/// </summary>
	public void moveUpMods() {
		if (this.boundsNow > 0) {
			this.destBox = ModList.transform.localPosition - this.distWheel;
			this.boundsNow -= 1;
		}
		ResetModInstalledButtons();
	}

	/// <summary>
	/// Each arrow is enabled only when a move in its direction is possible, and disabled arrows are
	/// drawn at alpha 50 of 255. A negative boundsMax, which DoModList produces for short lists,
	/// disables the down arrow as well.
	/// </summary>
	public void ResetModInstalledButtons() {
		if (this.boundsNow == 0) {
			this.ModBotUp.Disable();
			this.ModBotUpSpr.color = new Color32(255, 255, 255, 50);
		} else {
			this.ModBotUp.Enable();
			this.ModBotUpSpr.color = Ma.Gc.Cwhite;
		}

		if (this.boundsMax - this.boundsNow > 0) {
			this.ModBotDown.Enable();
			this.ModBotDownSpr.color = Ma.Gc.Cwhite;
		} else {
			this.ModBotDown.Disable();
			this.ModBotDownSpr.color = new Color32(255, 255, 255, 50);
		}
	}


	public void DoModListCo() {
		StartCoroutine(DoModList());
	}

	/// <summary>
	/// Rebuilds the installed mods list from Ma.Gc.InstalledMods, creating one modPrefab per mod
	/// with a non-empty name, 62 units below the previous one. Mods with empty names leave no gap,
	/// because index grows only for placed items. Unless sortedByPriority is set, the bounds become
	/// ceil(total/2)-3 and the list returns to the top: 10 mods give 5-3 = 2 steps, while 4 mods
	/// give -1 and no scrolling.
	/// </summary>
	public IEnumerator DoModList() {
		RemoveModList();
		float beginY = 0;
		float beginX = 0;
		int tam = 62;
		int index = 0;
		// Update your list
		int totalMods = Ma.Gc.InstalledMods.Count;
		if (!sortedByPriority) {
			boundsNow = 0;
		}
		if (totalMods > 0) {
			if (!sortedByPriority){
				boundsMax = Mathf.CeilToInt(totalMods*0.5f)-3;
			}
			
			int i = 0;
			while (i < totalMods) {
		        if (Ma.Gc.InstalledMods[i].mName != string.Empty) {
					GameObject clone = Instantiate(modPrefab, this.transform.position, Quaternion.identity);
					ModItemPrefab MI = clone.GetComponent<ModItemPrefab>();
					MI.Ma = this.Ma;
					// SetMod receives the mod's position in InstalledMods, not its visible row.
					MI.SetMod(i);
					clone.transform.parent = ModList.transform;
					clone.name = "mod_x_" + i;
					clone.tag = "ModCloned";
					clone.transform.localPosition = new Vector2(beginX, beginY - ((tam)*index));
					// Priority buttons
					if (totalMods < 2) {
						MI.EnableDisablePriority(false, false);
					} else {
						if (i == 0) {
							MI.EnableDisablePriority(false, true);
						} else if (i == Ma.Gc.InstalledMods.Count-1) {
							MI.EnableDisablePriority(true, false);
						} else {
							MI.EnableDisablePriority(true, true);
						}
					}
					index++;
				}
				i++;
			}
		} else {
			boundsMax = 0;
		}
		if (!sortedByPriority) {
			ModList.transform.localPosition = ModListOriPosition;
		}
		ResetModInstalledButtons();

		// The coroutine does all its work before its single yield.
		yield return 0;
	}

	/// <summary>
	/// Each toggle shows the label for its current state, with on and off texts in pairs; the light
	/// option is desktop only. DoAction flips the setting and rebuilds this screen.
	/// </summary>
	public void DoOptionsGeneralMenu() {
		MenuScreenAct = 5;
		ResetMenu();

		if (!Ma.Gc.IsTablet) {
			if (Ma.ConfigLights) {
				op1Script.InitOption(Ma.Gts.TheMenuTxt[7, Ma.Gc.Lang].ToUpper(), "light", false, true);
			} else {
				op1Script.InitOption(Ma.Gts.TheMenuTxt[8, Ma.Gc.Lang].ToUpper(), "light", false, true);
			}
		}
		
		if (Ma.ConfigTutorial) {
			op2Script.InitOption(Ma.Gts.TheMenuTxt[14, Ma.Gc.Lang].ToUpper(), "tutorial", false, true);
		} else {
			op2Script.InitOption(Ma.Gts.TheMenuTxt[15, Ma.Gc.Lang].ToUpper(), "tutorial", false, true);
		}

		if (Ma.ConfigSmiles) {
			op3Script.InitOption(Ma.Gts.TheMenuTxt[39, Ma.Gc.Lang].ToUpper(), "smiles", false, true);
		} else {
			op3Script.InitOption(Ma.Gts.TheMenuTxt[40, Ma.Gc.Lang].ToUpper(), "smiles", false, true);
		}
		op5Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
	}

	/// <summary>
	/// The label text followed by ': ' and the stored volume with a percent sign, such as ': 70%'.
	/// </summary>
	private string getStringVolumeMusic() {
		return Ma.Gts.TheMenuTxt[27, Ma.Gc.Lang].ToUpper() + ": " + Ma.ConfigVolumeSound + "%";
	}

	private string getStringVolumeFX() {
		return Ma.Gts.TheMenuTxt[28, Ma.Gc.Lang].ToUpper() + ": " + Ma.ConfigVolumeEffects + "%";
	}

	/// <summary>
	/// Confirmation screens share code 9, so goPrev returns from them to the main menu.
	/// </summary>
	public void DoResignConfirm() {
		MenuScreenAct = 9;
		ResetMenu();
		op1Script.InitWarning(Ma.Gts.TheMenuTxt[35, Ma.Gc.Lang].ToUpper());
		op4Script.InitOption(Ma.Gts.TheMenuTxt[37, Ma.Gc.Lang].ToUpper(), "resignconfirm", false, false);
		op5Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
	}

	public void DoNewGameConfirm() {
		MenuScreenAct = 9;
		ResetMenu();
		op1Script.InitWarning(Ma.Gts.TheMenuTxt[36, Ma.Gc.Lang].ToUpper());
		op4Script.InitOption(Ma.Gts.TheMenuTxt[37, Ma.Gc.Lang].ToUpper(), "newgameconfirm", false, false);
		op5Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
	}

	public void DoAudioMenu() {
		MenuScreenAct = 4;
		ResetMenu();
		if (!Ma.Gc.IsTablet) {
			op1Script.InitOption(getStringVolumeMusic(), "changeVolumeSound", true, true);
			op2Script.InitOption(getStringVolumeFX(), "changeVolumeEffects", true, true);
			op4Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
		} else {
			op2Script.InitOption(getStringVolumeMusic(), "changeVolumeSound", true, true);			
			op3Script.InitOption(getStringVolumeFX(), "changeVolumeEffects", true, true);
			op5Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
		}
	}

	public void DoCorruptedFile() {
		MenuScreenAct = 7;
		op1Script.InitOption(Ma.Gts.TheMenuTxt[29, Ma.Gc.Lang].ToUpper(), string.Empty, false, false);
		op3Script.InitOption(Ma.Gts.TheMenuTxt[30, Ma.Gc.Lang].ToUpper(), "corrupteddelete", false, false);
		op4Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
	}

	/// <summary>
	/// On the first visit, finds the index of the current screen size. If none matches, the loop
	/// ends on the last entry. With 1280x720 and 1920x1080 in the list and a 1920x1080 screen, the
	/// index becomes 1.
	/// </summary>
	public void DoVideoMenu() {
		MenuScreenAct = 3;
		ResetMenu();
		// Necesitamos les resolutiones posibles
		if (resolutionsIndex == -1) {
			foreach(Resolution res in resolutions) {
				resolutionsIndex++;
				if (res.width == Screen.width && res.height == Screen.height) {
					break;
				}
			}
		}
		
		// With an empty list no index is found, and only the back option is offered.
		if (resolutionsIndex > -1) {
			
			op1Script.InitOption(
				resolutions[resolutionsIndex].width + "x" + resolutions[resolutionsIndex].height,
				"changeresolution", true, false
			);
			
			if (!Ma.Gc.IsTablet) {
				if (Ma.ConfigScreenFull) {
					op2Script.InitOption(
						Ma.Gts.TheMenuTxt[16, Ma.Gc.Lang],
						"fullscreen", false, true
					);
				} else {
					op2Script.InitOption(
						Ma.Gts.TheMenuTxt[17, Ma.Gc.Lang],
						"fullscreen", false, true
					);
				}
			}
			
			op3Script.InitOption(Ma.Gts.TheMenuTxt[21, Ma.Gc.Lang], "applyresolution", false, true);
			
		}
		op5Script.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "goprev", false, false);
	}

	/// <summary>
	/// Selects the channel theme, with -2 clearing the choice. The previous button is deselected
	/// first, then the new one is selected through MCB[theme + 1]. Channel -1 shows one bonus
	/// paragraph. Other channels show three, with the bonus and malus point values and the genre
	/// name substituted. The Begin button is rechecked at the end.
	/// </summary>
	public void SetTheme(int theme) {
		if (ActiveChannel > -2) {
			MCB[ActiveChannel + 1].Deselect();
		}
		ActiveChannel = theme;
		if (theme > -2) {
			MCB[ActiveChannel + 1].Select();
			string bonus = string.Empty;
			string headerBonus = "<color='#B69202'><size=100>" + Ma.Gts.TheTxt[372, Ma.Gc.Lang] + "</size></color>\n";
			if (ActiveChannel == -1) {
				bonus += headerBonus;
				bonus += Ma.Gts.TheTxt[454, Ma.Gc.Lang];
			} else {
				bonus += headerBonus;
				bonus += Ma.Gts.TheTxt[453, Ma.Gc.Lang];
				bonus += "\n\n";
				bonus += headerBonus;
				bonus += Ma.Gts.TheTxt[456, Ma.Gc.Lang];
				bonus += "\n\n";
				bonus += headerBonus;
				bonus += Ma.Gts.TheTxt[457, Ma.Gc.Lang];
				bonus = bonus.Replace("%POSITIVE%", Ma.Gc.PointsProductionGenreBonus.ToString());
				bonus = bonus.Replace("%NEGATIVE%", Ma.Gc.PointsProductionGenreMalus.ToString());
				bonus = bonus.Replace("%POSITIVE2%", Ma.Gc.PointsAudienceGenreBonus.ToString());
				bonus = bonus.Replace("%NEGATIVE2%", Ma.Gc.PointsAudienceGenreMalus.ToString());
				bonus = bonus.Replace("%GENRE%", Ma.Gts.GetGenreTxt(ActiveChannel));
			}
			
			txtChannelBonus.text = bonus;
			bonusTS.FitToWidth(280);
			// After FitToWidth has wrapped the text, each '<genre>' mention is wrapped in a color
			// tag.
			txtChannelBonus.text = txtChannelBonus.text.Replace("<" + Ma.Gts.GetGenreTxt(ActiveChannel) + ">", "<color='#60BAD8'><" + Ma.Gts.GetGenreTxt(ActiveChannel) + "></color>");
		} else {
			txtChannelBonus.text = string.Empty;
		}
		CheckBeginButton();
	}

	/// <summary>
	/// Opens the channel step with no channel chosen, so Begin stays hidden until one is picked.
	/// </summary>
	public void DoThemeMenu(){
		this.MenuScreenAct = 12;
		SetTheme(-2);
		this.MenuInitGame.gameObject.SetActive(false);
		this.MenuCustom.gameObject.SetActive(false);
		this.MenuChannel.gameObject.SetActive(true);
		CheckBeginButton();
	}

	/// <summary>
	/// Opens the custom rules on the first section. Ban and money defaults are set only while they
	/// are still -1, so later visits keep the player's values. The AI difficulty group is reset to
	/// the chosen game difficulty on every visit.
	/// </summary>
	public void DoCustomMenu() {
		this.MenuScreenAct = 13;
		this.MenuInitGame.gameObject.SetActive(false);
		this.MenuCustom.gameObject.SetActive(true);
		SelectCustomSection(0);
		// First time we enter here
		if (ActiveCustomBans == -1) {
			DoBansValue(0);
		}
		if (ActiveCustomMoney == -1) {
			DoMoneyValue(0);
		}
		DoCheckbox(9, ActiveDifficulty);
		CheckContinueCustomButton();
	}

	/// <summary>
	/// Going back from the channel step leads to the custom rules in custom mode (ActiveMode 2) and
	/// to the new-game panel otherwise.
	/// </summary>
	public void HideThemeMenu() {
		if (ActiveMode == 2) { // Custom
			this.MenuCustom.gameObject.SetActive(true);
			this.MenuScreenAct = 13;
		} else {
			this.MenuInitGame.gameObject.SetActive(true);
		}
		this.MenuChannel.gameObject.SetActive(false);
	}

	public void HideCustomMenu() {
		this.MenuInitGame.gameObject.SetActive(true);
		this.MenuCustom.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Hides every section and its button highlight, then shows section type, which must be 0 to 3.
	/// </summary>
	public void SelectCustomSection(int type) {
		for (int i = 0; i < this.MCSB.Length; i++) {
			this.MCSB[i].DeActivate();
			this.CustomGroup[i].gameObject.SetActive(false);
		}
		this.MCSB[type].Activate();
		this.CustomGroup[type].gameObject.SetActive(true);
		ActiveCustomSection = type;
	}

	/// <summary>
	/// Lays the panels out relative to the camera. addVertically is orthographicSize minus 360, so
	/// a camera size of 540 gives 180 and puts MenuButtons at y 420.5. Small tablets (screen height
	/// under 768) shift up 50 and left 120. The bottom slot and the credits, version and notes
	/// labels are placed from the screen size. The resulting MenuButtons position is kept in
	/// initMenuPos for HideNewGameWindow.
	/// </summary>
	public void MenuPos () {
		float addVertically = Camera.main.orthographicSize - 360 + AdjustHeightPosAndroid();
		float addHorizontal = 0.5f + AdjustWidthPosAndroid();
		this.MenuButtons.position = new Vector3(0.5f, 240.5f + addVertically, -1);
		this.MenuInitGame.position = new Vector3(addHorizontal, 0.5f + addVertically, -1);
		this.MenuStats.position = new Vector3(addHorizontal, 0.5f + addVertically, -1);
		this.MenuChannel.position = new Vector3(addHorizontal, 0.5f + addVertically, -1);
		this.MenuCustom.position = new Vector3(addHorizontal, 0.5f + addVertically, -1);
		this.MenuMods.position = new Vector3(addHorizontal, addVertically, -1);

		// The bottom option slot sits 140 units above the screen's bottom edge, in local y.
		this.op8Bot.transform.localPosition = new Vector3(this.op8Bot.transform.localPosition.x, -Screen.height+140 + addVertically, this.op8Bot.transform.localPosition.z);

		this.opCredits.transform.localPosition = new Vector3(
			Mathf.Floor(Screen.width * .5f - 30),
			Mathf.Floor(Screen.height * .5f - 300),
			this.opCredits.transform.localPosition.z
		);
		this.version.transform.localPosition = new Vector3(
			Mathf.Floor(Screen.width * .5f - 30),
			Mathf.Floor(Screen.height * .5f - 314),
			this.version.transform.localPosition.z
		);
		this.notes.transform.localPosition = new Vector3(
			Mathf.Floor(Screen.width * .5f - 30),
			Mathf.Floor(Screen.height * .5f - 342),
			this.notes.transform.localPosition.z
		);
		

		this.initMenuPos = this.MenuButtons.position;

		AdjustButtonsSmallResolution();
	}


	/// <summary>
	/// Only tablets under 768 pixels high get these offsets; every other setup returns 0.
	/// </summary>
	private float AdjustHeightPosAndroid() {
		if (Ma.Gc.IsTablet && Screen.height < 768) {
			return -50;
		}

		return 0;
	}

	private float AdjustWidthPosAndroid() {
		if (Ma.Gc.IsTablet && Screen.height < 768) {
			return -120;
		}

		return 0;
	}

	/// <summary>
	/// Fixed positions for the Back, Continue and Begin buttons on tablets under 768 pixels high,
	/// to go with the shifted panels.
	/// </summary>
	private void AdjustButtonsSmallResolution() {
		if (Ma.Gc.IsTablet && Screen.height < 768) {
			this.opContinueNewScript.transform.localPosition = new Vector3(590, -253, this.opContinueNewScript.transform.localPosition.z);
			this.opContinueCustom.transform.localPosition = new Vector3(590, -240, this.opContinueNewScript.transform.localPosition.z);
			this.opBackNewScript.transform.localPosition = new Vector3(410, 257, this.opBackNewScript.transform.localPosition.z);
			opBackChannel.transform.localPosition = opBackCustom.transform.localPosition = new Vector3(410, 270, this.opBackNewScript.transform.localPosition.z);;
			begin.transform.localPosition = new Vector3(510, -240, begin.transform.localPosition.z);
		}
	}

	// MENU METHODS
	public void ShowMenu(){
		// Marks the menu as open, blocks the hero if there is one and pauses a running game before
		// building the main list.
		Ma.IsMenu = true;

		if (Ma.HeroScript != null) {
			Ma.HeroScript.pBlocked = true;
		}

		this.gameObject.SetActive(true);
		this.MenuButtons.gameObject.SetActive(true);
		if (Ma.IsPlaying) {
			Ma.SetPause(true, true, true);
		}
		DoMainMenu();
	}

	/// <summary>
	/// The hero is unblocked only when not in the elevator. During play the pause is lifted, the
	/// volumes are reapplied and the tutorial is checked outside the day screen. The panels are
	/// then laid out again, and the new-game, stats and channel panels are hidden.
	/// </summary>
	public void HideMenu() {
		Ma.IsMenu = false;
		
		this.gameObject.SetActive(false);
		if (Ma.IsPlaying && !Ma.El.HeroInElevator) {
			Ma.HeroScript.pBlocked = false;
		}
		if (Ma.IsPlaying) {
			Ma.SetPause(false, false, true);
			Ma.Sounds.DoVolumeSound(1);
			Ma.Sounds.DoVolumeEffect(1);
			
			if (Ma.ConfigTutorial && !Ma.IsDayScreen) {
				Ma.S_Tutorial.CheckTutorial(0);
			}
		}

		MenuPos();
		
		this.MenuInitGame.gameObject.SetActive(false);
		this.MenuStats.gameObject.SetActive(false);
		this.MenuChannel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Radio-style choice: the previous selection is deactivated before the new one is activated.
	/// Difficulty and mode work the same way.
	/// </summary>
	public void SelectPlayer(int numPlayer) {
		if (ActivePlayer > -1) {
			this.MPS[ActivePlayer].DeActivate();
		}
		MPS[ numPlayer ].Activate();
		ActivePlayer = numPlayer;
		CheckContinueButton();
	}
	
	public void SelectDifficulty(int numDifficulty) {
		if (ActiveDifficulty > -1) {
			this.MDB[ActiveDifficulty].DeActivate();
		}
		MDB[ numDifficulty ].Activate();
		ActiveDifficulty = numDifficulty;

		if (!Ma.Gc.IsTablet) {
			// The difficulty description is text 418 + index, so easy, medium and hard use 418,
			// 419 and 420; desktop puts a header line above it.
			difficultyExpl.text = Ma.Gts.TheTxt[313, Ma.Gc.Lang] + "\n<color='#60bad8'>" + Ma.Gts.TheTxt[(418+numDifficulty), Ma.Gc.Lang] + "</color>";
		} else {
			difficultyExpl.text = "<color='#60bad8'>" + Ma.Gts.TheTxt[(418+numDifficulty), Ma.Gc.Lang] + "</color>";
		}
		
		CheckContinueButton();
	}

	public void SelectMode(int type) {
		if (ActiveMode > -1) {
			this.MMB[ActiveMode].DeActivate();
		}
		MMB[ type ].Activate();
		ActiveMode = type;
		CheckContinueButton();
	}
	
	private void CheckContinueButton() {
		if (ActivePlayer > -1 && ActiveDifficulty > -1 && ActiveMode > -1) {
			this.opContinueNewScript.gameObject.SetActive(true);
		} else {
			this.opContinueNewScript.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Begin additionally needs a channel, meaning anything above -2.
	/// </summary>
	private void CheckBeginButton() {
		if (ActivePlayer > -1 && ActiveDifficulty > -1 && ActiveMode > -1 && ActiveChannel > -2 ) {
			this.begin.gameObject.SetActive(true);
		} else {
			this.begin.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Custom continue needs at least one victory condition, that is, any of CustomOptions 0 to 2
	/// set.
	/// </summary>
	private void CheckContinueCustomButton() {
		if (Ma.Gc.CustomOptions[0] > -1 || Ma.Gc.CustomOptions[1] > -1 || Ma.Gc.CustomOptions[2] > -1) {
			this.opContinueCustom.gameObject.SetActive(true);
		} else {
			this.opContinueCustom.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Blank or whitespace-only inputs are refilled with the stored default, then every input is
	/// copied back into namesP before the game starts. Without a selected player nothing happens.
	/// </summary>
	public void DoBegin() {
		if (ActivePlayer > -1) {
			if (inputNameP0.text.Trim() == string.Empty) {
				inputNameP0.text = namesP[0, 0];
			}
			if (inputNameP0c.text.Trim() == string.Empty) {
				inputNameP0c.text = namesP[0, 1];
			}
			if (inputNameP1.text.Trim() == string.Empty) {
				inputNameP1.text = namesP[1, 0];
			}
			if (inputNameP1c.text.Trim() == string.Empty) {
				inputNameP1c.text = namesP[1, 1];
			}
			if (inputNameP2.text.Trim() == string.Empty) {
				inputNameP2.text = namesP[2, 0];
			}
			if (inputNameP2c.text.Trim() == string.Empty) {
				inputNameP2c.text = namesP[2, 1];
			}
			namesP[0, 0] = inputNameP0.text;
			namesP[0, 1] = inputNameP0c.text;
			namesP[1, 0] = inputNameP1.text;
			namesP[1, 1] = inputNameP1c.text;
			namesP[2, 0] = inputNameP2.text;
			namesP[2, 1] = inputNameP2c.text;
			
			StartCoroutine(BeginNewGame());
		}
	}
	
	/// <summary>
	/// Closes the setup panels, slides the menu down at once and shows the starting message, then
	/// waits one fixed timestep before Ma.InitGame(true).
	/// </summary>
	IEnumerator BeginNewGame(){
		this.HideThemeMenu();
		this.HideCustomMenu();

		this.HideNewGameWindow(true);
		ResetMenu();
		this.opCredits.gameObject.SetActive(false);
		this.version.gameObject.SetActive(false);
		op1Script.InitOption(Ma.Gts.TheMenuTxt[0, Ma.Gc.Lang].ToUpper(), string.Empty, false, false);
		op2Script.InitWarning(Ma.Gts.TheMenuTxt[23, Ma.Gc.Lang].ToUpper());
		yield return new WaitForSeconds(1 * Time.fixedDeltaTime);
		Ma.InitGame(true);
	}
	
	/// <summary>
	/// Puts the main buttons one screen height above their base position; MenuButtonsDown then
	/// slides them and the open windows down by that same distance.
	/// </summary>
	public void HideNewGameWindow(bool fast){
		this.distanceMove = Screen.height;
		MenuButtons.position = new Vector3(
			this.MenuButtons.transform.position.x, 
			this.initMenuPos.y + this.distanceMove, 
			this.MenuButtons.transform.position.z
		);
		StartCoroutine(MenuButtonsDown(fast));
	}
	
	/// <summary>
	/// Places the setup panel one screen height below its target and slides it up together with the
	/// buttons. Empty name slots get random defaults: players 0 and 2 a male first name plus
	/// surname, player 1 a female one, and their second fields localized texts 302 to 304. The
	/// player choice is cleared each time, while difficulty and mode stay.
	/// </summary>
	private void DoNewGameWindow(){	
		float addVertically = Camera.main.orthographicSize - 360 + AdjustHeightPosAndroid();

		this.distanceMove = Screen.height; 
		
		this.MenuInitGame.gameObject.SetActive(true);
		this.MenuInitGame.position = new Vector3(
			this.MenuInitGame.transform.position.x, 
			13.5f + addVertically - this.distanceMove, 
			this.MenuInitGame.transform.position.z
		);

		
		if (namesP[0,0] == string.Empty) {
			namesP[0,0] = Ma.Gc.nameM[ Random.Range(0, Ma.Gc.nameM.Length) ] + " " + Ma.Gc.surname[ Random.Range(0, Ma.Gc.surname.Length) ];
		}
		if (namesP[0,1] == string.Empty) {
			namesP[0,1] = Ma.Gts.TheTxt[302, Ma.Gc.Lang];
		}
		
		if (namesP[1,0] == string.Empty) {
			namesP[1,0] = Ma.Gc.nameW[ Random.Range(0, Ma.Gc.nameW.Length) ] + " " + Ma.Gc.surname[ Random.Range(0, Ma.Gc.surname.Length) ];
		}
		if (namesP[1,1] == string.Empty) {
			namesP[1,1] = Ma.Gts.TheTxt[303, Ma.Gc.Lang];
		}
		
		if (namesP[2,0] == string.Empty) {
			namesP[2,0] = Ma.Gc.nameM[ Random.Range(0, Ma.Gc.nameM.Length) ] + " " + Ma.Gc.surname[ Random.Range(0, Ma.Gc.surname.Length) ];
		}
		if (namesP[2,1] == string.Empty) {
			namesP[2,1] = Ma.Gts.TheTxt[304, Ma.Gc.Lang];
		}
		
		inputNameP0.text = namesP[0,0];
		inputNameP0c.text = namesP[0,1];
		inputNameP1.text = namesP[1,0];
		inputNameP1c.text = namesP[1,1];
		inputNameP2.text = namesP[2,0];
		inputNameP2c.text = namesP[2,1];
		
		if (ActivePlayer > -1) {
			this.MPS[ActivePlayer].DeActivate();
			ActivePlayer = -1;
		}
		
		opBackNewScript.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "newgameback", false, false);
		opContinueNewScript.InitManual(Ma.Gts.TheMenuTxt[37, Ma.Gc.Lang].ToUpper(), "newgamecontinue");
		opContinueCustom.InitManual(Ma.Gts.TheMenuTxt[37, Ma.Gc.Lang].ToUpper(), "customgamecontinue");
		
		CheckBeginButton();
		CheckContinueButton();
		CheckContinueCustomButton();

		// Hard difficulty is locked, then unlocked again when the achievement is held.
		MDB[2].DoLock();
		if (hardAchievement) {
			MDB[2].UnLock();
		}
		
		StartCoroutine(MenuButtonsUp());
	}
	
	/// <summary>
	/// Builds the stats text on first use, then slides the stats panel in the same way as the
	/// new-game panel. Its back button uses newgameback, which slides everything down again.
	/// </summary>
	private void DoStatsWindow() {
		if (!statsReady) {
			SetStats();
		}

		float addVertically = Camera.main.orthographicSize - 360;
		this.distanceMove = Screen.height; 
		
		this.MenuStats.gameObject.SetActive(true);
		this.MenuStats.position = new Vector3(
			this.MenuStats.transform.position.x, 
			0.5f + addVertically - this.distanceMove, 
			this.MenuStats.transform.position.z
		);
		
		
		opBackStats.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "newgameback", false, false);
		opResetStats.InitOption(Ma.Gts.TheTxt[579, Ma.Gc.Lang].ToUpper(), "resetstats", false, false);

		StartCoroutine(MenuButtonsUp());
	}
	
	/// <summary>
	/// If the mods panel is open, its list items are destroyed and the panel is hidden before the
	/// credits slide in. The credits text is wrapped to 800 units.
	/// </summary>
	private void DoCreditsWindow() {
		if (this.MenuMods.gameObject.activeSelf) {
			RemoveModList();
			this.MenuMods.gameObject.SetActive(false);
		}
		
		float addVertically = Camera.main.orthographicSize - 360;
		this.distanceMove = Screen.height; 
		
		this.MenuCredits.gameObject.SetActive(true);
		this.MenuCredits.position = new Vector3(
			this.MenuCredits.transform.position.x, 
			0.5f + addVertically - this.distanceMove, 
			this.MenuCredits.transform.position.z
		);
		
		txtCredits.text = Ma.Gts.TheTxt[428, Ma.Gc.Lang];
		creditsTS.FitToWidth(800);

		opBackCredits.InitOption(Ma.Gts.TheMenuTxt[13, Ma.Gc.Lang].ToUpper(), "newgameback", false, false);
		
		StartCoroutine(MenuButtonsUp());
	}

	/// <summary>
	/// Moves the buttons and the three windows up by distanceMove. Tablets move at once; otherwise
	/// the move goes 40 units per step with a minimal wait between steps and stops once at least
	/// distanceMove has been covered, so a 720-high screen takes 18 steps. The buttons are then
	/// hidden and reset to y 0.5, and MenuScreenAct becomes 1.
	/// </summary>
	IEnumerator MenuButtonsUp(){
		
		if (Ma.Gc.IsTablet) {
			this.MenuButtons.position += new Vector3(0, this.distanceMove, 0);
			this.MenuInitGame.position += new Vector3(0, this.distanceMove, 0);
			this.MenuStats.position += new Vector3(0, this.distanceMove, 0);
			this.MenuCredits.position += new Vector3(0, this.distanceMove, 0);
			yield return new WaitForSeconds(0f);
		} else {
			float distance = 40;
			float distanceMoved = 0;
			while (distanceMoved < this.distanceMove) {
				distanceMoved += distance;
				this.MenuButtons.position += new Vector3(0, distance, 0);
				this.MenuInitGame.position += new Vector3(0, distance, 0);	
				this.MenuStats.position += new Vector3(0, distance, 0);
				this.MenuCredits.position += new Vector3(0, distance, 0);
				yield return new WaitForSeconds(.001f);
			}
		}
		
		
		this.MenuButtons.gameObject.SetActive(false);
		this.MenuButtons.position = new Vector3(
			this.MenuButtons.transform.position.x, 
			0.5f, 
			this.MenuButtons.transform.position.z
		);
		
		this.MenuScreenAct = 1;
	}
	
	/// <summary>
	/// The reverse of MenuButtonsUp, showing the buttons first and always moving at once on
	/// tablets. Afterwards the windows are hidden, the new-game and stats panels return to y 0.5,
	/// and MenuScreenAct goes back to 0.
	/// </summary>
	IEnumerator MenuButtonsDown(bool fast){
		this.MenuButtons.gameObject.SetActive(true);

		if (Ma.Gc.IsTablet) {
			fast = true;
		}

		if (!fast) {
			float distance = 40;
			float distanceMoved = 0;
			
			while (distanceMoved < this.distanceMove) {
				distanceMoved += distance;
				this.MenuButtons.position -= new Vector3(0, distance, 0);
				this.MenuInitGame.position -= new Vector3(0, distance, 0);
				this.MenuStats.position -= new Vector3(0, distance, 0);
				this.MenuCredits.position -= new Vector3(0, distance, 0);
				yield return new WaitForSeconds(.001f);
			}
		} else {
			this.MenuButtons.position -= new Vector3(0, this.distanceMove, 0);
			this.MenuInitGame.position -= new Vector3(0, this.distanceMove, 0);
			this.MenuStats.position -= new Vector3(0, this.distanceMove, 0);
			this.MenuCredits.position -= new Vector3(0, this.distanceMove, 0);
			yield return new WaitForSeconds(0);
		}
		
		this.MenuInitGame.gameObject.SetActive(false);
		this.MenuStats.gameObject.SetActive(false);
		this.MenuCredits.gameObject.SetActive(false);
		
		this.MenuStats.position = this.MenuInitGame.position = new Vector3(
			this.MenuInitGame.transform.position.x, 
			0.5f, 
			this.MenuInitGame.transform.position.z
		);
		
		this.MenuScreenAct = 0;
	}
	
	// LOAD GAME
	IEnumerator LoadGame() {
		// Waits one fixed timestep after the loading label is set, then flags saving/loading and
		// calls GameControl.control.Load.
		yield return new WaitForSeconds(1 * Time.fixedDeltaTime);
		Ma.IsSavingLoadingGame = true;
		GameControl.control.Load();
	}
	
	// SAVE GAME
	private void SaveGame() {
		// Flags saving/loading before asking GameControl to save.
		Ma.IsSavingLoadingGame = true;
		GameControl.control.Save(true, false);
	}

	/// <summary>
	/// Central dispatcher for the action strings given to the option slots through InitOption and
	/// InitManual; unknown strings do nothing. Settings changes save preferences through
	/// GameControl.control.SavePrefs and rebuild their screen so the label shows the new value.
	/// </summary>
	public void DoAction(string action) {
		if (action == "stats") {
			DoStatsWindow();
		} else if (action == "credits") {
			DoCreditsWindow();
		} else if (action == "newgame") {
			// With an existing save, a new game goes through a confirmation screen whose confirm
			// action is newgameconfirm.
			if (GameControl.control.ExistsSave()) {
				DoNewGameConfirm();
			} else {
				DoNewGameWindow();
			}
		} else if (action == "newgameconfirm") {
			DoNewGameWindow();
		} else if (action == "newgameback") {
			DoMainMenu();
			HideNewGameWindow(false);
		} else if (action == "resetstats") {
			ResetStats();
		}  else if (action == "resumeload") {
			ResetMenu();
			this.opCredits.gameObject.SetActive(false);
			this.version.gameObject.SetActive(false);
			op1Script.InitOption(Ma.Gts.TheMenuTxt[23, Ma.Gc.Lang].ToUpper(), string.Empty, false, false);
			
			StartCoroutine(LoadGame());
		} else if (action == "savequit") {
			ResetMenu();
			op1Script.InitOption(Ma.Gts.TheMenuTxt[22, Ma.Gc.Lang].ToUpper(), string.Empty, false, false);
			SaveGame();
		} else if (action == "resign") {
			DoResignConfirm();
		} else if (action == "resignconfirm") {
			// return the Hero to the player view so he can see that is resigning.
			HideMenu();
			Ma.S_WinLose.EndlessResign();
		}else if (action == "quit") {
			Ma.QuitToDesktop();
		} else if (action == "sound") {
			Ma.Sounds.StartStopSound();
			DoAudioMenu();
			GameControl.control.SavePrefs(true);
		} else if (action == "soundeffects") {
			Ma.Sounds.StartStopSoundEffects();
			DoAudioMenu();
			GameControl.control.SavePrefs(true);
		}  else if (action == "light") {
			Ma.ConfigLights = !Ma.ConfigLights;
			if (Ma.Hero != null) {
				Ma.lights.CheckByFloor();
			}
			DoOptionsGeneralMenu();
			GameControl.control.SavePrefs(true);
		} else if (action == "smiles") {
			Ma.ConfigSmiles = !Ma.ConfigSmiles;
			DoOptionsGeneralMenu();
			GameControl.control.SavePrefs(true);
		} else if (action == "tutorial") {
			Ma.S_Tutorial.DoConfigTutorial();
			DoOptionsGeneralMenu();
			GameControl.control.SavePrefs(true);
		} else if (action == "options") {
			DoOptionsMenu();
		} else if (action == "video") {
			DoVideoMenu();
		} else if (action == "audio") {
			DoAudioMenu();
		} else if (action == "backtomain") {
			DoMainMenu();
		} else if (action == "resume") {
			HideMenu();
		} else if (action == "restart") {
			GameControl.control.RemoveAutoSave(); // reset the loading point to fail at startup and the PlayerPrefs of the begin scene to fail when we press play again from the editor
			Ma.RestartGame();
		} else if (action == "changeresolution") { // AC
			// Cycles forward through resolutions, wrapping to 0. Only the label changes until
			// applyresolution runs.
			resolutionsIndex++;
			
			if (resolutionsIndex >= resolutions.Length) {
				resolutionsIndex = 0;
			}
			op1Script.InitOption(
				resolutions[resolutionsIndex].width + "x" + resolutions[resolutionsIndex].height,
				"changeresolution", true, false
			);
			
		} else if (action == "changeresolutionPrev") { // AC
			resolutionsIndex--;
			
			if (resolutionsIndex < 0) {
				resolutionsIndex = resolutions.Length - 1;
			}
			op1Script.InitOption(
				resolutions[resolutionsIndex].width + "x" + resolutions[resolutionsIndex].height,
				"changeresolution", true, false
			);
			
		} else if (action == "changeVolumeSound") { // AC
			
			// Volume moves in steps of 10, clamped to 0-100, so 95 stepped up gives 100.
			Ma.ConfigVolumeSound += 10;
			
			if (Ma.ConfigVolumeSound > 100) {
				Ma.ConfigVolumeSound = 100;
			}
			
			GameControl.control.SavePrefs(true);

			DoAudioMenu();
			Ma.Sounds.DoVolumeSound(1);
			
		} else if (action == "changeVolumeSoundPrev") { // AC
			
			Ma.ConfigVolumeSound -= 10;
			
			if (Ma.ConfigVolumeSound < 0) {
				Ma.ConfigVolumeSound = 0;
			}
			
			GameControl.control.SavePrefs(true);

			DoAudioMenu();
			Ma.Sounds.DoVolumeSound(1);
			
		} else if (action == "changeVolumeEffects") { // AC
			
			Ma.ConfigVolumeEffects += 10;
			
			if (Ma.ConfigVolumeEffects > 100) {
				Ma.ConfigVolumeEffects = 100;
			}
			
			GameControl.control.SavePrefs(true);
			
			DoAudioMenu();
			Ma.Sounds.DoVolumeEffect(1);
			
		} else if (action == "changeVolumeEffectsPrev") { // AC
			
			Ma.ConfigVolumeEffects -= 10;
			
			if (Ma.ConfigVolumeEffects < 0) {
				Ma.ConfigVolumeEffects = 0;
			}
			
			GameControl.control.SavePrefs(true);

			DoAudioMenu();
			Ma.Sounds.DoVolumeEffect(1);
			
		} else if (action == "fullscreen") { // AC
			
			Ma.ConfigScreenFull = !Ma.ConfigScreenFull;
			
			DoVideoMenu();
			
		} else if (action == "applyresolution") { // AC
			
			// Applies the previewed resolution with the stored fullscreen flag. Android also
			// stores the size in Ma.Gc and saves preferences.
			Screen.SetResolution(resolutions[resolutionsIndex].width, resolutions[resolutionsIndex].height, Ma.ConfigScreenFull);	
			if (Ma.Gc.IsAndroid) {
				Ma.Gc.AndroidScreenWidth = resolutions[resolutionsIndex].width;
				Ma.Gc.AndroidScreenHeight = resolutions[resolutionsIndex].height;
				GameControl.control.SavePrefs(true);
			} 
			
		} else if (action == "general") { // AC
			
			DoOptionsGeneralMenu();
			
		} else if (action == "mods") { // AC
			
			DoModsMenu();
			
		} else if (action == "language") { // AC AC
			
			DoLanguageMenu();
			
		} else if (action == "changeLang") { // AC AC

			// On tablets the index wraps before reaching MaxLangs-1, so the last language is never
			// offered. With MaxLangs 8, the tablet cycle is 0 to 6 and the desktop cycle 0 to 7.
			this.langIndex++;
			if (Ma.Gc.IsTablet) {
				if (this.langIndex == Ma.Gts.MaxLangs-1) {
					this.langIndex = 0;
				}
			} else {
				if (this.langIndex >= Ma.Gts.MaxLangs) {
					this.langIndex = 0;
				}
			}
			
			DoLanguageMenu();
			
		} else if (action == "changeLangPrev") { // AC AC
			
			// The backward wrap mirrors this: to MaxLangs-2 on tablets and MaxLangs-1 on desktop.
			this.langIndex--;
			if (this.langIndex < 0) {
				if (Ma.Gc.IsTablet) {
					this.langIndex = Ma.Gts.MaxLangs-2;
				} else {
					this.langIndex = Ma.Gts.MaxLangs-1;
				}
			}
			
			DoLanguageMenu();
			
		} else if (action == "applylang") { // AC AC
			
			// Applying a language saves it, then saves the running game, or restarts when no game
			// is running.
			Ma.Gc.Lang = langIndex;
			GameControl.control.SavePrefs(true);
			
			ResetMenu();
			op1Script.InitOption(Ma.Gts.TheMenuTxt[33, Ma.Gc.Lang].ToUpper(), string.Empty, false, false);
			
			if (Ma.IsPlaying) {
				SaveGame();
			} else {
				Ma.RestartGame();
			}
			
		} else if (action == "goprev") {
			
			goPrev();
			
		} else if (action == "corrupteddelete") {
			
			// The save is deleted before going back.
			GameControl.control.RemoveSave();
			goPrev();
		} else if (action == "goendless") { // from victory screen
			Ma.continueToEndless();
		} else if (action == "newgamecontinue") {
			// Continue from the setup panel leads to the custom rules in custom mode and straight
			// to the channel step otherwise. customgamecontinue then goes from the custom rules to
			// the channel step.
			if (ActiveMode == 2) {
				DoCustomMenu();
			} else {
				DoThemeMenu();
			}
		} else if (action == "customgamecontinue") {
			DoThemeMenu();
		}
	}
	
	/// <summary>
	/// Maps MenuScreenAct to the screen one level up. Sub-option screens 4, 5 and 8 go back to
	/// options; options, video, corrupted save and confirmations go to the main menu. Screens 1 and
	/// 11 also slide the windows down, 12 and 13 step back within the new-game setup, and 14
	/// destroys the mod items and closes the mods panel.
	/// </summary>
	public void goPrev(){
		if (this.MenuScreenAct == 1) { 	// Seleccion de personage
			this.DoMainMenu();
			HideNewGameWindow(false);
		} else if (this.MenuScreenAct == 2) { // Restart o Options
			this.DoMainMenu();
		} else if (this.MenuScreenAct == 3) { // Video Options
			this.DoMainMenu();
		} else if (this.MenuScreenAct == 4) { // Audio Options
			this.DoOptionsMenu();
		} else if (this.MenuScreenAct == 5) { // General Options
			this.DoOptionsMenu();
		} else if (this.MenuScreenAct == 2) { // Restart Options
			this.DoOptionsMenu();
		} else if (this.MenuScreenAct == 7) { // Corrupted
			this.DoMainMenu();
		} else if (this.MenuScreenAct == 8) { // Language Options
			this.DoOptionsMenu();
		} else if (this.MenuScreenAct == 9) { // Confirmation new game
			this.DoMainMenu();
		} else if (this.MenuScreenAct == 10) {
			this.DoMainMenu();
		} else if (this.MenuScreenAct == 11) {
			this.HideNewGameWindow(false);
		} else if (this.MenuScreenAct == 12) { // Back Theme
			this.HideThemeMenu();
		} else if (this.MenuScreenAct == 13) { // Back Custom
			this.HideCustomMenu();
		} else if (this.MenuScreenAct == 14) { // Back Mods
			this.RemoveModList();
			this.MenuMods.gameObject.SetActive(false);
			this.DoMainMenu();
		}
	}
}
