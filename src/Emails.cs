using UnityEngine;

public class Emails{
	//Declaraci칩n de la variable para manejar la clase Email
	public Email Em;
	
	
	
	//Declaraci칩n de la variable para manejar la clase MainClass
	public MainClass Ma;
	
	
	
	public Emails(){
		
	}
	
	
	
	//Cambiar el texto de los emails automaticos al Idioma seleccionado (que ya se han enviado)
	public void ReplaceEmails(){
		
		Email emai;
		for(int w=0;w<Ma.HeroScript.pEmails.Count;w++){
			emai = Ma.HeroScript.pEmails[w];
			
			if(emai != null){
				
				SetEmailTexts(emai);
				
			}
			
		}
	}
	
	
	
	public void SendEmail(Email Em, int PlayerId){
		
		// The new message's eId is its index in the unsent list at insertion time, so ids stay
		// unique only while nothing is removed from that list.
		int i = Ma.Gc.Players[PlayerId].pEmailsUnsent.Count;
		Em.eId = i;
		Ma.Gc.Players[PlayerId].pEmailsUnsent.Insert (i, Em);
		
	}
	
	
	
	//Recorrer todos los emails del jugador y borrar aquellos que NO quiere
	public void DeleteAutomaticEmails(){
		
		// Walks backwards and only flags eDeleted, so nothing is removed from the list and the ids
		// stay valid.
		for(int i = Ma.HeroScript.pEmails.Count-1; i >= 0; i--){
			
			bool TOborrar = false;
			
			//Verifico que sea automatico
			if(Ma.HeroScript.pEmails[i].eQuest == true){
				TOborrar = true;
			}
			if(Ma.HeroScript.pEmails[i].eIsEvent == true){
				TOborrar = true;
			}
			//Verificar que sean emails que ENVIAN dinero (premios)
			if(Ma.HeroScript.pEmails[i].eIsAwardNotification == true && Ma.Gt.tDay > Ma.HeroScript.pEmails[i].eDay){
				TOborrar = true;
			}
			if(Ma.HeroScript.pEmails[i].eIsWorkingEnd == true){
				TOborrar = true;
			}
			
			//Verifico si ya se puede eliminar...
			if(TOborrar == true){
				Ma.HeroScript.pEmails[i].eDeleted = true;
			}
			
		}
		
		//Refrescar el Telephone
		if(Ma.Telephone.opened){
			Ma.Telephone.RefeshEmail();
			Ma.Telephone.ShowPhone();
		}else{
			Ma.Telephone.ShowCountEmails();
		}
		
	}
	
	public void DeleteEmail(int emailId){
		
		//Buscar el Email solicitado
		for(int i = Ma.HeroScript.pEmails.Count-1; i >= 0; i--){
			
			if(Ma.HeroScript.pEmails[i].eId == emailId){
				
				Ma.HeroScript.pEmails[i].eDeleted = true;
				
				//Cerrar la tarjeta, por si est치 abierta
				Ma.S_Email.HideScreen();
				
				//Refrescar lista si es el Telephone abierto
				if(Ma.Telephone.gameObject.activeSelf){
					Ma.Telephone.RefeshEmail();
				}
				
				// Stops at the first match, so with duplicate ids only the last one in the list is
				// flagged.
				return; //Salir del for
				
			}
			
		}
		
	}
	
	
	
	//Reproducir el audio de alerta y mostrar el mensaje visual
	public void AlertEmail(){
		
		string t = Ma.Gts.TheCombatlogTxt[17,Ma.Gc.Lang];
		
		//Mostrar en Combatlog
		Ma.GL.SetText(t);
		
		//Reproducir sonido
		Ma.Sounds.SoundEmail();
		
	}
	
	
	
	
	//Set the email to read as Open
	public void ReadEmail(int emId){
		
		// emId is used as a list index here, not matched against eId as DeleteEmail does.
		Em = Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[emId];
		
		if(Em != null){
			Em.eOpened = true;
			Ma.Telephone.ShowCountEmails();
		}
		
	}
	
	
	//Revisar que no se pase de la hora
	void NormalizeTime(Email EM){
		
		// Handles a single overflow only: 130 minutes becomes one hour and 70 minutes.
		if(EM.eMinute >= 60){ //Sumar una hora y reiniciar los minutos
			EM.eHour += 1;
			EM.eMinute -= 60;
		}
		// Past the last playable hour the clock wraps to the first hour of the next day.
		if(EM.eHour > Ma.Gc.THoursMax){ //Sumar un dia y reiniciar las horas
			EM.eHour = Ma.Gc.THoursMin;
			EM.eDay += 1;
		}
		
	}
	
	
	
	//Guarda los textos en la matriz de textos que dependen del idioma
	public void SaveEmailTexts(Email EM, int lang){
		
		// Messages without language arrays keep whatever texts they were built with.
		if(EM.eBodyLang == null){
			return;
		}
		
		// Only slot lang is written; the loop walks 10 slots, so a lang of 10 or more stores
		// nothing.
		for(int i=0; i<10; i++){
			
			if(i == lang){
				
				EM.eBodyLang[i] = EM.eBody;
				EM.eSubjectLang[i] = EM.eSubject;
				EM.eSenderLang[i] = EM.eSender;
				EM.eQuestTxtLang[i] = EM.eQuestTxt;
				EM.eQuestRewardTxtLang[i] = EM.eQuestRewardTxt;
				EM.eProd1TxtLang[i] = EM.eProd1Txt;
				EM.eProd2TxtLang[i] = EM.eProd2Txt;
				EM.eProd1ScoreTxtLang[i] = EM.eProd1ScoreTxt;
				EM.eProd2ScoreTxtLang[i] = EM.eProd2ScoreTxt;
				
			}
			
		}
		
	}
	
	//Recuperar los textos de la matriz de textos que dependen del idioma
	public void SetEmailTexts(Email EM){
		
		if(EM.eBodyLang == null){
			return;
		}
		
		// The language arrays are assumed to hold at least 10 entries, as SaveEmailTexts also
		// indexes them up to 9.
		for(int i=0; i<10; i++){
			
			// An empty stored body leaves the current texts in place, so a language that was never
			// saved does not blank the message.
			if(Ma.Gc.Lang == i && !string.IsNullOrEmpty(EM.eBodyLang[i])){
				
				EM.eBody = EM.eBodyLang[i];
				EM.eSubject = EM.eSubjectLang[i];
				EM.eSender = EM.eSenderLang[i];
				EM.eQuestTxt = EM.eQuestTxtLang[i];
				EM.eQuestRewardTxt = EM.eQuestRewardTxtLang[i];
				EM.eProd1Txt = EM.eProd1TxtLang[i];
				EM.eProd2Txt = EM.eProd2TxtLang[i];
				EM.eProd1ScoreTxt = EM.eProd1ScoreTxtLang[i];
				EM.eProd2ScoreTxt = EM.eProd2ScoreTxtLang[i];
				
			}
			
		}
		
	}
	
	
	
	//Enviar el email desde la compa침칤a productora enviando el resultado de la producci칩n...
	public void SendProductionResumeEmail(Script theScript){
		
		// Reaches the player through SendEmail, queued in the unsent list with eSent false.
		Email Em = new Email();
		
		Em.eSenderType = 0;
		Em.eSenderId = 4;
		
		Em.eResumeProduction = true;
		
		for(int f=0; f<Ma.Gts.MaxLangs; f++){
			
			//Sender
			Em.eSender = Ma.Gts.TheTxt[149, f];
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[16, f];
			
			//Body
			
			string txt = Ma.Gts.TheEmails[16, f];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%NAME%", theScript.sName.ToUpper() + " (" + Ma.Gts.GetGenreTxt(theScript.sGenre) + ")");
			txt = txt.Replace("%RATING%", theScript.sFinalRating.ToString("F1"));
			txt = txt.Replace("%SCRIPT_QUALITY%", Ma.Scs.getQualityText(theScript.sQuality,f) );
			txt = txt.Replace("%ACTOR1%", Ma.Gc.Actors[theScript.sActor1].aTotalName);
			txt = txt.Replace("%ACTOR2%", Ma.Gc.Actors[theScript.sActor2].aTotalName);
			txt = txt.Replace("%ACTOR1_PERFORMANCE%", Ma.S_Premiere.RatingValueTxt(theScript.sActor1Rating,f) );
			txt = txt.Replace("%ACTOR2_PERFORMANCE%", Ma.S_Premiere.RatingValueTxt(theScript.sActor2Rating,f) );
			txt = txt.Replace("%RESOURCES%", Ma.S_Premiere.RatingValueTxt(theScript.sResourcesRating,f) + " (" + theScript.sResourcesRating.ToString("f1") + ")");
			
			Em.eBody = txt;
			
			//Results
			Em.eProd1Txt = Em.eProd2Txt = "";
			// Both score columns open with the same grey heading line, so they line up with the
			// two name columns.
			Em.eProd1ScoreTxt = Em.eProd2ScoreTxt = "<color='#444444'>" + Ma.Gts.TheTxt[416, f] + "</color>\n";
			Em.eProdRating = theScript.sFinalRating.ToString("f1");
			
			string max, score;
			// The ten production values are split into two columns of five: indexes 0-4 in the
			// first, 5-9 in the second.
			for(int i=0; i<10; i++){
				
				// Names are cut to 18 characters and followed by the raw value in grey, for
				// example "Name (7): ".
				max = Ma.CutTxt(Ma.Gts.TheTxt[123 + i, f], 18) + " " + "<color='#606060'>(" + theScript.sProductionValues[i] + ")</color>" + ": \n";
				
				score = Ma.Scs.getLetterFromResources(theScript.sGenre, i, theScript.sProductionValues[i]) + "\n";
				
				if(i<5){ //Primeras, hasta la 5
					Em.eProd1Txt += max;
					Em.eProd1ScoreTxt += score;
				}else{
					Em.eProd2Txt += max;
					Em.eProd2ScoreTxt += score;
				}
				
			}
			
			//Save Texts
			SaveEmailTexts(Em, f);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	
	/// <summary>
	/// Each Send method builds one message in every language: it fills the live fields, snapshots
	/// them with SaveEmailTexts, then SetEmailTexts puts the current language back before queuing.
	/// </summary>
	public void SendEmailSloth(){
		
		Email Em = new Email();
		
		// The sender is one name for every language, so only subject and body change per language.
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNameSloth;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[22, i];
			
			Em.eBody = Ma.Gts.TheEmails[22, i];
			
			//Reeplazar las palabras secretas
			Em.eBody = Em.eBody.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 6; //Intern hache
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	public void SendEmailAdsWarning(){
		
		Email Em = new Email();
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNameAd;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[4, i];
			
			Em.eBody = Ma.Gts.TheEmails[4, i];
			
			//Reeplazar las palabras secretas
			Em.eBody = Em.eBody.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 1; //Ad operator
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	
	public void SendEmailUpgradeWarning(int fame){
		
		Email Em = new Email();
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNameTech;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[3, i];
			
			string txt = Ma.Gts.TheEmails[3, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%FAME%", fame.ToString());
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 2; //Tech Support
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	public void SendEmailCultMovie(string name){
		
		Email Em = new Email();
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gts.TheTxt[149, i];
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[21, i];
			
			//Body
			string txt = Ma.Gts.TheEmails[21, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PROD%", name);
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 4; //Producci칩g
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	
	public void SendEmailMovieLibraryWarning(){
		
		Email Em = new Email();
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNameTech;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[12, i];
			
			//Body
			string txt = Ma.Gts.TheEmails[12, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 2; //Tech Support
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	
	public void SendEmailAntenaUpgradeWarning(){
		
		Email Em = new Email();
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNameAntena;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[20, i];
			
			//Body
			string txt = Ma.Gts.TheEmails[20, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 5; //Antena (Broadcaster Operator)
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	public void SendEmailAudienceUpgradeWarning(int typeUpgrade){
		
	}
	
	
	
	
	public void SendEmailPirate(string title, int penalty){
		
		Email Em = new Email();
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNamePolice;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[0, i];
			
			string txt = Ma.Gts.TheEmails[0, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%MOVIE%", title);
			txt = txt.Replace("%GOLD%", Ma.FormatGold(penalty));
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 0; //Police
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	
	public void SendEmailAdult(int type, string title, int penalty){
		
		Email Em = new Email();
		
		string txt;
		int index;
		
		// Any type other than 0 selects the second text.
		if(type == 0){ //Violento
			index = 18;
		} else { //Sexo
			index = 19;
		}
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNamePolice;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[0, i];
			
			txt = Ma.Gts.TheEmails[index, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%MOVIE%", title);
			txt = txt.Replace("%GOLD%", Ma.FormatGold(penalty));
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 0; //Police
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	public void SendEmailHackedMoney(){
		
		Email Em = new Email();
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gc.NPCNamePolice;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[17, i];
			
			string txt = Ma.Gts.TheEmails[17, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 0;
		Em.eSenderId = 0; //Police
		
		//Time
		Em.eDay = Ma.Gt.tDay + 1;
		Em.eHour = Ma.Gc.THoursMin;
		Em.eMinute = 0;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	public void SendEmailAwardNotification(){
		
		Email Em = new Email();
		
		// Reads tomorrow's award, so Awards must hold an entry at tDay+1.
		Award Aw = Ma.Gc.Awards[Ma.Gt.tDay+1];
		
		Em.eSenderType = 0;
		Em.eSenderId = 3; //Awards
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gts.TheTxt[351, i];
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[1, i];
			
			//Body
			string txt = Ma.Gts.TheEmails[1, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PRIZE%", Ma.Aw.AwardNameFromStatus(Aw.aStatus, i));
			txt = txt.Replace("%GENRE%", Ma.Gts.GetGenreTxt(Aw.aGenre));
			txt = txt.Replace("%DAY%", (Ma.Gt.tDay+1).ToString());
			// %TIME% is one hour after %TIMEEND%; for example BlockAwards 10 and THoursMin 8 give
			// 19 and 18.
			txt = txt.Replace("%TIME%", (Ma.Gc.BlockAwards + Ma.Gc.THoursMin + 1).ToString());
			txt = txt.Replace("%TIMEEND%", (Ma.Gc.BlockAwards + Ma.Gc.THoursMin).ToString());
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		// This flag lets DeleteAutomaticEmails clear the notice once its day is over.
		Em.eIsAwardNotification = true;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	public void SendEmailAwardResults(){
		
		Email Em = new Email();
		
		Award Aw = Ma.Gc.Awards[Ma.Gt.tDay];
		
		Em.eSenderType = 0;
		Em.eSenderId = 3; //Awards
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gts.TheTxt[351, i];
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[2, i];
			
			//Body
			string txt = Ma.Gts.TheEmails[2, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PRIZE%", Ma.Aw.AwardNameFromStatus(Aw.aStatus, i));
			txt = txt.Replace("%GENRE%", Ma.Gts.GetGenreTxt(Aw.aGenre));
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		Em.eActionAward = true;
		Em.eActionAwardDay = Ma.Gt.tDay;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	public void SendEmailAwardMissed(){
		
		Email Em = new Email();
		
		Award Aw = Ma.Gc.Awards[Ma.Gt.tDay];
		
		Em.eSenderType = 5;
		
		for(int i=0; i<Ma.Gts.MaxLangs; i++){
			
			//Sender
			Em.eSender = Ma.Gts.TheQuestsSender[0, i];
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[8, i];
			
			//Body
			string txt = Ma.Gts.TheEmails[8, i];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PRIZE%", Ma.Aw.AwardNameFromStatus(Aw.aStatus, i));
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Save Texts
			SaveEmailTexts(Em,i);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		Em.eSenderType = 5;
		
		//Time
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		Em.eSent = false;
		Em.eOpened = false;
		
		Em.eActionAward = true;
		Em.eActionAwardDay = Ma.Gt.tDay;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	//E-MAIL TERMINO DEL TRABAJO DE UN TRABAJADOR
	public void SendEmailEndWorking(int workerId, int workingType){
		
		Email Em = new Email();
		
		Em.eSender = Ma.Gc.Workers[workerId].wTotalName;
		Em.eSenderId = workerId;
		Em.eSenderType = 3;
		Em.eAction = false;
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		for(int f=0; f<Ma.Gts.MaxLangs; f++){

			//Body
			string txt = Ma.Gts.TheEmails[5, f];

			//Reeplazar las palabras secretas
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			Em.eBody = txt;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[5, f];
			
			// Type 2 adds a second paragraph; types 3 to 7 add an advertising paragraph from
			// TheMarketings rows 0 to 4.
			if(workingType == 2){ //Screenwriter
				Em.eBody = Em.eBody + "\n\n" + Ma.Gts.TheEmails[6, f];
			} else if(workingType >= 3 && workingType <=7){ //Advertisement
				Em.eBody = Em.eBody + "\n\n" + Ma.Gts.TheEmails[7, f].Replace("%ADVERTISEMENT%", Ma.Gts.TheMarketings[workingType-3, f]);
			}
			
			//Save Texts
			SaveEmailTexts(Em,f);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Sent
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	//=================
	//EMAILS DE EVENTOS
	//=================
	
	//E-MAIL TRAMA ENTREGADA
	public void SendEmailEventDeliver(){
		
		Email Em = new Email();
		
		//Seleccionar quien env칤a...
		Em.eSenderType = 7; //0=MAIL, 3 = WORKER...
		
		Em.eAction = false;
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		for(int f=0; f<Ma.Gts.MaxLangs; f++){
		
			Em.eSender = Ma.Gts.TheTxt[352, f];
		
			//Body
			string txt = Ma.Gts.TheEmails[13, f];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			txt = txt.Replace("%EVENTNAME%", Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId,0,f].ToUpper() );
			
			Em.eBody = txt;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[13, f];
			
			//Save Texts
			SaveEmailTexts(Em,f);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Sent
		Em.eSent = false;
		Em.eOpened = false;
		
		//Es un email de eventos
		Em.eIsEvent = true;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	//E-MAIL TRAMA EN ACCI칍N
	public void SendEmailEventAction(){
		
		Email Em = new Email();
		
		//Seleccionar quien env칤a...
		
		Em.eSenderId = Ma.Gc.Reporters[Ma.Gc.ActEvent.ReporterAssigned].wId; //Comunication coordinator
		Em.eSenderType = 6; //0=MAIL, 3 = WORKER...
		
		Em.eAction = false;
		Em.eDay = Ma.Gt.tDay;
		// Two hours are added without normalizing, so late in the day the hour can exceed
		// THoursMax.
		Em.eHour = Ma.Gt.tHours + 2;
		Em.eMinute = Ma.Gt.tMinutes;
		
		for(int f=0; f<Ma.Gts.MaxLangs; f++){
			
			Em.eSender = Ma.Gc.Reporters[Ma.Gc.ActEvent.ReporterAssigned].wTotalName;
			
			//Body
			string txt = Ma.Gts.TheEmails[14, f];
			
			//Reeplazar las palabras secretas
			txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
			
			txt = txt.Replace("%LIMITHOUR%", Ma.Gt.FormatTimeFunction(Ma.Gc.LimitActionHourEvent,0) + "H" );

			// Each option's parenthesised part is coloured before upper-casing; ToUpper leaves the
			// markup working because Unity rich-text tags are case-insensitive.
			string txt2 = Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId, 3 + Ma.Gc.ActEvent.Option1, f].Replace("(", "<color='#316a8f'>(");
			txt2 = txt2.Replace(")", ")</color>");
			txt = txt.Replace("%OP1%", txt2.ToUpper());

			txt2 = Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId, 3 + Ma.Gc.ActEvent.Option2, f].Replace("(", "<color='#316a8f'>(");
			txt2 = txt2.Replace(")", ")</color>");
			txt = txt.Replace("%OP2%", txt2.ToUpper());

			txt2 = Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId, 3 + Ma.Gc.ActEvent.Option3, f].Replace("(", "<color='#316a8f'>(");
			txt2 = txt2.Replace(")", ")</color>");
			txt = txt.Replace("%OP3%", txt2.ToUpper());
			
			Em.eBody = txt;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[14, f];
			
			//Save Texts
			SaveEmailTexts(Em,f);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Es un email de eventos
		Em.eActionEvent = true;
		
		//Sent
		Em.eSent = false;
		Em.eOpened = false;
		
		//Es un email de eventos
		Em.eIsEvent = true;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	//E-MAIL VENCIMIENTO DEL CREDITO
	public void SendEmailEndLoan(){
		
		Email Em = new Email();
		
		//Seleccionar quien env칤a...
		
		Em.eSenderId = 0; //Tax inspector
		Em.eSenderType = 4; //0=MAIL, 3 = WORKER, 4 = NO MAIL...
		
		Em.eAction = false;
		Em.eDay = Ma.Gt.tDay;
		Em.eHour = Ma.Gt.tHours;
		Em.eMinute = Ma.Gt.tMinutes;
		
		for(int f=0; f<Ma.Gts.MaxLangs; f++){
			
			Em.eSender = Ma.Gc.NPCNameLoan;
			
			//Body
			string txt = Ma.Gts.TheEmails[9, f];
			
			//Reeplazar las palabras secretas
			
			txt = txt.Replace("%GOLD%", Ma.FormatGold(Ma.HeroScript.pLoanMoney) );
			
			string tim = Ma.Gt.FormatTimeFunction(Ma.HeroScript.pLoanExpireHour, Ma.HeroScript.pLoanExpireMinutes) + "H.";
			txt = txt.Replace("%TIME%", tim);
			
			Em.eBody = txt;
			
			//Subject
			Em.eSubject = Ma.Gts.TheEmailsSubject[9, f];
			
			//Save Texts
			SaveEmailTexts(Em,f);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Sent
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
	
	
	//E-MAIL ADVERTENCIA DE SALDO
	public void SendEmailBalanceWarning(int warning){
		
		Email Em = new Email();
		
		//Seleccionar quien env칤a...
		
		Em.eSenderId = 0;
		Em.eSenderType = 5; //0=MAIL, 3 = WORKER, 4 = NO MAIL, 5 = MAILBOX...
		
		Em.eAction = false;
		// Dated the first hour of the next day.
		Em.eDay = Ma.Gt.tDay + 1;
		Em.eHour = Ma.Gc.THoursMin;
		Em.eMinute = 0;
		
		for(int f=0; f<Ma.Gts.MaxLangs; f++){
			
			Em.eSender = Ma.Gts.TheQuestsSender[0,f];
		
			// Only warning values 1 and 2 set a body and subject; any other value keeps them
			// empty, and those empties are saved for every language.
			if(warning == 1){
			
				//Body
				string txt = Ma.Gts.TheEmails[10, f];
				
				//Reeplazar las palabras secretas
				txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
				
				Em.eBody = txt;
				
				//Subject
				Em.eSubject = Ma.Gts.TheEmailsSubject[10, f];
				
			}
			else if(warning == 2){
			
				//Body
				string txt = Ma.Gts.TheEmails[11, f];
				
				//Reeplazar las palabras secretas
				txt = txt.Replace("%PLAYERNAME%", Ma.HeroScript.pName);
				
				Em.eBody = txt;
				
				//Subject
				Em.eSubject = Ma.Gts.TheEmailsSubject[11, f];
				
			}
			
			//Save Texts
			SaveEmailTexts(Em,f);
			
		}
		
		//Obtener los textos segun el idioma
		SetEmailTexts(Em);
		
		//Sent
		Em.eSent = false;
		Em.eOpened = false;
		
		//Enviar el Email
		SendEmail(Em, Ma.HeroScript.pInt);
		
	}
	
}
