/*
 * Displays a tooltip for one entry of Ma.Gc.Movies near the mouse, and shares drag state with
 * MovieDrag through the public dragging flag. While dragging is true, ShowTip only records the id
 * and HideTip does nothing. Drag hides the tip and passes the id to MovieDrag.Show. StopDrag
 * clears the flag, restores the background colour and hides both objects. Update moves the tip
 * only when the mouse has moved.
 */
using UnityEngine;

public class MovieTip : MonoBehaviour {

	private TextSize Ts, TsTitle;
	public MainClass Ma;
	public bool dragging=false;

	private TextMesh theTitleTxt, theGenreTxt, theDescriptionTxt, theRatingTxt,
						theBlocksTxt, theFreshnessTxt,theFreshnessExplTxt;
	private SpriteRenderer theBlocks, sprFreshness, sprRating, sprIcon, sprPoster;
	private Transform theBg;
	private bool visible;

	private Color originalColor;

	public int idMovie;

	private Vector3 screenPoint, mousePoint;
	private Transform myTransform;
	
	void Awake(){
		// Children are matched by exact name and all get the same sorting layer; the background
		// sits at order 100, most content at 101 and the text overlays at 103.
		foreach (Transform c in this.transform) {
			c.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			if(c.name=="TipBg"){
				c.GetComponent<Renderer>().sortingOrder=100;
				theBg=c;
			}else if(c.name=="TipTitle"){
				theTitleTxt=c.GetComponent<TextMesh>();
				TsTitle = new TextSize(theTitleTxt);
				c.GetComponent<Renderer>().sortingOrder=101;
			}else if(c.name=="TipGenre"){
				theGenreTxt=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}else if(c.name=="TipDescription"){
				theDescriptionTxt=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}else if(c.name=="TipRating"){
				theRatingTxt=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=103;
			}else if(c.name=="TipTxtRating"){
				c.GetComponent<Renderer>().sortingOrder=103;
			}else if(c.name=="TipBlocks"){
				theBlocks=c.GetComponent<SpriteRenderer>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}else if(c.name=="SprFreshness"){
				sprFreshness=c.GetComponent<SpriteRenderer>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}else if(c.name=="SprRating"){
				sprRating=c.GetComponent<SpriteRenderer>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}else if(c.name=="SprIcon"){
				sprIcon=c.GetComponent<SpriteRenderer>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}else if(c.name=="TipTxtBlocks"){
				theBlocksTxt=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=103;
			}else if(c.name=="TipTxtFreshness"){
				theFreshnessTxt=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=103;
			}else if(c.name=="TipTxtFreshnessExpl"){
				theFreshnessExplTxt=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=103;
			}else if(c.name=="Poster"){
				sprPoster=c.GetComponent<SpriteRenderer>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}

		}

		// Saved so StopDrag can put the background colour back.
		originalColor=theBg.GetComponent<Renderer>().material.color;
		myTransform=this.transform;
	}

	void Start () {
		HideTip();
	}

	void Update () {
		// Repositioning is skipped on frames where the mouse has not moved; ShowTip resets
		// mousePoint to zero so the next frame repositions.
		if(Input.mousePosition!=mousePoint){
			PosTip();
			mousePoint=Input.mousePosition;
		}
	}

	public void PosTip(){
		// Offsets the cursor by -150 and +110 pixels, using the z stored by ShowTip as depth.
		Vector3 point = new Vector3(Input.mousePosition.x-150, Input.mousePosition.y+110,screenPoint.z);
		Vector3 newPos = Ma.UICamera.ScreenToWorldPoint(point);
		// When not dragging, the tip sits a further 10 units right and 80 up; while dragging, the
		// raw offset is used.
		if(!dragging){
			myTransform.position=newPos+new Vector3(10f,80f,0);
		}else{
			myTransform.position=newPos;
		}

		if(Ma.Gc.IsTablet){
			// On tablets the tip is pushed 100 units down and sideways toward the screen centre:
			// left when the pointer is in the right half, right otherwise.
			if( Input.mousePosition.x > Ma.scrW*0.5f){
				myTransform.position+=new Vector3(-Ma.Gc.TabletTipOffset-120,-100,0);
			}else{
				myTransform.position+=new Vector3(Ma.Gc.TabletTipOffset+120,-100,0);
			}
		}

		// Floors all three coordinates to whole units.
		myTransform.position=new Vector3(Mathf.FloorToInt(myTransform.position.x),Mathf.FloorToInt(myTransform.position.y),Mathf.FloorToInt(myTransform.position.z));
	}

	public void ShowTip(int id){
		screenPoint= Ma.UICamera.WorldToScreenPoint(myTransform.position);
		mousePoint=new Vector3(0,0,0);

		// Hides the other two tips so only this one shows.
		Ma.AdTip.HideTip();
		Ma.FidelityTip.HideTip();

		this.idMovie=id;
		// While dragging, only idMovie is updated, so a later Drag uses it; nothing is drawn.
		if(!dragging){
			visible=true;
			this.gameObject.SetActive(true);
			Movie mo = Ma.Gc.Movies[idMovie];

			theTitleTxt.text=Ma.CutTxt(mo.mName.ToUpper(),36);
			if(mo.mEventMovie){
				theGenreTxt.text=Ma.Gts.TheTxt[337, Ma.Gc.Lang];
			}else{
				theGenreTxt.text=Ma.Gts.GetGenreTxt(mo.mGenre);
			}


			if(mo.mType==2){ //Tvserie
				// TV series get a bracketed episode count, with the first two characters of text
				// 209 followed by a dot.
				theGenreTxt.text+=" <" + Ma.Gts.TheTxt[113, Ma.Gc.Lang] + " " + mo.mEpisodes + " " + Ma.Gts.TheTxt[209, Ma.Gc.Lang].Substring(0,2) + ".>";
			}
			theGenreTxt.text+="\n"+mo.mYear;

			// Only an mCult of exactly 1 adds the label for subcategory -1; an mSpecial above zero
			// adds its own subcategory label.
			if(mo.mCult==1){	//Cine cultero?
				theGenreTxt.text+=" " + Ma.Mo.GetSubCategoryColorString(-1,false,true,false);
			}
			if(mo.mSpecial>0){ //Pelicula que inluye categoria especial?
				theGenreTxt.text+=" " + Ma.Mo.GetSubCategoryColorString(mo.mSpecial,false,true,false);
			}
			if(mo.mByplayer){ //es de jugador?
				theGenreTxt.text+=" <" + Ma.Gts.TheTxt[203, Ma.Gc.Lang] + ">";
			}

			//DESCRIPCION
			bool noDesc=false;
			string argument=string.Empty;

			// There are three cases. Non-player movies use mArgument, and only here does an empty
			// one set noDesc. Player movies that are not events fill template 576 for numeral 1,
			// or template 575 for a sequel. Player event movies use mArgument unchanged.
			if( !mo.mByplayer ){
				argument=mo.mArgument;
				if( argument==string.Empty){
					noDesc=true;
				}
			}else if (!mo.mEventMovie){
				//DESCRIPCIÓN PELICULAS AUTOGENERADAS
				if(mo.mNumeral==1){
					argument=Ma.Gts.TheTxt[576, Ma.Gc.Lang];
				}else{
					argument=Ma.Gts.TheTxt[575, Ma.Gc.Lang];
					// For sequels the name is read from mPreSequelMovieId.
					argument=argument.Replace("%MOVORI%",Ma.Gc.Movies[mo.mPreSequelMovieId].mName);
				}
				argument=argument.Replace("%MOVTYPE%",Ma.Mo.GetProductionTypeText(mo.mProductionType,mo.mPreSequel));
				// A placeholder whose id is -1 is left in the text unreplaced.
				if(mo.sActor1>-1){
					argument=argument.Replace("%ACTOR1%",Ma.Gc.Actors[mo.sActor1].aTotalName);
				}
				if(mo.sActor2>-1){
					argument=argument.Replace("%ACTOR2%",Ma.Gc.Actors[mo.sActor2].aTotalName);
				}
				if(mo.mByplayerId>-1){
					argument=argument.Replace("%PLAYER%",Ma.Gc.Players[mo.mByplayerId].pName);
				}
			}else{
				argument=mo.mArgument;
			}


			// With no description, the title size is 200 and it is shrunk to fit 256 units.
			// Otherwise the title size is 100, and the description is cut to 110 characters,
			// upper-cased and passed through StringWithDot.
			if(noDesc){	//no hay argumento
				theDescriptionTxt.text=string.Empty;
				theTitleTxt.fontSize=200;
				TsTitle.FitToWidth(256f);
			}else{
				theTitleTxt.fontSize=100;
				theDescriptionTxt.text=Ma.CutTxt(argument,110).ToUpper();
				theDescriptionTxt.text=Ma.StringWithDot(theDescriptionTxt.text);
			}
			// A new TextSize is built on every show to fit the description to 270 units.
			Ts = new TextSize(theDescriptionTxt);
			Ts.FitToWidth(270f);

			if(mo.mRating>0){
				// Formats with one decimal and drops a trailing ".0", so 7.0 shows as "7" and 6.8
				// stays "6.8"; a rating of zero or below shows "--".
				string rat=mo.mRating.ToString("F1");
				if( rat.Substring(rat.Length-2)==".0"){
					theRatingTxt.text=rat.Substring(0,rat.Length-2);
				}else{
					theRatingTxt.text=rat;
				}
			}else{
				theRatingTxt.text="--";
			}

			//FRESHNESS
			sprFreshness.sprite = Ma.resourcesClass.GetParrillaByName( Ma.Mo.getSpriteFreshness(mo.mFresh) ); 
			sprRating.color=Ma.Scs.getQualityColor(mo.mRating);
			if(!mo.mEventMovie){
				// The icon name is built from the genre number, so genre 3 gives "icoCat3"; event
				// movies use "icoCatLive".
				sprIcon.sprite=Ma.resourcesClass.GetScreenByName("icoCat"+mo.mGenre);
			}else{
				sprIcon.sprite=Ma.resourcesClass.GetScreenByName("icoCatLive");
			}
			theBlocks.sprite=Ma.resourcesClass.GetParrillaByName("blocks"+mo.mBlocks);
			// Text 39 is used for more than one block, and text 38 for one or fewer.
			if(mo.mBlocks>1){
				theBlocksTxt.text=mo.mBlocks+" "+Ma.Gts.TheTxt[39, Ma.Gc.Lang];
			}else{
				theBlocksTxt.text=mo.mBlocks+" "+Ma.Gts.TheTxt[38, Ma.Gc.Lang];
			}

			theFreshnessTxt.text=Ma.Gts.TheTxt[206, Ma.Gc.Lang]+": "+mo.mFresh+"% (*)";
			theFreshnessTxt.color=Ma.Mo.getColorFreshness(mo.mFresh,Ma.Gc.MaxFreshness);
			theFreshnessExplTxt.text=Ma.Gts.TheTxt[405, Ma.Gc.Lang].Replace("%NUM%",mo.mFresh.ToString());


			//posters
			Ma.Mods.GetAddonsImage(mo.mImagePoster,1);
			// The poster shows only if mImagePoster is a key of ModSpritesMoviesPosters after
			// GetAddonsImage runs; otherwise its object is hidden.
			if( Ma.Gc.ModSpritesMoviesPosters.ContainsKey( mo.mImagePoster ) ){
				sprPoster.sprite = Ma.Gc.ModSpritesMoviesPosters[mo.mImagePoster];
				sprPoster.gameObject.SetActive(true);
			}else{
				sprPoster.gameObject.SetActive(false);
			}
		}
	}

	public void HideTip(){
		// Does nothing while dragging; StopDrag clears the flag first so its own HideTip call
		// takes effect.
		if(!dragging){
			visible=false;
			this.gameObject.SetActive(false);
		}
	}

	public void StopDrag(){
		this.dragging=false;
		theBg.GetComponent<Renderer>().material.color=originalColor;
		// Order matters: dragging is cleared before Ma.MovieTip.HideTip so that call is not
		// skipped.
		Ma.movieDrag.Hide();
		Ma.MovieTip.HideTip();
	}
	public void Drag(){
		if(!dragging){
			dragging=true;
		}
		// Deactivates directly, bypassing HideTip's dragging check. MovieDrag.Show then gets the
		// id last passed to ShowTip, and it ignores negative ids.
		this.gameObject.SetActive(false);
		Ma.movieDrag.Show(idMovie);
	}
}
