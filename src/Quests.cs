/*
 * Builds and tracks a fixed set of 26 quests. initQuests clears Ma.Gc.Quests, GetQuests inserts
 * one Quest per table entry, and GenerateQuests shuffles them and sets difficulty, time, rating,
 * year range and reward, adding each shuffled index to the hero's pQuests. BeginQuest sends the
 * quest email and marks the quest active. CompleteQuest checks the movie in the hero's current day
 * block and pays the reward. BeginQuest and CompleteQuest index Ma.Gc.Quests, so initQuests must
 * run before them.
 */
using UnityEngine;

public class Quests {
	
	/* ====================== */
	/*         QUESTS         */
	/* ====================== */
	
	public MainClass Ma;
		
	/// <summary>
	/// Must match the length of the three tables below, because every loop indexes them up to this
	/// count.
	/// </summary>
	private const int maxQuests = 26;
	private int[] genreQuest;
	private int[] typeQuest;
	private int[] imageQuest;

	public Quests() {
		
		// Genre limit for each quest, in pairs. A value of -1 means no limit: CheckQuest skips the
		// genre test, BeginQuest omits the genre line, and no +5000 bonus is added.
		genreQuest = new int[26] {
			-1,-1, 
			0,0,
			1,1,
			2,2,
			3,3,
			4,4,
			5,5,
			6,6,
			7,7,
			8,8,
			9,9,
			10,10,
			11,11
		};
		// Type picks the year window and the reward formula in GenerateQuests: 0 allows any year,
		// 1 sets a minimum year and adds a bonus, and any other value sets a maximum year.
		typeQuest = new int[26] {
			0,1, 
			1,0, 
			0,1,
			0,1,
			0,1,
			1,2,
			0,2,
			0,1,
			0,2,
			0,2,
			0,1,
			0,1,
			0,1
		};
		imageQuest = new int[26] {
			3,3, 
			0,1, 
			0,1,
			1,1,
			1,0,
			1,4,
			0,1,
			1,1,
			0,1,
			0,0,
			0,1,
			1,2,
			0,0
		};
	}

	public void CompleteQuest (int id){
		Quest quest = Ma.Gc.Quests[id];
		
		// Movie id stored in the hero's day block for the current ActBlock; -1 means no movie.
		int success = Ma.Au.dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bMovie;
		bool entrego = false;
		
		if(success > -1 && CheckQuest(id, success)){
			// Award gold
			entrego = true;
			Ma.HeroScript.modifyMoney(quest.qRewardGold, false);
			Ma.HeroScript.IncrementFame(quest.qRewardFame, true, false);
			
			string txt = Ma.Gts.TheCombatlogTxt[13, Ma.Gc.Lang].Replace("%GOLD%", Ma.FormatGold(quest.qRewardGold));
			Ma.GL.SetText(txt);
			
			// Records the reward amount for the hero on the current day.
			Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 8, quest.qRewardGold);
			
			if(quest.qRewardGold > Ma.HeroScript.bestQuestMoney){
				Ma.HeroScript.bestQuestMoney = quest.qRewardGold;
			}
			Ma.STEAM.UnlockAchievement(20);

			if(quest.qType == 2){
				Ma.STEAM.UnlockAchievement(21);
			}
		}
		
		
		// Cleared whether or not the reward was paid, so a quest is only ever settled once.
		Ma.HeroScript.pQuestActive = -1;
		
		
		if(!entrego){ 
			string txt = Ma.Gts.TheCombatlogTxt[14, Ma.Gc.Lang];
			Ma.GL.SetText(txt);
		}
	}//Ends completeQuest.
	
	public bool CheckQuest(int questId, int movieId){
		
		if(movieId == -1){ return false; }
		
		Quest quest = Ma.Gc.Quests[questId];
		Movie movie = Ma.Gc.Movies[movieId];
		
		bool ret = true;
		if(quest.qGenre != -1 && movie.mGenre != quest.qGenre){	ret = false; }
		// The 0.001 tolerance lets a float rating that equals the requirement pass despite
		// rounding, for example 6.8 against 68*0.1f.
		if(movie.mRating+0.001f < quest.qRating){ ret = false; 	}
		// Both year bounds are inclusive. mYear is parsed as an int, so a year that is not a
		// number makes int.Parse throw.
		if(int.Parse(movie.mYear) < quest.qMinYear || int.Parse(movie.mYear) > quest.qMaxYear){ ret = false; }
		
		return ret;
	}//Ends CheckQuest():Bool
	
	public void initQuests(){
		
		// Clearing comes first because GetQuests inserts at index i; old entries would otherwise
		// be pushed back.
		Ma.Gc.Quests.Clear();//Clear all quests.
		
		GetQuests();//Get all generic quests from the catalog.
		
		GenerateQuests();//Randomize and generate current quests.
	}//Ends initQuests()
	
	public void GenerateQuests(){
		
		int i;
		Quest nq;
		
		//Create random numbers.
		int[] TRndN = new int[maxQuests];
		for(i=0;i<maxQuests;i++){ TRndN[i] = i; }
		
		//Shuffle order.
		bool valid = false;
		// -2 matches no genre, so the first quest always passes. The loop reshuffles until no two
		// neighbours share a genre, and the two quests with -1 count as the same genre.
		int lgenre = -2;
		while(!valid){
			Ma.ShuffleArray<int>(TRndN);
			valid = true;
			for(i=0;i<maxQuests;i++){
				if(Ma.Gc.Quests[TRndN[i]].qGenre != lgenre){
					lgenre = Ma.Gc.Quests[TRndN[i]].qGenre;
				}else{
					valid = false;
					break;
				}
			}
		}
		
		// The position i in the shuffled order, not the quest id, sets the difficulty. On
		// GameDificulty 0, positions 0–1 get -1, 2–3 get 0, 4–7 get 1 and the rest get 2.
		// Otherwise the breaks fall at 3, 6 and 14, and after day 20 every quest gets 2.
		for(i=0;i<maxQuests;i++){
			
			nq = Ma.Gc.Quests[TRndN[i]];

			//Quest dificulty
			int dif;
			if(Ma.Gt.tDay > 20){
				dif = 2;
			}else if(Ma.Gc.GameDificulty == 0){
				if(i<2){
					dif = -1;	
				}else if(i<4){
					dif = 0;
				}else if(i<8){
					dif = 1;
				}else{
					dif = 2;
				}
			}else{
				if(i<3){
					dif = -1;	
				}else if(i<6){
					dif = 0;
				}else if(i<14){
					dif = 1;
				}else{
					dif = 2;
				}	
			}
			nq.qDificulty = dif;
			// Integer Random.Range excludes its maximum, so the hour is 15–18 and the minute is
			// 0–58.
			nq.qHourlaunch = Random.Range(15,19);
			nq.qMinutelaunch = Random.Range(0,59);
			
			//Check valid time for quest.
			bool valid2 = false;
			// qTime is drawn from 21–25. On a day where IsDayAward(i+1) is true, it is drawn again
			// while it equals THoursMin + BlockAwards + 1.
			while(!valid2){
				nq.qTime = Random.Range(21,maxQuests);//21 for awards...
				
				if(Ma.Aw.IsDayAward(i+1)){
					if(nq.qTime != Ma.Gc.THoursMin + Ma.Gc.BlockAwards+1){
						valid2 = true;
					}
				}else{
					valid2 = true;
				}
			}
			
			// CalculateRewards
			if(dif == -1){
				nq.qRating = Random.Range(35,51)*0.1f;
				nq.qTAd = Ma.Gts.TheTxt[406, Ma.Gc.Lang];
				nq.qRewardFame = 1;

				if(nq.qType == 0){
					nq.qMinYear = 0000;
					nq.qMaxYear = 2100;
					nq.qRewardGold = (int)(nq.qRating*4000);
				}else if(nq.qType == 1){
					nq.qMinYear = 1995;
					nq.qMaxYear = 2100;
					nq.qTNewad = Ma.Gts.TheTxt[407, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*4000)+5000;
				}else{
					nq.qMinYear = 0000;
					nq.qMaxYear = 2000;
					nq.qTOldad = Ma.Gts.TheTxt[408, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*4000);
				}
			}else if(dif == 0){
				nq.qRating = Random.Range(40,65)*0.1f;
				nq.qTAd = Ma.Gts.TheTxt[406, Ma.Gc.Lang];
				nq.qRewardFame = 1;

				if(nq.qType == 0){
					nq.qMinYear = 0000;
					nq.qMaxYear = 2100;
					nq.qRewardGold = (int)(nq.qRating*4000);
				}else if(nq.qType == 1){
					nq.qMinYear = 2000;
					nq.qMaxYear = 2100;
					nq.qTNewad = Ma.Gts.TheTxt[407, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*4000)+5000;
				}else{
					nq.qMinYear = 0000;
					nq.qMaxYear = 2000;
					nq.qTOldad = Ma.Gts.TheTxt[408, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*4000);
				}
			}else if(dif == 1){
				nq.qRating = Random.Range(68,85)*0.1f;
				nq.qTAd = Ma.Gts.TheTxt[409, Ma.Gc.Lang];
				nq.qRewardFame = 1;
	
				if(nq.qType == 0){
					nq.qMinYear = 0000;
					nq.qMaxYear = 2100;
					nq.qRewardGold = (int)(nq.qRating*9000);
				}else if(nq.qType == 1){
					nq.qMinYear = 2007;
					nq.qMaxYear = 2100;
					nq.qTNewad = Ma.Gts.TheTxt[410, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*9000)+10000;
				}else{
					nq.qMinYear = 0000;
					nq.qMaxYear = 1990;
					nq.qTOldad = Ma.Gts.TheTxt[411, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*9000)+10000;
				}
			}else{
				nq.qRating = Random.Range(84,91)*0.1f;
				nq.qTAd = Ma.Gts.TheTxt[412, Ma.Gc.Lang];
				nq.qRewardFame = 1;

				if(nq.qType == 0){
					nq.qMinYear = 0000;
					nq.qMaxYear = 2100;
					nq.qRewardGold = (int)(nq.qRating*12000);
				}else if(nq.qType == 1){
					nq.qMinYear = 2012;
					nq.qMaxYear = 2100;
					nq.qTNewad = Ma.Gts.TheTxt[413, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*12000)+20000;
				}else{
					nq.qMinYear = 0000;
					nq.qMaxYear = 1990;
					nq.qTOldad = Ma.Gts.TheTxt[414, Ma.Gc.Lang];
					nq.qRewardGold = (int)(nq.qRating*12000)+20000;
				}
			}
			
			// Increase if has genre limit
			if(nq.qGenre > -1){
				nq.qRewardGold += 5000;
			}
			// The multiplication comes after the genre bonus, so a genre limit adds 25000 to the
			// final reward.
			nq.qRewardGold *= 5;
			
			// Appends to the hero's list without clearing it first.
			Ma.HeroScript.pQuests.Add(TRndN[i]);
		}
	}//Ends GenerateQuests()
	
	private void GetQuests(){
		for(int i=0;i<maxQuests;i++){
			Quest nq = new Quest();
			nq.qId = i;
			nq.qGenre = genreQuest[i];
			nq.qType = typeQuest[i];
			nq.qImage = imageQuest[i];
			Ma.Gc.Quests.Insert(i, nq);
			nq = null;
		}
	}
	
	/// <summary>
	/// Builds the quest email once per language: a body with placeholders filled in, a requirements
	/// summary and a rewards summary. Each language is saved through SaveEmailTexts, then
	/// SetEmailTexts is given the email holding the last language's texts.
	/// </summary>
	public void BeginQuest(int id){
		Quest q = Ma.Gc.Quests[id];
		
		Email nm = new Email();
		
		// Set Texts:
		for(int i=0; i < Ma.Gts.MaxLangs; i++){
			// body
			string T = Ma.Gts.TheQuests[q.qId, i];
			T = T.Replace("%RATING%", q.qRating.ToString("F1"));
			T = T.Replace("%TIME%", Ma.Gt.FormatTimeFunction(q.qTime,0));
			T = T.Replace("%AD%", q.qTAd);
			T = T.Replace("%NEWAD%", q.qTNewad);
			T = T.Replace("%OLDAD%", q.qTOldad);
			T = T.Replace("%MINYEAR%", q.qMinYear.ToString());
			T = T.Replace("%MAXYEAR%", q.qMaxYear.ToString());
			T = T.Replace("%REWARDGOLD%", Ma.FormatGold(q.qRewardGold));
			
			// Limits
			string TQuest = Ma.Gts.TheTxt[201,i] + "\n\n";
			TQuest += "<color='#999'>"+Ma.Gts.TheTxt[202,i]+":</color> "+Ma.Gt.FormatTimeFunction(q.qTime,0)+"H";
			// Requirement lines appear only for real limits: a genre above -1, a minimum year
			// above 0, or a maximum year below 2100.
			if(q.qGenre > -1){
				TQuest += "\n<color='#999'>"+Ma.Gts.TheTxt[194,i]+":</color> "+Ma.Gts.GetGenreTxt(q.qGenre);
			}
			TQuest += "\n<color='#999'>"+Ma.Gts.TheTxt[195,i]+":</color> "+q.qRating.ToString("F1");
			if(q.qMinYear > 0){
				TQuest += "\n<color='#999'>"+Ma.Gts.TheTxt[196,i]+":</color> "+q.qMinYear.ToString();
			}
			if(q.qMaxYear < 2100){		
				TQuest += "\n<color='#999'>"+Ma.Gts.TheTxt[197,i]+":</color> "+q.qMaxYear.ToString();
			}
			
			// rewards
			string TQuestReward = "<color='#999'>"+Ma.Gts.TheTxt[198,i]+":</color> "+Ma.FormatGold(q.qRewardGold)+"$";
			TQuestReward += "\n<color='#999'>"+Ma.Gts.TheTxt[199,i]+":</color> "+q.qRewardFame;
			
			
			nm.eBody = T;
			nm.eSender = Ma.Gts.TheQuestsSender[q.qId, i];
			nm.eSubject = Ma.Gts.TheTxt[200, i];//genericText
			
			nm.eQuestTxt = TQuest;
			nm.eQuestRewardTxt = TQuestReward;
			
			Ma.Em.SaveEmailTexts(nm, i);
		}
			
		// Put things in the cache (set text)
		Ma.Em.SetEmailTexts(nm);
		
		// Other Details
		nm.eSenderType = 2;
		nm.eSenderId = q.qId;
		
		nm.eDay = Ma.Gt.tDay;
		nm.eHour = Ma.Gt.tHours;
		// Stamped one minute after the current game time.
		nm.eMinute = Ma.Gt.tMinutes+1;
		nm.eQuest = true;
		nm.eSent = false;
		nm.eOpened = false;
		
		Ma.Em.SendEmail(nm, Ma.HeroScript.pInt);
	
		Ma.HeroScript.pQuestActive = id;// Not q.qId, as that refers to the quest id rather than the quest number.
	}
	
	public int MaxQuests {
		get { return maxQuests; }
	}
}
