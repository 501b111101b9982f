/*
 * Shows a tooltip describing one fidelity item next to the mouse, and hands the item over to
 * FidelityDrag when a drag begins. ShowTip hides the movie and ad tips, then fills the title,
 * block count, explanation and sprites from Ma.Gc.Fidelitys, and Update repositions the tip
 * whenever the mouse moves. The public dragging flag is shared with FidelityDrag, which sets it in
 * Show and clears it in Hide. While it is true, ShowTip fills nothing and HideTip does nothing.
 */
using UnityEngine;

public class FidelityTip : MonoBehaviour {
    private TextSize Ts;
    public MainClass Ma;

    public bool dragging;

    //Sprites to fill
    private TextMesh theTitleTxt;
    private TextMesh theDescriptionTxt;
    private TextMesh theBlocksTxt;
    private TextMesh theExpireTxt;
    private TextMesh theGenreTxt;
    private TextMesh theCultTxt;
    private TextMesh theRatingTxt;
    private TextMesh theExplainTxt;

    private SpriteRenderer sprFace;
    private SpriteRenderer sprBlocks;
    private SpriteRenderer sprExpire;

    //Visibility
    private bool visible;
    private float dist;
    private Vector3 offsetTip;

    public int idF;

    private Vector3 screenPoint;
    private Vector3 mousePoint;
    
    //Movie tooltip
    private Transform myTransform;

    /// <summary>
    /// Every child goes on the ParrillaFilms layer at order 101, with the background at 100 behind
    /// it and the face background at 102 in front.
    /// </summary>
    void Awake(){
        //General visibility offset from the mouse position
        offsetTip = new Vector3(10f, 80f, 0f);

        foreach(Transform t in transform){
            t.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
            t.GetComponent<Renderer>().sortingOrder = 101;

            if(t.name == "TipBg"){
                t.GetComponent<Renderer>().sortingOrder = 100;
            }

            else if(t.name == "TipTitle"){
                theTitleTxt = t.GetComponent<TextMesh>();
            }
            else if(t.name == "TipDescription"){
                theDescriptionTxt = t.GetComponent<TextMesh>();
            }
            else if(t.name == "TipBlocks"){
                theBlocksTxt = t.GetComponent<TextMesh>();
            }
            else if(t.name == "TipExpire"){
                theExpireTxt = t.GetComponent<TextMesh>();
            }
            else if(t.name == "TipExplain"){
                theExplainTxt = t.GetComponent<TextMesh>();
            }
            else if(t.name == "SprFace"){
                sprFace = t.GetComponent<SpriteRenderer>();
            }
            else if(t.name == "SprFaceBg"){
                t.GetComponent<Renderer>().sortingOrder = 102;
            }
            else if(t.name == "SprBlocks"){
                sprBlocks = t.GetComponent<SpriteRenderer>();
            }
            else if(t.name == "SprExpire"){
                sprExpire = t.GetComponent<SpriteRenderer>();
            }
        }

        myTransform = transform;
    }

    void Start(){
        HideTip();
    }

    void Update(){
        // Position is only recomputed when the mouse has moved; ShowTip resets mousePoint to zero
        // so the next frame repositions the tip.
        if(Input.mousePosition != mousePoint){
            //Move with mouse
            PosTip();

            //Remember old mouse point
            mousePoint = Input.mousePosition;
        }
    }

    //Update tooltip position
    public void PosTip(){
        // The mouse point is shifted 440 pixels left and 10 up, using the depth saved by ShowTip.
        Vector3 mousePos = new Vector3(Input.mousePosition.x - 440f, Input.mousePosition.y + 10f, screenPoint.z);
        Vector3 m = Ma.UICamera.ScreenToWorldPoint(mousePos);

        if(!dragging){
            //Visibility offset
            myTransform.position = m + offsetTip;
        }
        else{
            myTransform.position = m;
        }

        //Modify position for tablet
        if(Ma.Gc.IsTablet){
            // On tablets the tip is pushed away from the pointer's half of the screen: on the
            // right half it moves left by TabletTipOffset plus 120, on the left half right by the
            // same amount, and in both cases 100 down.
            if(Input.mousePosition.x > Ma.scrW* 0.5f){
                myTransform.position += new Vector3(-Ma.Gc.TabletTipOffset - 120, -100, 0);
            }
            else {
                myTransform.position += new Vector3(+Ma.Gc.TabletTipOffset + 120, -100, 0);
            }
        }

        //Locked on the grid
        myTransform.position = new Vector3(Mathf.FloorToInt(myTransform.position.x), Mathf.FloorToInt(myTransform.position.y), Mathf.FloorToInt(myTransform.position.z));
    }

    public void ShowTip(int id){
        screenPoint = Ma.UICamera.WorldToScreenPoint(myTransform.position);
        mousePoint = Vector3.zero;

        Ma.MovieTip.HideTip();
        Ma.AdTip.HideTip();

        idF = id;

        // On a null entry the other tips are already hidden and idF already changed, but this tip
        // is left as it was.
        if(Ma.Gc.Fidelitys[idF] == null) return;

        if(!dragging){ //Someone is not draggin, what a pity
            Fidelity newF = Ma.Gc.Fidelitys[idF];

            //Global visibility
            visible = true;
            gameObject.SetActive(true);

            //Modify
            theTitleTxt.text = Ma.Gts.GetGenreTxt(newF.fTarget) + " <" + Ma.Gts.TheTxt[444, Ma.Gc.Lang] + ">";
            theDescriptionTxt.text = newF.fArgument;

            //Doing this I adjust the size of the description txt so it doesnt overlap
            Ts = new TextSize(theDescriptionTxt);
            Ts.FitToWidth(270);

            //Blocks left
            int blocksleft = newF.fBlocks - newF.fBlocksDone;
            if(blocksleft > 1){
                theBlocksTxt.text = Ma.Gts.TheTxt[401, Ma.Gc.Lang].Replace("%NUM%", blocksleft.ToString());
            }
            else{
                theBlocksTxt.text = Ma.Gts.TheTxt[402, Ma.Gc.Lang];
            }

            //Explain fidelity
            theExpireTxt.text = Ma.Gts.TheTxt[400, Ma.Gc.Lang].ToUpper();
            theExpireTxt.color = Ma.Mo.getColorFreshness(0f, 5f);

            string theDescription = Ma.Gts.TheTxt[445, Ma.Gc.Lang];
            theDescription = theDescription.Replace("%BONUS%", newF.fBonus.ToString());
            theDescription = theDescription.Replace("%GENRE%", Ma.Gts.GetGenreTxt(newF.fTarget));
            theDescription = theDescription.Replace("%AUDIENCE%", Ma.Gts.Text4Audience(Ma.FIs.getAudienceFromFidelity(newF.fTarget)));
            // Angle brackets in the explanation become apostrophes, while the title keeps them
            // around text 444.
            theDescription = theDescription.Replace("<", "'");
            theDescription = theDescription.Replace(">", "'");

            theExplainTxt.text = theDescription;

            //Change text size if necessary to fit the box
            Ts = new TextSize(theExplainTxt);
            Ts.FitToWidth(220);

            //Change sprite by fidelity audience
            sprFace.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.FIs.getAudienceFromFidelity(newF.fTarget)]);

            //Change blocks sprites
            sprBlocks.sprite = Ma.resourcesClass.GetParrillaByName("blocks" + (newF.fBlocks - newF.fBlocksDone));

            //Change fidelity color
            sprExpire.sprite = Ma.resourcesClass.GetParrillaByName("parrillaExpire0");
        }
    }

    public void HideTip(){
        if(!dragging){
            //Global visibility
            visible = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the flag here as well as in FidelityDrag.Hide, which only clears it when the marker
    /// is enabled.
    /// </summary>
    public void StopDrag(){
        dragging = false;
        Ma.fidelityDrag.Hide();
    }

    /// <summary>
    /// The tip is deactivated directly because HideTip refuses to act once dragging is true;
    /// FidelityDrag then shows the id from the last ShowTip.
    /// </summary>
    public void Drag(){
        if(!dragging){
            dragging = true;
        }
        gameObject.SetActive(false);
        Ma.fidelityDrag.Show(idF);
    }
}
