/*
 * Shows one email from the current player's list in a modal overlay and lets the player answer it.
 * Awake finds the named child texts and button groups and puts them on the FloatLayout sorting
 * layer, and Start hides the screen. Callers open it with ShowScreen and then SetEmail, which
 * redraws everything from the Email record: the sender portrait, the quest or production panel,
 * and which button group is shown. The answer handlers write the choice back onto the Email and
 * redraw. The fields Em and theId hold the email last drawn, and DoAction, DeleteEmail and
 * ShowAwards act on it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Linq;

public class ScreenEmail : MonoBehaviour
{		
	public MainClass Ma;
	private SpriteRenderer Bg;
	private SpriteRenderer PortraitBg;
	private SpriteRenderer PortraitImage;
	private TextMesh emSender;
	private TextMesh emDate;		
	private TextMesh emBody;
	private TextMesh emAnswer;
	private TextMesh emQuest;
	private TextMesh emQuestReward;
	private TextMesh emProd1;
	private TextMesh emProd1Score;
	private TextMesh emProd2;
	private TextMesh emProd2Score;
	private TextMesh emProdRating;
	private TextSize TsB;
	private TextSize TsQ;
	private Transform emBots;
	private Transform emBotsSingle;
	private Transform emDelete;
	private Transform emBotsEvent;
	private Transform emProduction;
	private Email Em;
	private Sprite BgPlain;
	public Sprite BgQuest; 
	public GameObject thePrefab;
	public GameObject theActorPrefab;
	private int theId;
	
	/// <summary>
	/// Starts true so that the HideScreen call in Start gets past its guard and really hides the
	/// screen; ShowScreen does nothing while this is true.
	/// </summary>
	public bool screenEnabled=true;
	/// <summary>
	/// Width passed to TextSize.FitToWidth for the body text. Quest text uses 20 less and
	/// production summaries use 100 less. ShowScreen lowers it to 380 when Lang is 6, and nothing
	/// here sets it back.
	/// </summary>
	private int TamText = 444;
	
	
	/// <summary>
	/// Children that have a renderer go on FloatLayout at order 41 and are then matched by exact
	/// name. Children without a renderer are group containers, and their own children get the layer
	/// instead. If a named child is absent, its field stays null.
	/// </summary>
	void Awake(){
		Bg = GetComponent<SpriteRenderer>();
		// Keeps the prefab's starting sprite so SetEmail can switch back from BgQuest for ordinary
		// emails.
		BgPlain = Bg.sprite;
		
		foreach (Transform child in transform) {			
			
			if(child.GetComponent<Renderer>()!=null)
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder = 41;
				
				if (child.name == "Sender") {
					emSender=child.GetComponent<TextMesh>();
				}
				else if (child.name == "Date") {
					emDate=child.GetComponent<TextMesh>();
				}
				else if (child.name == "Body") {
					emBody=child.GetComponent<TextMesh>();
					TsB = new TextSize(emBody);
				}
				else if (child.name == "Answer") {
					emAnswer=child.GetComponent<TextMesh>();
				}
				else if (child.name == "Quest") {
					emQuest=child.GetComponent<TextMesh>();
					TsQ = new TextSize(emQuest);
				}
				else if (child.name == "QuestReward") {
					emQuestReward=child.GetComponent<TextMesh>();
				}
				else if (child.name == "EmailExit") {
					// Puts the exit button at order 10, below the email text.
					child.GetComponent<Renderer>().sortingOrder = 10;
				}
				else if (child.name == "PortraitImage") {
					PortraitImage=child.GetComponent<SpriteRenderer>();
					// Order 42 draws the portrait above its background, which keeps order 41.
					child.GetComponent<Renderer>().sortingOrder = 42;
				}
				else if (child.name == "PortraitBg") {
					PortraitBg=child.GetComponent<SpriteRenderer>();									
				}
				else if (child.name == "Delete") {
					emDelete=child;									
				}				
				
			}
			else {
				
				if (child.name == "Production") {
					emProduction=child;
					// Production children draw text at 41 and the "Bloc" backdrop at 40, behind
					// it.
					foreach (Transform child_1 in child) {
						child_1.GetComponent<Renderer>().sortingLayerName="FloatLayout";
						child_1.GetComponent<Renderer>().sortingOrder = 41;						
						if (child_1.name == "Prod1") {
							emProd1=child_1.GetComponent<TextMesh>();
						}
						else if (child_1.name == "Prod1Score") {
							emProd1Score=child_1.GetComponent<TextMesh>();
						}
						else if (child_1.name == "Prod2") {
							emProd2=child_1.GetComponent<TextMesh>();
						}
						else if (child_1.name == "Prod2Score") {
							emProd2Score=child_1.GetComponent<TextMesh>();
						}
						else if (child_1.name == "Prod3") {							
						}
						else if (child_1.name == "Rating") {
							emProdRating=child_1.GetComponent<TextMesh>();
						}
						else if (child_1.name == "Bloc") {
							child_1.GetComponent<Renderer>().sortingOrder = 40;
						}
					}
				}
				else if (child.name == "Bots") {
					emBots=child;
					// Labels go at 42, button sprites at 41 and the "Bg" backing at 40, so each
					// label sits over its button and the button over the backing. BotsAwards and
					// BotsEvent follow the same layering.
					foreach (Transform child_1 in child) {
						child_1.GetComponent<Renderer>().sortingLayerName="FloatLayout";
						child_1.GetComponent<Renderer>().sortingOrder = 42;
						if (child_1.name == "BotYesTxt") {
						}
						else if (child_1.name == "BotYes") {
							child_1.GetComponent<Renderer>().sortingOrder = 41;
						}
						else if (child_1.name == "BotNoTxt") {
						}
						else if (child_1.name == "BotNo") {
							child_1.GetComponent<Renderer>().sortingOrder = 41;
						}
						else if (child_1.name == "Bg") {
							child_1.GetComponent<Renderer>().sortingOrder = 40;
						}
					}
				}
				else if (child.name == "BotsAwards") {
					emBotsSingle=child;
					foreach (Transform child_1 in child) {
						child_1.GetComponent<Renderer>().sortingLayerName="FloatLayout";
						child_1.GetComponent<Renderer>().sortingOrder = 42;
						if (child_1.name == "BotAwardsTxt") {
						}
						else if (child_1.name == "BotAwards") {
							child_1.GetComponent<Renderer>().sortingOrder = 41;
						}
						else if (child_1.name == "Bg") {
							child_1.GetComponent<Renderer>().sortingOrder = 40;
						}
					}
				}
				else if (child.name == "BotsEvent") {
					emBotsEvent=child;
					foreach (Transform child_1 in child) {
						child_1.GetComponent<Renderer>().sortingLayerName="FloatLayout";
						child_1.GetComponent<Renderer>().sortingOrder = 42;
						if (child_1.name == "BotOp1") {
							child_1.GetComponent<Renderer>().sortingOrder = 41;
						}
						else if (child_1.name == "BotOp2") {
							child_1.GetComponent<Renderer>().sortingOrder = 41;
						}
						else if (child_1.name == "BotOp3") {
							child_1.GetComponent<Renderer>().sortingOrder = 41;
						}
						else if (child_1.name == "Bg") {
							child_1.GetComponent<Renderer>().sortingOrder = 40;
						}
					}
				}
				
			}
		}
	}

	// Use this for initialization
	void Start () {
		initScreen();
		HideScreen();		
	}
	
	/// <summary>
	/// Walks the hero's email list from the newest entry backward and opens the first one whose
	/// eActionProduction is above -1. For example, if entries 4 and 2 both qualify, entry 4 is
	/// shown. That email's eId is then passed to SetEmail as the list index.
	/// </summary>
	public void openProductionEmail()
	{
		for(int k = Ma.HeroScript.pEmails.Count-1;k >= 0; k--)
		{
			if(Ma.HeroScript.pEmails[k].eActionProduction>-1)
			{
				// The screen is shown before SetEmail so that RefreshEmail and the handlers see
				// screenEnabled as true.
				ShowScreen();
				SetEmail(Ma.HeroScript.pEmails[k].eId);
				if(!Ma.Telephone.enabled)
					Ma.Telephone.ShowPhone();
				break;
			}
		}
	}
	
	/// <summary>
	/// Redraws the last email only while the screen is visible.
	/// </summary>
	private void RefreshEmail(){
		if(screenEnabled)			
			SetEmail(theId);
	}
	
	/// <summary>
	/// Passes the chosen option to Ev.SelectAction and stores it on the shown email. On redraw, the
	/// event buttons are then replaced by the boss reply and the chosen answer.
	/// </summary>
	public void DoActionEvents(int option)
	{
		Ma.Ev.SelectAction(option);
		Em.eActionAnswered=true;
		Em.eAnswerEvent = option;
		
		RefreshEmail();
	}
	
	/// <summary>
	/// Random.Range with integer bounds excludes the upper bound, so the option is 0, 1 or 2. The
	/// option goes to the first email from today that is an unanswered event email, whichever email
	/// is on screen. If none matches, only SelectAction takes effect.
	/// </summary>
	public void DoActionEventsRandom()
	{
		int f,end,option;
		
		option = UnityEngine.Random.Range(0,3);
		Ma.Ev.SelectAction(option);
		
		end = Ma.Gc.Players[Ma.HeroScript.pInt].pEmails.Count;
		
		for (f=0; f < end; f++)
		{		
			if(Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[f] != null)
			{
				Email TheEmail = Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[f];						
				if (TheEmail.eDay == Ma.Gt.tDay && TheEmail.eActionEvent && !TheEmail.eActionAnswered)
				{
					TheEmail.eActionAnswered=true;
					TheEmail.eAnswerEvent = option;
					break;
				}
			}
		}
		RefreshEmail();
	}
	
	
	/// <summary>
	/// Acts only when Scs.ScriptAction accepts the answer. It then hides the yes/no buttons,
	/// appends the answer label and quoted reply to the body, stores the answer and shows delete.
	/// If ScriptAction refuses, the view is left as it is and the buttons stay.
	/// </summary>
	public void DoAction(bool answer){
		
		if(Ma.Scs.ScriptAction(Em.eActionProduction, Em.eActionType, answer))
		{
			emBots.gameObject.SetActive(false);
			emAnswer.transform.gameObject.SetActive(true);
							
			if(answer)			
				emBody.text = emBody.text + answerYesNo(true) + answerText(Em.eAnswerYes.ToUpper(),true);
			else
				emBody.text = emBody.text + answerYesNo(false) + answerText(Em.eAnswerNo.ToUpper(),true);
			
			
			Em.eActionAnswered=true;
			Em.eActionAnswerValue=answer;
			// Refits the body because the appended answer made it longer.
			TsB.FitToWidth(TamText);
			
			emDelete.gameObject.SetActive(true);
			Ma.Telephone.RefeshEmail();
		}
	}
	
	
	private void initScreen(){
	}
	
	/// <summary>
	/// Builds a new line holding text entry 151 (yes) or 152 (no) in the current language, in angle
	/// brackets and dark-grey rich-text colour.
	/// </summary>
	private string answerYesNo(bool answer){		
		if(answer)		
			return "\n<color='#333333'><"+Ma.Gts.TheTxt[151,Ma.Gc.Lang]+"></color>";
		else
			return "\n<color='#333333'><"+Ma.Gts.TheTxt[152,Ma.Gc.Lang]+"></color>";
	}
	
	/// <summary>
	/// Leaves a blank line, then the reply in quotes and mid grey.
	/// </summary>
	private string bossText(string answer){		
		return "\n\n<color='#666666'>\""+answer+"\"</color>";		
	}
	
	/// <summary>
	/// Puts the answer in quotes and light grey, after two line breaks or one.
	/// </summary>
	private string answerText(string answer, bool doubleEnter){		
		string r = "<color='#999999'>\""+answer+"\"</color>";
		if(doubleEnter)return "\n\n"+r;
		else return "\n"+r;		
	}
	
	/// <summary>
	/// emId is the index into the current player's email list and is kept in theId for
	/// RefreshEmail. A null entry leaves the previous drawing untouched. Otherwise the email is
	/// marked opened and the phone's email display is refreshed.
	/// </summary>
	public void SetEmail(int emId){
		theId=emId;
		Em = Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[emId];
		
		if(Em!=null)
		{
			Ma.Em.SetEmailTexts(Em);
			Em.eOpened = true;
			Ma.Telephone.RefeshEmail();
			// CutTxt(…, 26) shortens the sender name before it is uppercased.
			emSender.text = Ma.CutTxt(Em.eSender,26).ToUpper();
			emDate.text = Ma.Gts.TheTxt[32,Ma.Gc.Lang].ToUpper()+" "+Em.eDay+" "+Ma.Gt.FormatTimeFunction(Em.eHour, Em.eMinute);
			// The body is rebuilt from eBody on every call, so answer text appended earlier is not
			// repeated.
			emBody.text = Em.eBody.ToUpper();
			
			// Clears both sprites so a sender that sets no sprite does not keep the previous
			// portrait.
			PortraitBg.sprite=PortraitImage.sprite=null;
			emBotsSingle.gameObject.SetActive(false);

			// eSenderType chooses the portrait source. Type 0 uses fixed characters picked by
			// eSenderId, and types 2, 4, 5 and 7 use sprite pairs. Type 1 clones an actor prefab,
			// and types 3 and 6 clone a worker prefab. A negative value hides the portrait.
			if(Em.eSenderType>-1)
			{
				PortraitBg.gameObject.SetActive(true);
				PortraitImage.gameObject.SetActive(true);
				
				if(Em.eSenderType == 0){
				
					if(Em.eSenderId==0)
					{
						PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait3");
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("emailPolice");
					}
					else if(Em.eSenderId==1)
					{
						PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait4");
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcAds");
					}
					else if(Em.eSenderId==2)
					{
						PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait2");
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcTech");
					}
					else if(Em.eSenderId==3)
					{
						PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortraitStreet");
						// The sprite name gets the player index, so player 1 uses "npcMovies1".
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcMovies"+Ma.HeroScript.pInt);	
						if(Ma.ConfigTutorial){
							Ma.S_Tutorial.CheckTutorial(11);
						}
						
					}
					else if(Em.eSenderId==4)
					{
						PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait0");
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcAssistant");	
					}					
					else if(Em.eSenderId==5)
					{
						PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait2");
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcNumber5");
					}
					else if(Em.eSenderId==6)
					{
						PortraitBg.sprite = Ma.resourcesClass.GetActorByName("slothPortrait");
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcSloth");
					}
					
				}
				else if(Em.eSenderType == 1)//actors
				{						
					// The clone sits at the same local spot as worker clones and is tagged
					// ActorCloned so RemoveActor destroys it. SetEmail itself never removes clones
					// from earlier calls.
					GameObject actor;
					ActorItem a;
					actor = (GameObject)Instantiate(theActorPrefab, transform.position, Quaternion.identity);
					a =(ActorItem)actor.GetComponent(typeof(ActorItem));
					a.Ma = Ma;					
					a.actorId=Em.eSenderId;
					a.PSprActivation(false);
					a.Draw();
					a.IsolatePhoto(false);
					actor.transform.parent = transform;
					actor.name="theActor";
					actor.tag="ActorCloned";
					actor.transform.localPosition = new Vector2(-106.5f, 105.0f);
				}
				else if(Em.eSenderType == 2)//quests
				{
					PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortraitStreet");
					// Sender id 1 reuses the "quest0" art; other ids map directly, so id 3 uses
					// "quest3".
					if(Em.eSenderId!=1)
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("quest"+Em.eSenderId);
					else
						PortraitImage.sprite = Ma.resourcesClass.GetActorByName("quest0");
					if(Ma.ConfigTutorial){
						Ma.S_Tutorial.CheckTutorial(14);
					}
				}
				else if(Em.eSenderType == 3)//workers
				{
					// The sprite portrait is hidden because the worker clone draws its own face;
					// SetWorkerId runs before Draw.
					PortraitBg.gameObject.SetActive(false);
					PortraitImage.gameObject.SetActive(false);					
					GameObject worker;
					WorkerItem w;
					worker = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
					w =(WorkerItem)worker.GetComponent(typeof(WorkerItem));
					w.Ma = Ma;					
					w.workerId=Em.eSenderId;
					w.SetWorkerId();
					w.PSprActivation(false);
					w.Draw();
					w.IsolatePhoto(false);
					worker.transform.parent = transform;
					worker.name="theWorker";
					worker.tag="WorkerCloned";
					worker.transform.localPosition = new Vector2(-106.5f, 105.0f);
				}
				else if(Em.eSenderType == 4)
				{
					PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortraitStreet");
					PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcVincent");
				}
				else if(Em.eSenderType == 5)//quests
				{
					PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait3");
					PortraitImage.sprite = Ma.resourcesClass.GetActorByName("quest0");
				}
				else if(Em.eSenderType == 6)//reporters
				{
					// Reporters use the same worker prefab but are drawn with DrawReporter,
					// without SetWorkerId.
					PortraitBg.gameObject.SetActive(false);
					PortraitImage.gameObject.SetActive(false);
					
					GameObject worker;
					WorkerItem w;
					worker = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
					w =(WorkerItem)worker.GetComponent(typeof(WorkerItem));
					w.Ma = Ma;					
					w.workerId=Em.eSenderId;
					w.PSprActivation(false);
					w.DrawReporter();
					w.IsolatePhoto(false);
					worker.transform.parent = transform;
					worker.name="theWorker";
					worker.tag="WorkerCloned";
					worker.transform.localPosition = new Vector2(-106.5f, 105.0f);
					
					
				}
				else if(Em.eSenderType == 7)//events
				{
					PortraitBg.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait1");
					PortraitImage.sprite = Ma.resourcesClass.GetActorByName("npcEvents"+Ma.HeroScript.pInt);
				}
			}
			else
			{
				PortraitBg.gameObject.SetActive(false);
				PortraitImage.gameObject.SetActive(false);
			}
			
			// Clears the panel texts so values from a previous email do not remain. emProdRating
			// is not cleared, but its group is hidden just below.
			emQuest.text=emQuestReward.text=emProd1.text=emProd2.text=emProd1Score.text=emProd2Score.text = string.Empty;
			
			emProduction.gameObject.SetActive(false);
			
			// A quest takes precedence over a production summary, and both use the BgQuest
			// background.
			if(Em.eQuest){
				Bg.sprite = BgQuest;
				emQuest.text = Em.eQuestTxt.ToUpper();
				emQuestReward.text = Em.eQuestRewardTxt;
				TsQ.FitToWidth(TamText-20);
			}
			else if(Em.eResumeProduction){
				Bg.sprite = BgQuest;
				emProduction.gameObject.SetActive(true);
				emProd1.text = Em.eProd1Txt.ToUpper();
				emProd2.text = Em.eProd2Txt.ToUpper();
				emProd1Score.text = Em.eProd1ScoreTxt;
				emProd2Score.text = Em.eProd2ScoreTxt;
				emProdRating.text = Em.eProdRating;
				 
			}else
				Bg.sprite = BgPlain;
			
			// Delete is hidden only for action emails still awaiting an answer, which matches the
			// guard in DeleteEmail.
			if(Em.eAction && !Em.eActionAnswered){
				emDelete.gameObject.SetActive(false);
			}
			else
			{				
				emDelete.gameObject.SetActive(true);
			}
			
			// Every answer group is hidden first, and at most one is turned back on below.
			emAnswer.transform.gameObject.SetActive(false);
			emBots.gameObject.SetActive(false);
			emBotsSingle.gameObject.SetActive(false);
			emBotsEvent.gameObject.SetActive(false);
			
			// eAction is checked before eActionAward and eActionEvent, so the first of these flags
			// that is set decides the buttons.
			if(Em.eAction)
			{
				if(Em.eActionAnswered)
				{
					emAnswer.transform.gameObject.SetActive(true);							
					// Adds the same text DoAction appended, because the body was reset from eBody
					// above.
					if(Em.eActionAnswerValue){
						emBody.text = emBody.text + answerYesNo(true) + answerText(Em.eAnswerYes.ToUpper(),true);
					}
					else{						
						emBody.text = emBody.text + answerYesNo(false) + answerText(Em.eAnswerNo.ToUpper(),true);
					}
				}
				else
				{		
					emBots.gameObject.SetActive(true);
				}
			}
			else if(Em.eActionAward){
				emBotsSingle.gameObject.SetActive(true);
			}
			else if(Em.eActionEvent){
				if(!Em.eActionAnswered){
					emBotsEvent.gameObject.SetActive(true);
				}
				else{
					// The reply comes from the global ActEvent, not from the email. It is
					// TheEvents column 3+OptionSelected plus TheTxt entry 341+eAnswerEvent, so
					// answer 2 uses entry 343. The whole addition is uppercased.
					if(Ma.Gc.ActEvent!=null){
						emBody.text += (bossText(Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId,3+Ma.Gc.ActEvent.OptionSelected,Ma.Gc.Lang])
						+ answerText(Ma.Gts.TheTxt[341+Em.eAnswerEvent,Ma.Gc.Lang],false)).ToUpper();
					}
				}				
			}
			
			if(!Em.eResumeProduction){
				TsB.FitToWidth(TamText);
			}
			else{
				TsB.FitToWidth(TamText-100);
			}
			Ma.Telephone.RefreshIMO();
		}
		
	}
	
	/// <summary>
	/// An unanswered action email cannot be deleted. After a deletion, ShowPhone is called if no
	/// email is left and the phone is open.
	/// </summary>
	public void DeleteEmail(){
		if(Em.eAction && !Em.eActionAnswered)return;
		
		Ma.Em.DeleteEmail(Em.eId);
		
		Ma.Telephone.RefreshIMO();
		
		if(Ma.Telephone.emailTotal==0 && Ma.Telephone.opened)
			Ma.Telephone.ShowPhone();
	}
	
	/// <summary>
	/// Hides this screen first, then opens the awards for the email's award day.
	/// </summary>
	public void ShowAwards(){
		HideScreen();
		Ma.Aw.ShowAwards(Em.eActionAwardDay);
	}
	
	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, and it returns every WorkerCloned in the
	/// scene, not just this screen's clones.
	/// </summary>
	public void RemoveWorker(){
		//remove instantiated workers from hierarchy
		GameObject[] WorkerList = GameObject.FindGameObjectsWithTag("WorkerCloned");
		if(WorkerList.Length>0){
			foreach (GameObject c in WorkerList){ 
				Destroy(c);
			}	
		}
	}
	
	public void RemoveActor(){
		//remove instantiated actors from hierarchy
		GameObject[] ActorList = GameObject.FindGameObjectsWithTag("ActorCloned");
		if(ActorList.Length>0){
			foreach (GameObject c in ActorList){ 
				Destroy(c);
			}	
		}
	}
	
	/// <summary>
	/// Does nothing if the screen is already visible. It sets the hero animation Direction to 0,
	/// marks the screen modal, shows the mask and pauses.
	/// </summary>
	public void ShowScreen(){			
		if(screenEnabled)return;
		
		if(Ma.Gc.Lang==6)
			TamText = 380;
		
		Ma.HeroAnimator.SetInteger("Direction", 0);		
		
		Ma.IsModalScreen = true;
		
		gameObject.SetActive(true);
		
		screenEnabled = true;
		
		Ma.ShowMask();
		Ma.SetPause(true,true,false);
	}
	
	/// <summary>
	/// Clones are removed while this object is still active, because the tag search skips inactive
	/// objects. The hero is unblocked unless it is in the elevator.
	/// </summary>
	public void HideScreen(){
		if(!screenEnabled)return;
		
		Ma.SetPause(false,false,false);
		
		RemoveWorker();
		RemoveActor();
		screenEnabled = false;
		Ma.HideMask();
		Ma.IsModalScreen = false;
		gameObject.SetActive(false);
		if(Ma.HeroScript!=null && Ma.HeroScript.pBlocked && !Ma.El.HeroInElevator)
			Ma.HeroScript.pBlocked=false;
	}
}
