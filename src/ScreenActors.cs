/*
 * Runs the modal screen where the player assigns a main and a secondary actor to a script that is
 * ready but still needs actors, then pays their combined salary. ShowScreen opens it only when
 * such a pending script exists: FillScripts puts pending scripts on up to five buttons, and
 * DoActors spawns one tagged item per available actor and ends in HideAllGO, which leaves only the
 * script selector visible. Choosing a script runs DoScript, which brings the window back through
 * ShowAllGO, draws the portraits and cost, and slides the window in. SavePayActors hires the pair,
 * and HideScreen destroys the clones and unpauses. The screenEnabled flag keeps opening and
 * closing from running twice.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScreenActors : MonoBehaviour
{
    private SpriteRenderer Spr;

    /// <summary>
    /// Starts true so that the HideScreen call in Start passes its own guard and closes the screen.
    /// After that it is true exactly while the screen is open: ShowScreen returns early when it is
    /// set and HideScreen returns early when it is clear.
    /// </summary>
    public bool  screenEnabled = true;//da igual
    public  MainClass Ma;
    public GameObject thePrefab;
    private float oriScreenPositionX;
    /// <summary>
    /// Scratch reference to the ActorItem of the clone DoActors is currently setting up.
    /// </summary>
    private ActorItem AI;
    /// <summary>
    /// ActorItem on each portrait's Bg child, holding the assigned actor's id, or -1 when that slot
    /// is empty.
    /// </summary>
    private ActorItem AIHired1;
    private ActorItem AIHired2;
    /// <summary>
    /// Arrow sprites for the selected script's position among the pending scripts, chosen in
    /// DoScript; tA5 also covers any position of four or more and the not-found case.
    /// </summary>
    public Sprite tA1;
    public Sprite tA2;
    public Sprite tA3;
    public Sprite tA4;
    public Sprite tA5;
    private Transform parentActors;
    private int[] arrActors;
    private SpriteRenderer tWindowArrows;
    /// <summary>
    /// The window's own background sprite, saved in Awake because HideAllGO clears Spr.sprite and
    /// ShowAllGO puts this one back.
    /// </summary>
    private Sprite SprAct;
    private TextMesh tAmount;

    private TextMesh SequelExplainTxt;
    private Transform tAvailable;
    private Transform tActorsExit;
    private Transform tHelp;
    private Transform ScriptButtons;
    private Transform AcceptButton;
    private Transform AcceptButtonT;

    /// <summary>
    /// Five buttons matched by child name; any child of ScriptButtons not named ButtonScript1 to
    /// ButtonScript4 is stored in slot 4.
    /// </summary>
    private ScriptActorButton[] ScriptActorButtonArr;
    private Transform SecurityChief;

    private Transform SequelExplain;

    private Transform portraitMain;
    private Transform portraitSecondary;
    private SpriteRenderer portraitMainSpr;
    private SpriteRenderer portraitSecondarySpr;
    private TextMesh tMainRole;
    private TextMesh tSecondaryRole;
    /// <summary>
    /// Localized role labels with %ROLE1% and %ROLE2% placeholders, loaded once in Start and filled
    /// in by DoScript.
    /// </summary>
    private string stringMain;
    private string stringSecondary;
    private Transform portraitMainT;
    private Transform portraitSecondaryT;
    private Transform RestoreBot;

    private ActorPicture portraitMainAP;
    private ActorPicture portraitSecondaryAP;

    public Script theScript;

    /// <summary>
    /// Vertical spacing between successive rows of actor clones in DoActors.
    /// </summary>
    private int tam = 67;


    void Awake()		
	{
        // Only direct children are scanned. Rendered children go on FloatLayout at order 33, and
        // the arrows drop to 31 so they draw beneath the other children.
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Renderer>() != null)
            {
                child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                child.GetComponent<Renderer>().sortingOrder = 33;
                if (child.name == "WindowArrowsLeft")
                {
                    tWindowArrows = child.GetComponent<SpriteRenderer>();
                    child.GetComponent<Renderer>().sortingOrder = 31;
                }
                else if (child.name == "Available")
                {
                    tAvailable = child;
                }
                else if (child.name == "Amount")
                {
                    tAmount = child.GetComponent<TextMesh>();
                }
                else if (child.name == "Main")
                {
                    tMainRole = child.GetComponent<TextMesh>();
                }

                else if (child.name == "Secondary")
                {
                    tSecondaryRole = child.GetComponent<TextMesh>();
                }
                else if (child.name == "SequelExplain")
                {
                    SequelExplain = child;
                    SequelExplainTxt = child.GetComponent<TextMesh>();
                }
            }
            else if (child.name == "Portraits")
            {
                foreach (Transform child2 in child)
                {
                    if (child2.name == "Main")
                    {
                        portraitMain = child2;
                        portraitMainT = child2;
                        // Each portrait slot needs an Actor child with ActorPicture and a Bg child
                        // with ActorItem. Find returns null when a child is missing, and the
                        // chained GetComponent call then throws.
                        portraitMainAP = child2.Find("Actor").GetComponent<ActorPicture>();
                        portraitMainAP.Ma = Ma;
                        AIHired1 = child2.Find("Bg").GetComponent<ActorItem>();
                    }
                    else if (child2.name == "Secondary")
                    {
                        portraitSecondary = child2;
                        portraitSecondaryT = child2;
                        portraitSecondaryAP = child2.Find("Actor").GetComponent<ActorPicture>();
                        portraitSecondaryAP.Ma = Ma;
                        AIHired2 = child2.Find("Bg").GetComponent<ActorItem>();
                    }
                }
            }
            else if (child.name == "AcceptBot")
            {
                AcceptButton = child;
                AcceptButtonT = child.Find("Text").transform;
                AcceptButtonT.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                AcceptButtonT.GetComponent<Renderer>().sortingOrder = 33;
            }
            else if (child.name == "ScriptButtons")
            {
                ScriptButtons = child;
                ScriptActorButtonArr = new ScriptActorButton[5];
                foreach (Transform child2 in ScriptButtons)
                {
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
            else if (child.name == "RestoreBot")
            {
                RestoreBot = child;
                foreach (Transform child2 in child)
                {
                    // Every RestoreBot child must have a Renderer. Bg gets order 42 so it draws
                    // under its siblings at 43.
                    child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                    child2.GetComponent<Renderer>().sortingOrder = 43;
                    if (child2.name == "Bg")
                    {
                        child2.GetComponent<Renderer>().sortingOrder = 42;
                    }
                }
            }
        }//end foreach
        Spr = transform.GetComponent<SpriteRenderer>();
        SprAct = Spr.sprite;
    }

    void Start()
    {
        // The starting x is saved because HideAllGO parks the window at x 406 and moveWindow
        // slides it; HideScreen restores this value.
        oriScreenPositionX = transform.position.x;
        stringMain = Ma.Gts.TheTxt[86, Ma.Gc.Lang];
        stringSecondary = Ma.Gts.TheTxt[87, Ma.Gc.Lang];
        // screenEnabled is still true here, so this actually deactivates the screen until
        // ShowScreen opens it.
        HideScreen();
    }

    /// <summary>
    /// Hides every child except ActorsExit and clears the background, then shows only the script
    /// buttons and the Available label. Until a script is chosen, the player sees just the
    /// selector.
    /// </summary>
    void HideAllGO()
    {
        foreach (Transform child in transform)
        {
            if (child.name != "ActorsExit")
            {
                child.gameObject.SetActive(false);
            }
        }
        Spr.sprite = null;
        ScriptButtons.gameObject.SetActive(true);
        tAvailable.gameObject.SetActive(true);
        transform.position = new Vector3(406f, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Reactivates every child, including both portraits and the sequel widgets; DoScript then
    /// switches those off again as the script's state requires.
    /// </summary>
    void ShowAllGO()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
        Spr.sprite = SprAct;
        tAvailable.gameObject.SetActive(false);
        StartCoroutine(moveWindow());
    }
    /// <summary>
    /// Slot 1 only holds a script when at least two are pending.
    /// </summary>
    IEnumerator moveWindow()
    {
        if (ScriptActorButtonArr[1].idScript != -1)
        {
			Vector3 movV = new Vector3(20f, 0f, 0f);
			// Steps of 20 stop at the first x not above 20. For example, a local x of 105 goes 85,
			// 65, 45, 25, 5 and ends below 20, while a start of 100 ends exactly at 20.
			while (transform.localPosition.x > 20f)
            {
				transform.localPosition -= movV;
                yield return new WaitForSeconds(0.005f);
            }
        }
        else
        {
			// With a single pending script the window snaps straight to x 20 without animating.
			transform.localPosition = new Vector3(20f, transform.localPosition.y, transform.localPosition.z);
            
        }
    }
    
    public void SavePayActors()
    {
        Debug.Log("Save and Pay script->" + theScript.sId);
        // The return codes are 0 for hired, 1 for not enough gold and 2 for a script that is not
        // the player's.
        int iret = Ma.Ac.HireActors(Ma.HeroScript.pInt, theScript.sId);

        if (iret == 0)
        {//correcto
            // Marking the actors as ready removes this script from the pending set that ShowScreen
            // and FillScripts test.
            theScript.sReadyActors = true;
            Ma.S_Actors.HideScreen();
            SecurityChief = Ma.SecurityTransformArray[Ma.HeroScript.pInt];								
            // Shows the success line in a speech bubble over the player's security transform for 3
            // seconds.
            Ma.bocadillo.setText(Ma.Gts.TheTalks[8, Ma.Gc.Lang], 3f, SecurityChief, 15f, 25f, true);
        }
        else if (iret == 1)
        {//no pasta
            Ma.La.NoGold();
        }
        else if (iret == 2)
        {//este script no es tuyo
            Debug.Log("This script dont belong to the player");
        }
    }

    /// <summary>
    /// Redraws the current script with DoScript; it does nothing before any script has been
    /// selected.
    /// </summary>
    public void RefreshScript()
    {
        if (theScript!=null)
        {
            DoScript(theScript.sId);
        }
    }
	/// <summary>
	/// Only for pre-sequel scripts. Clearing both actors and sActorsInit lets DoScript copy the
	/// original movie's actors into the slots again.
	/// </summary>
	public void RestoreActors()
	{
        if (theScript.sPreSequel)
        {
            theScript.sActor1 = -1;
            theScript.sActor2 = -1;
            theScript.sActorsInit = false;
			RefreshScript ();
		}
	}
    public void DoScript(int idScript)
    {
        int sNumber = 0;
        int sID = -1;
        theScript = Ma.Gc.Scripts[idScript];
        if (theScript != null)
        {
            sID = -1;
            sNumber = -1;
            // sNumber starts at -1 and counts the pending scripts on the buttons, so sID ends up
            // as the zero-based rank of the selected script among them. With pending scripts A, B
            // and C, selecting C gives sID 2 and the arrow tA3. If no button holds idScript, sID
            // stays -1 and tA5 is used.
            for (int i = 0; i < 5; i++)
            {
                if (ScriptActorButtonArr[i].idScript > -1 && Ma.Gc.Scripts[ScriptActorButtonArr[i].idScript].sReady
                    && !Ma.Gc.Scripts[ScriptActorButtonArr[i].idScript].sReadyActors)
                {
                    sNumber++;
                }
                // The selected button is switched on and every other button off.
                if (ScriptActorButtonArr[i].idScript != idScript)
                {
                    ScriptActorButtonArr[i].botActive = false;
                    ScriptActorButtonArr[i].DoActive(false);
                }
                else
                {
                    ScriptActorButtonArr[i].botActive = true;
                    ScriptActorButtonArr[i].DoActive(true);
                    sID = sNumber;
                }
            }
            if (sID == 0)
            {
                tWindowArrows.sprite = tA1;
            }
            else if (sID == 1)
            {
                tWindowArrows.sprite = tA2;
            }
            else if (sID == 2)
            {
                tWindowArrows.sprite = tA3;
            }
            else if (sID == 3)
            {
                tWindowArrows.sprite = tA4;
            }
            else
            {
                tWindowArrows.sprite = tA5;
            }
            ShowAllGO();
            // Languages 0 and 1 put the role name into the label in upper case. Other languages
            // drop the placeholder and move the main role text to y 212.
            if (Ma.Gc.Lang == 0 || Ma.Gc.Lang == 1)
            {
                tMainRole.text = stringMain.Replace("%ROLE1%", Scriptomatic.CharByRole(theScript.sEra, theScript.sRole1).ToUpper());
                tSecondaryRole.text = stringSecondary.Replace("%ROLE2%", Scriptomatic.CharByRole(theScript.sEra, theScript.sRole2).ToUpper());
            }
            else
            {
                tMainRole.text = stringMain.Replace("%ROLE1%", string.Empty);
                tSecondaryRole.text = stringSecondary.Replace("%ROLE2%", string.Empty);
                tMainRole.transform.localPosition = new Vector3(tMainRole.transform.localPosition.x, 212f, tMainRole.transform.localPosition.z);
            }
            Movie mTempMovie = null;
            if (theScript.sPreSequel)
            {
                mTempMovie = Ma.Gc.Movies[theScript.sPreSequelMovieId]; 
                // On first display only, empty slots inherit the prequel movie's actors.
                // sActorsInit stays true afterwards, so a slot the player empties with RemoveActor
                // is not refilled on redraw.
                if (!theScript.sActorsInit)
                {
                    if (mTempMovie != null)
                    {
                        if (theScript.sActor1 == -1)
                        {
                            theScript.sActor1 = mTempMovie.sActor1;
                        }
                        if (theScript.sActor2 == -1)
                        {
                            theScript.sActor2 = mTempMovie.sActor2;
                        }
                    }
                    theScript.sActorsInit = true;
                }
            }
            
			// A portrait is shown only for an assigned actor. The matching AIHired id mirrors the
			// slot, with -1 for empty.
			if (theScript.sActor1 > -1)
            {
                portraitMain.gameObject.SetActive(true);
                portraitMainT.gameObject.SetActive(true);
                portraitMainAP.Draw(theScript.sActor1);
                AIHired1.actorId = theScript.sActor1;
            }
            else
            {
                portraitMain.gameObject.SetActive(false);
                AIHired1.actorId = -1;
            }

			if (theScript.sActor2 > -1)
            {
                portraitSecondary.gameObject.SetActive(true);
                portraitSecondaryT.gameObject.SetActive(true);
                portraitSecondaryAP.Draw(theScript.sActor2);
                AIHired2.actorId = theScript.sActor2;
            }
            else
            {
                portraitSecondary.gameObject.SetActive(false);
                AIHired2.actorId = -1;
            }

            // The accept button and price appear only when both roles are filled.
            if (theScript.sActor1 > -1 && theScript.sActor2 > -1) //hay 2 actores
            {
                AcceptButton.gameObject.SetActive(true);
                int iCostScript = Ma.Gc.Actors[theScript.sActor1].aSalary + Ma.Gc.Actors[theScript.sActor2].aSalary;
                // The bonus is a percentage and the discount is rounded up. For example, salaries
                // totalling 250 with a bonus of 5 give a discount of ceil(12.5) = 13, so the price
                // is 237; a bonus of 0 leaves the full sum.
                iCostScript = iCostScript - Mathf.CeilToInt(0.01f*iCostScript*Ma.Wo.GetBonusCostActor(Ma.HeroScript.pInt));
                tAmount.text = Ma.Gts.TheTxt[106, Ma.Gc.Lang] + " <color='#ffffff'>" + Ma.FormatGold(iCostScript) + "$</color>";
            }
            else
            {
                AcceptButton.gameObject.SetActive(false);
                tAmount.text = string.Empty;
            }
            if (theScript.sPreSequel)//es script de secuela y es el primero
            {
                if (mTempMovie!=null)
                {
                    SequelExplain.gameObject.SetActive(true);
                    SequelExplainTxt.text = Ma.Gts.TheTxt[577, Ma.Gc.Lang];
                    // The explanation names the prequel movie's original actors, whatever the
                    // slots currently hold.
                    SequelExplainTxt.text = SequelExplainTxt.text.Replace("%ACTOR1%",Ma.Gc.Actors[mTempMovie.sActor1].aTotalName);
                    SequelExplainTxt.text = SequelExplainTxt.text.Replace("%ACTOR2%", Ma.Gc.Actors[mTempMovie.sActor2].aTotalName);
                    RestoreBot.gameObject.SetActive(true);
                }
            }
            else
            {
                SequelExplain.gameObject.SetActive(false);
                RestoreBot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Walks the player's scripts in order and places each pending one on the next free button,
    /// reset to inactive. Pending scripts therefore fill a prefix of the array, which the counting
    /// in DoScript and the slot 1 checks rely on. Unused buttons are deactivated.
    /// </summary>
    void FillScripts()
    {
        int sID = 0;
        int max = Ma.HeroScript.pScripts.Count;
        Script thisScript;
        for (int i = 0; i < max; i++)
        {
            thisScript = Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]];
            if (thisScript.sReady && !thisScript.sReadyActors)
            {
                ScriptActorButtonArr[sID].SetScript(thisScript.sId);
                ScriptActorButtonArr[sID].botActive = false;
                ScriptActorButtonArr[sID].DoActive(false);
                sID++;
            }
        }//end for
        if (sID < 5)
        {
            for (int i = sID; i < 5; i++)
            {
                ScriptActorButtonArr[i].Deactivate();
            }
        }
    }

    public void ShowScreen()
    {
        if (screenEnabled)
        {
            return;
        }
        // The animator parameter is set before the pending check, so it changes even when the
        // screen does not open.
        Ma.HeroAnimator.SetInteger("Direction", 4);
        bool isRequired = false;
        for (int i = 0; i < Ma.HeroScript.pScripts.Count; i++)
        {
            if (Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sReady && !Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sReadyActors)
            {
                isRequired = true;
                break;
            }
        }
        // With nothing to cast, the screen stays closed and a speech bubble explains why.
        if (!isRequired)
        {
            SecurityChief = Ma.SecurityTransformArray[Ma.HeroScript.pInt];
            Ma.bocadillo.setText(Ma.Gts.TheTalks[7, Ma.Gc.Lang], 3f, SecurityChief, 15f, 25f, true);
            return;
        }
        FillScripts();
        // Blocks the hero, marks the screen as modal, shows the mask and pauses the game;
        // HideScreen undoes each of these.
        Ma.HeroScript.pBlocked = true;
        Ma.IsModalScreen = true;
        gameObject.SetActive(true);
        screenEnabled = true;
        Ma.ShowMask();
        Ma.SetFrameRate(-1);
        // The clone container is looked up by path once and then cached.
        if (parentActors == null)
        {
            parentActors = GameObject.Find("LayoutFloating/ScreenActors/ActorsHire").transform;
        }
        DoActors();
        // With only one pending script, it is selected automatically; otherwise the player picks
        // from the buttons.
        if (ScriptActorButtonArr[1].idScript == -1)
        {
            ScriptActorButtonArr[0].SelectThisOne();
        }
        Ma.SetPause(true, false, false);
    }

    public void HideScreen()
    {
        if (!screenEnabled)
        {
            return;
        }

        Ma.ActorTip.HideTip();

        RemoveActors();

        screenEnabled = false;
        Ma.HideMask();
        Ma.IsModalScreen = false;
        gameObject.SetActive(false);
        // Guarded because this also runs from Start.
        if (Ma.HeroScript != null)
        {
            Ma.HeroScript.pBlocked = false;
        }
        transform.position = new Vector3(oriScreenPositionX, transform.position.y, transform.position.z);
        Ma.SetPause(false, false, false);

    }

    /// <summary>
    /// Destroys the clones collected by tag in DoActors. GOActors keeps its references after the
    /// objects are destroyed.
    /// </summary>
    public void RemoveActors()
    {
        if (GOActors != null && GOActors.Length > 0)
        {
            foreach (GameObject G in GOActors)
            {
                Destroy(G);
            }
        }
    }

    /// <summary>
    /// A num of 1 clears the main role and any other value clears the secondary role; the screen is
    /// then redrawn.
    /// </summary>
    public void RemoveActor(int num)
    {
        if (num == 1)
        {
            portraitMainT.gameObject.SetActive(false);
            theScript.sActor1 = -1;
        }
        else
        {
            portraitSecondaryT.gameObject.SetActive(false);
            theScript.sActor2 = -1;
        }
        RefreshScript();
    }

    private GameObject[] GOActors;
    /// <summary>
    /// Builds one row of MaxAvailableActors clones after FillActors refreshes AvailableActors. Each
    /// clone shows an actor, locked when the actor's fame exceeds the player's fame plus bonus.
    /// Clones go under the parent of ActorsHire and are then collected by tag for RemoveActors.
    /// </summary>
    public void DoActors()
    {
        int poscount = 0;
        int filas = 1;
        int columnas = Ma.Gc.MaxAvailableActors;
        GameObject clone;
        bool isLeft = true;
        float xPos;
        float containerMovY = 134f;
        Ma.Ac.FillActors();
        for (int b = 0; b < filas; ++b)
        {
            for (int a = 0; a < columnas; ++a)
            {
                // Clones start at the screen's position, so their y offsets below are relative to
                // it.
                clone = Instantiate(thePrefab, transform.position, Quaternion.identity);
                AI = clone.GetComponent<ActorItem>();
                AI.pos = a;
                AI.Ma = Ma;
                AI.actorId = Ma.Gc.AvailableActors[a];
                AI.posArray = a;
                AI.Draw();
                if (Ma.Gc.Actors[AI.actorId].aFame > Ma.HeroScript.pFame + Ma.Wo.GetBonusFameActor(Ma.HeroScript.pInt))
                {
                    AI.FameLock();
                }
                else
                {
                    AI.FameUnlock();
                }
                clone.transform.parent = parentActors.parent;
                clone.name = "actor_" + (b * Ma.Gc.MaxAvailableActors + a);
                clone.tag = "ActorCloned";
                if (isLeft)
                {
                    xPos = -121.5f;
                }
                else
                {
                    xPos = 122.5f;
                }
                // Clones alternate between the left column at -121.5 and the right column at
                // 122.5, two per row. The y offset is 134 - 67 * floor(poscount / 2), so clones 0
                // and 1 sit at +134, clones 2 and 3 at +67, and clones 4 and 5 at 0.
                clone.transform.position = new Vector2(xPos, clone.transform.position.y + containerMovY - tam * Mathf.Floor(poscount * 0.5f));
                isLeft = !isLeft;
                poscount++;
            }//end for C
        }//end for F
        // FindGameObjectsWithTag returns only active objects, and it includes any other active
        // object carrying this tag.
        GOActors = GameObject.FindGameObjectsWithTag("ActorCloned");
        // Ends by hiding the window contents so that only the script selector is visible.
        HideAllGO();
    }
}
