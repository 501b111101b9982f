/*
 * Handles one action button on a worker's screen. A click on its collider either opens a genre
 * picker on the parent ScreenWorkerWorking or opens the shared confirm dialog with a cost and time
 * text for the chosen work. The button tags the dialog with "WorkerAction" and sets its own locked
 * flag. Update then waits for the dialog's answer, starting the work through Ma.Wo on status 1 and
 * resetting the dialog on any nonzero status. Hover and locked colours are applied to the "Bg"
 * child, whose starting colour is saved on wake-up.
 */
using UnityEngine;

public class WorkerAction : MonoBehaviour {
    
    public MainClass Ma;
    public int workerId;
    public int workType;
    private Vector2 mousePosition;
    /// <summary>
    /// True only for the button that opened the current confirm dialog, since every WorkerAction
    /// checks the same screen name; it keeps other buttons from acting on that answer.
    /// </summary>
    private bool locked;
    /// <summary>
    /// While true, hovering leaves the background in the locked red colour.
    /// </summary>
    private bool lockedColor;
    private string auxText;
    private ScreenWorkerWorking SWW;
    private TextMesh txt;
    private SpriteRenderer opbg;
    private SpriteRenderer icon;
    private ItemMouseOver MO;
    /// <summary>
    /// Starting colour of the "Bg" child, restored on mouse exit and on unlock.
    /// </summary>
    private Color Co; // No name conflict
    private Color CoLocked;

    void Awake () {
        // GETTED PARENT
        SWW = transform.parent.GetComponent<ScreenWorkerWorking>();
        CoLocked = (Color)new Color32(221,63,63,255);
        MO = GetComponent<ItemMouseOver>();
        // Children are matched by exact name; opbg, txt and icon stay null if no child has the
        // matching name.
        foreach (Transform child in transform)
        {
            if (child.name == "Bg") {
                opbg = child.GetComponent<SpriteRenderer>();
                Co = opbg.color;
            }else if (child.name == "Text") {
                txt = child.GetComponent<TextMesh>();
                txt.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
                txt.GetComponent<Renderer>().sortingOrder = 11;
            }else if (child.name == "Icon") {
                icon = child.GetComponent<SpriteRenderer>();
            }
        }
    }
    void Update(){
        // CONFIRM SCREEN WORKERS (NOT CONFIRM UPGRADE)
        if (Ma.IsConfirmScreen == false) {
            // NOT CONFIRM
            if (Input.GetMouseButtonDown(0)) {
                // The mouse position is converted with the UI camera so it is in the same world
                // space as this button's collider.
                mousePosition = Ma.UICamera.ScreenToWorldPoint(Input.mousePosition);
                if(GetComponent<Collider2D>().OverlapPoint(mousePosition)){
                    // Work types 2 and 30 need a genre first, so they open a picker instead of the
                    // dialog; every other type goes straight to confirmation with workAux 0.
                    if (workType == 2) {
                        SWW.showScriptScreen();
                    }else if (workType == 30) {
                        SWW.showPreSequelScreen();
                    }else{
                        // OPEN CONFIRM WORKING
                        ConfirmWork(workType,0);
                    }
                }
            }
        }else{
            // IT'S SHOWING THE SCREEN
            if (Ma.ConfirmScreenName == "WorkerAction" && locked) {
                // Status 1 is the accepting answer, and only then does the work start.
                if (Ma.Confirm.confirmStatus == 1){
                    locked = false;
                    // START WORKING
                    Ma.Wo.DoWorking(workerId,workType);
                    // Close the SWW downs with ESC, but not close when you are doing the first work
                    if (Ma.Gc.Workers[workerId].wWorking == 1){
                        Ma.S_WorkerWorking.HideScreen();
                    }
                }
                // Any nonzero status, accepting or not, clears the dialog status and releases the
                // lock, so each answer is handled once.
                if (Ma.Confirm.confirmStatus != 0){
                    Ma.Confirm.ResetStatus();
                    locked = false;
                }
            }
        }
    }
    void OnMouseEnter() {
        if (!lockedColor){
            opbg.color = Ma.Gc.Cblue;
        }
    }
    void OnMouseExit() {
        if (!lockedColor){
            opbg.color = Co;
        }
    }
    public void LockColor() {
        lockedColor = true;
        opbg.color = CoLocked;
    }
    public void UnlockColor() {
        lockedColor = false;
        opbg.color = Co;
    }
    public void SetIcon(Sprite spr) {
        icon.sprite = spr;
    }
    public void SetText(string text){
        txt.text = text;
    }
    public void SetMO(string text){
        MO.description = text;
    }
    /// <summary>
    /// For types 2 and 30, workAux is the genre index into the worker's skCat; the other work types
    /// do not read it.
    /// </summary>
    public void ConfirmWork(int workType,int workAux){
        locked = true;
        Ma.ConfirmScreenName = "WorkerAction";
        Ma.Confirm.Show();
        // SCRIPT
        if (workType == 2){
            // The chosen genre is written to the worker before the player answers, so it is
            // already set when DoWorking is later called.
            Ma.Gc.Workers[workerId].wWorkingScriptGenre = workAux;
            // The cost and time depends of the skills of the worker with the movie
            int tmpCost = Ma.Wo.CalcCostScript(Ma.Gc.Workers[workerId].skCat[workAux]);
            int tmpTime = Ma.Wo.CalcTimeScript(Ma.Gc.Workers[workerId].skCat[workAux]);
            auxText = Ma.Gts.TheTxt[73,Ma.Gc.Lang];
            auxText = auxText.Replace("%GENRE%",Ma.Gts.GetGenreTxt(workAux));
            auxText = auxText.Replace("%MON%",Ma.FormatGold(tmpCost));
            auxText = auxText.Replace("%TIME%",Ma.FormatTimeMin2Str(tmpTime));
        // SCRIPT PRE-SEQUEL
        }else if (workType == 30){
            Ma.Gc.Workers[workerId].wWorkingScriptGenre = workAux;
            // The cost and time depends of the skills of the worker with the movie
            int tmpCost = Ma.Wo.CalcCostScriptPreSequel(Ma.Gc.Workers[workerId].skCat[workAux]);
            int tmpTime = Ma.Wo.CalcTimeScript(Ma.Gc.Workers[workerId].skCat[workAux]);
            auxText = Ma.Gts.TheTxt[73,Ma.Gc.Lang];
            auxText = auxText.Replace("%GENRE%",Ma.Gts.GetGenreTxt(workAux));
            auxText = auxText.Replace("%MON%",Ma.FormatGold(tmpCost));
            auxText = auxText.Replace("%TIME%",Ma.FormatTimeMin2Str(tmpTime));
        // LEVEL UP
        }else if (workType == 1){
            auxText = Ma.Gts.TheTxt[27,Ma.Gc.Lang];
            // Level tables are indexed from zero: a worker at wLevel 1 reads CostWorkingLevelUp[0]
            // and TimeWorkingLevelUp[0].
            auxText = auxText.Replace("%MON%",Ma.FormatGold(Ma.Gc.CostWorkingLevelUp[Ma.Gc.Workers[workerId].wLevel-1]));
            auxText = auxText.Replace("%TIME%",Ma.FormatTimeMin2Str(Ma.Gc.TimeWorkingLevelUp[Ma.Gc.Workers[workerId].wLevel-1]));
            
        // PRE-PRODUCT ULTIMATE
        }else if (workType == 20){
            auxText = Ma.Gts.TheTxt[27,Ma.Gc.Lang]; 
            auxText = auxText.Replace("%MON%",Ma.FormatGold(Ma.Gc.CostWorkingUltimate));
            auxText = auxText.Replace("%TIME%",Ma.FormatTimeMin2Str(Ma.Gc.TimeWorkingUltimate));
            
        // MARKETING
        }else{
            auxText = Ma.Gts.TheTxt[27,Ma.Gc.Lang];
            // Types 3 to 17 map to Marketings[0] to Marketings[14]; for example, workType 5 uses
            // Marketings[2].
            if (workType >= 3 && workType <= 17){
                // If the focus marketing is available
                if (Ma.Mks.availableMarketing(workType-3)){
                    auxText = auxText.Replace("%MON%",Ma.FormatGold(Ma.Gc.Marketings[workType-3].maCost));
                    auxText = auxText.Replace("%TIME%",Ma.FormatTimeMin2Str(Ma.Gc.Marketings[workType-3].maTime));
                }else{
                    // The marketing is not available, CLOSE WIN
                    Ma.La.AlreadyOwned();
                    // The dialog is hidden and unlocked, but the text is still set below.
                    Ma.Confirm.Hide();
                    locked = false;
                }
            }else{
                // COST OF TRANSLATE
                auxText = auxText.Replace("%MON%",Ma.FormatGold(Ma.Gc.Workers[workerId].wSalary));
                auxText = auxText.Replace("%TIME%",Ma.FormatTimeMin2Str(Ma.Gc.TimeWorkingLevelUp[Ma.Gc.Workers[workerId].wLevel-1])); // Same time
            }
        }
        // SHOW TEXT OF CONFIRM WINDOW
        Ma.Confirm.SetText(auxText);
    }

}
