using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#if UNITY_5
using UnityEngine.EventSystems;
#endif
using System;

public class ScreenWinLose : MonoBehaviour {
	
	public MainClass Ma;
	private TextMesh textResult;
	private TextMesh textResultSub;
	private TextMesh textD1;
	private TextMesh textD2;
	private TextMesh textD3;
	private TextMesh textScore;
	
	private TextSize TSResult;
	
	private Renderer textResultRenderer;
	
	private Transform BgWin;
	private Transform BgLose;
	private Transform BgEndless;
	private Transform Face;
	
	private Transform BotMenu;
	private Transform BotEndless;
	private MenuOption BotMenuOption;
	private MenuOption BotEndlessOption;
	
	
	private SpriteRenderer FaceSPR;
	
	private bool win;
	private bool endless;
	
	private bool screenEnabled = true;
	
	private string colWin = "#7AC45B";
	private string colsubWin = "#618f4e";
	
	private string colLose = "#d62c26";
	private string colsubLose = "#a01813";
	
	private string colEndless = "#5597BB";
	private string colsubEndless = "#3F7C9D";


	void Awake (){
		
		foreach (Transform child in transform) {
						
			child.GetComponent<Renderer>().sortingOrder=23;
			child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			
			if (child.name=="TxtResult") {
				textResult = child.GetComponent<TextMesh>();
				textResultRenderer = child.GetComponent<Renderer>();
				
			} else if (child.name=="TxtResultSub") {
				textResultSub = child.GetComponent<TextMesh>();
				TSResult = new TextSize(textResultSub);
				
			} else if (child.name=="TxtDescription1") {
				textD1 = child.GetComponent<TextMesh>();
			} else if (child.name=="TxtDescription2") {
				textD2 = child.GetComponent<TextMesh>();
			} else if (child.name=="TxtDescription3") {
				textD3 = child.GetComponent<TextMesh>();
			} else if (child.name=="TxtScore") {
				textScore = child.GetComponent<TextMesh>();
			} else if (child.name=="BgWin") {
				BgWin = child;
			} else if (child.name=="BgLose") {
				BgLose = child;
			} else if (child.name=="BgEndless") {
				BgEndless = child;
				
			} else if (child.name=="Face") {
				Face = child;
				Face.GetComponent<Renderer>().sortingOrder=25;
				FaceSPR = child.GetComponent<SpriteRenderer>();
				
			} else if (child.name=="BotMenu"){
				BotMenu = child;
				BotMenuOption = BotMenu.GetComponent<MenuOption>();
			} else if (child.name=="BotEndless"){
				BotEndless = child;
				BotEndlessOption = BotEndless.GetComponent<MenuOption>();
			}
			
		}
		
	}
	
	
	void Start () {
		
		BotMenuOption.InitManual(Ma.Gts.TheTxt[364,Ma.Gc.Lang],"restart");
		BotEndlessOption.InitManual(Ma.Gts.TheMenuTxt[41,Ma.Gc.Lang],"goendless");
		
		HideScreen();
		
	}
	
	
	private void SetTexts (){
		
		string tempText, colText, subColText;
		
		float finalscore;
		int score;
		
		float BestAdScore = 0;
		float BestQuestScore = 0;
		float BestRatingScore = 0;
		
		float TimeMulty = 0;
		
		float mul = 0f;
		
		if (win){
			colText=colWin;
			subColText=colsubWin;
		} else if (endless){
			colText=colEndless;
			subColText=colsubEndless;
		} else {
			colText=colLose;
			subColText=colsubLose;
		}
		
		tempText = Ma.Gts.TheTxt[355,Ma.Gc.Lang].Replace ("%COL%",colText);
		tempText = tempText.Replace ("%COLSUB%",subColText);
		
		if (Ma.HeroScript.bestMovie > -1){
			tempText = tempText.Replace ("%TITLE%",Ma.Gc.Movies[Ma.HeroScript.bestMovie].mName.ToUpper());
			tempText = tempText.Replace ("%NUM%",Ma.FormatGold(Ma.HeroScript.bestAudience));
			mul = Ma.HeroScript.bestAudience;
		} else {
			tempText = tempText.Replace ("%TITLE%","---");
			tempText = tempText.Replace ("%NUM%","0");
		}
		
		textD1.text = tempText;
		
		
		tempText = Ma.Gts.TheTxt[356,Ma.Gc.Lang].Replace ("%COL%",colText);
		tempText = tempText.Replace ("%COLSUB%",subColText);
		
		if (Ma.HeroScript.bestProducedMovie > -1){
			tempText = tempText.Replace ("%TITLE%",Ma.Gc.Movies[Ma.HeroScript.bestProducedMovie].mName.ToUpper());
			tempText = tempText.Replace ("%NUM%",Ma.HeroScript.bestProducedRating.ToString());
		} else {
			tempText = tempText.Replace ("%TITLE%","---");
			tempText = tempText.Replace ("%NUM%","0.0");
		}
		
		textD2.text = tempText;
		
		
		//Funds and Impress
		int LandProps = 0;
		for (int p=0;p<Ma.Gc.Players[Ma.HeroScript.pInt].pMovies.Count;p++){
			LandProps += Ma.Mo.calcResell(Ma.Gc.Players[Ma.HeroScript.pInt].pMovies[p]);
		}
		int moneyNow = Ma.HeroScript.pMoney;
		int impress = moneyNow + LandProps;
		
		tempText = Ma.Gts.TheTxt[357,Ma.Gc.Lang].Replace ("%COL%",colText);
		tempText = tempText.Replace ("%COLSUB%",subColText);
		tempText = tempText.Replace ("%TITLE%",Ma.FormatGold(impress)+"$");
		tempText = tempText.Replace ("%NUM%",Ma.FormatGold(moneyNow)+"$");
		
		textD3.text = tempText;
		
		
		
		BestAdScore = Ma.HeroScript.bestAdMoney;
		BestQuestScore = Ma.HeroScript.bestQuestMoney;
		BestRatingScore = Ma.HeroScript.bestProducedRating;
		
		//TIME WIN BONUS
		
		if (win){
			TimeMulty = 2.0f + (21 - Ma.Gt.tDay)*0.1f;
		} else {
			TimeMulty = 1f;
		}
		if (TimeMulty>3){
			TimeMulty=3;
		} else if (TimeMulty<1){
			TimeMulty=1;
		}
		
		//SCORE OPTIMIZATION
		
		if (BestAdScore > 2000000f) BestAdScore = 2000000f;
		if (BestQuestScore > 2000000f) BestQuestScore = 2000000f;
		if (BestRatingScore < 5f) BestRatingScore = 5f;
		else if (BestRatingScore > 10f) BestRatingScore = 10f;
		if (mul > Ma.Au.AudiMax) mul = Ma.Au.AudiMax;
		if (impress > 40000000) impress = 40000000;
		if (Ma.Gc.GameDificulty > 2) Ma.Gc.GameDificulty = 2;
		
		//END SCORE OPTIMIZATION
		
		float IntScore = mul + impress + BestAdScore + BestQuestScore;
		
		finalscore = IntScore * 0.000175f * (BestRatingScore/5f) * (Ma.Gc.GameDificulty+1) * TimeMulty;
		score = Mathf.RoundToInt(finalscore);
		
		if (mul == 0) score=0;
		
		if (score<10) {
			score = UnityEngine.Random.Range(1,11);
		}
		
		tempText = Ma.Gts.TheTxt[358,Ma.Gc.Lang].Replace ("%COL%",colText);
		tempText = tempText.Replace ("%TITLE%",score.ToString());
		
		textScore.text = tempText;
		
		Face.transform.localPosition = new Vector3(
			textResultRenderer.bounds.size.x * -0.5f - 25.5f,
			textResult.transform.localPosition.y - 14.5f,
			1
		);
		
		FaceSPR.sprite = Ma.resourcesClass.GetScreenByName ("miniFace"+Ma.HeroScript.pInt);
		
		//Non Endless score
		if (!Ma.Gc.EndlessMode){
			Ma.STEAM.UploadScore(score);
		}
		
		
	}
	
	
	public void Win (){
		
		BgWin.gameObject.SetActive(true);
		BgLose.gameObject.SetActive(false);
		BgEndless.gameObject.SetActive(false);
		
		textResult.text = Ma.Gts.TheTxt[353,Ma.Gc.Lang];
		textResultSub.text = Ma.Gts.TheTxt[359,Ma.Gc.Lang].Replace ("%CHANNEL%",Ma.HeroScript.pChannelName);
		TSResult.FitToWidth(440);
		
		win=true;
		
		Ma.STEAM.UnlockAchievement(25);
		if (Ma.Gc.GameDificulty == 2){
			Ma.STEAM.UnlockAchievement(26);
			if (Ma.HeroScript.pInt == 2){
				Ma.STEAM.UnlockAchievement(27);
			}
		}
		
		ShowScreen();
		
	}
	
	
	public void Lose (int condition, int winner){
		
		BgWin.gameObject.SetActive(false);
		BgLose.gameObject.SetActive(true);
		BgEndless.gameObject.SetActive(false);
		
		//QUIT, FREE, WINNER
		string cond;
		
		textResult.text = Ma.Gts.TheTxt[354,Ma.Gc.Lang];
		
		if (condition == 0){
			cond = Ma.Gts.TheTxt[360,Ma.Gc.Lang];
		} else if (condition == 1){
			cond = Ma.Gts.TheTxt[361,Ma.Gc.Lang];
		} else {
			cond = Ma.Gts.TheTxt[362,Ma.Gc.Lang].Replace ("%WINNER%",Ma.Gc.Players[winner].pChannelName);
		}
		cond = cond +" "+ Ma.Gts.TheTxt[363,Ma.Gc.Lang];
		
		textResultSub.text = cond.Replace ("%CHANNEL%",Ma.HeroScript.pChannelName);
		TSResult.FitToWidth(420);
		
		win=false;
		
		ShowScreen();
		
	}
	
	
	public void EndlessResign () {
		
		BgWin.gameObject.SetActive(false);
		BgLose.gameObject.SetActive(false);
		BgEndless.gameObject.SetActive(true);
		
		textResult.text = Ma.Gts.TheTxt[439,Ma.Gc.Lang];
		textResultSub.text = Ma.Gts.TheTxt[363,Ma.Gc.Lang].Replace ("%CHANNEL%",Ma.HeroScript.pChannelName);
		TSResult.FitToWidth(420);
		
		endless = true;
		
		//Without finish endless mode we cannot save results anymore
		GameControl.control.RemoveAutoSave();
		
		ShowScreen();
		
	}
	
	
	public void ShowScreen(){
		
		if (screenEnabled) return;
		
		GameControl.control.RemoveSave();
		
		Ma.IsWinLoseScreen=true;
		
		Ma.HeroScript.pBlocked = true;
		Ma.HeroAnimator.SetInteger("Direction", 4);
		
		gameObject.SetActive (true);
		screenEnabled = true;
		
		Ma.HideModal();
		Ma.bocadillo.hideBocadillo();
		
		//Clean elevator sfx
		Ma.Sounds.ElevatorStopNow();
		
		Ma.ShowMask();
		Ma.LaT.HideLayout();
		Ma.La.HideWarning();
		
		Ma.gameFinished=true;
		
		SetTexts();
		
		BotMenu.gameObject.SetActive(true);
		if (!endless){
			BotEndless.gameObject.SetActive(true);
		} else {
			BotEndless.gameObject.SetActive(false);
		}
		
		Ma.Sounds.SoundWinLose();
		
		Ma.SetPause(true,true,false);
		
	}
	
	
	public void HideScreen (){
		
		if (!screenEnabled) return;
		
		Ma.IsWinLoseScreen=false;
		screenEnabled = false;
		Ma.HideMask();
		
		//HACK!!!
		Ma.IsModalScreen=false;
		
		if (Ma.HeroScript!=null && Ma.HeroScript.pBlocked){
			Ma.HeroScript.pBlocked=false;
		}
		
		gameObject.SetActive (false);
	}
	
	
}
