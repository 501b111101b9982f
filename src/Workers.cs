/*
 * Manages the pool of hireable workers and each player's four desks. CreateWorkers builds the
 * roster in Ma.Gc.Workers, and FillWorkers draws random unowned workers into the
 * Ma.Gc.AvailableWorkers offer slots. HireWorker, DismissWorker and ReposWorkers keep the desk
 * sprites in step with the owner fields held on both the worker and the player. DoWorking charges
 * for and starts a timed task, UpdateWorkers counts busy workers down and flags them finished, and
 * EndWorking applies the result and returns the worker to idle. The GetBonus methods read the same
 * desk arrays to turn a player's best worker of one type into a fixed bonus.
 */
using UnityEngine;

public class Workers {

	/// <summary>
	/// Shared game context. Every method reaches players, workers, texts and UI through it, so it
	/// must be set before any call.
	/// </summary>
	public MainClass Ma;
	/// <summary>
	/// Scratch reference reused by CreateWorkers, DoWorking, EndWorking and UpdateWorkers.
	/// EndWorking, when called from UpdateWorkers, reassigns it; the caller does not read it again
	/// in that iteration.
	/// </summary>
	Worker Wo;
	
	/// <summary>
	/// Takes the highest wLevel among the player's desks holding a type-1 worker (-1 marks an empty
	/// desk) and maps it 1→5, 2→10, 3→10, 4→15, 5→15. No matching worker, or a level outside 1..5,
	/// gives 0. If any type-1 worker has wWorkingUltimate set, not necessarily the best one, 25 is
	/// added, so level 4 with ultimate gives 40.
	/// </summary>
	public int GetBonusAdsMoney(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 25;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 1))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 5;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 15;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 15;
		}		

		if (ultimate)
			bonusCalc = bonusCalc + extraBonus;
		
		return bonusCalc;
	}
	/// <summary>
	/// Same scan over type-1 workers as GetBonusAdsMoney, with no ultimate term. The table starts
	/// paying only from level 3: 3→5, 4→10, 5→15.
	/// </summary>
	public int GetBonusAdsAudience(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 1))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 0;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 0;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 5;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 15;
		}
		
		return bonusCalc;
	}
	/// <summary>
	/// Scans type-2 workers and maps the best level to 1, 1, 2, 2, 3.
	/// </summary>
	public int GetBonusAudienceBlocks(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 10;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 2))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;	
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 1;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 1;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 2;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 2;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 3;
		}

		// Ultimate replaces the table value instead of adding to it, so level 5 gives 3, but 10
		// while any type-2 worker has ultimate.
		if (ultimate)
			bonusCalc = extraBonus;
		
		return bonusCalc;
	}
	/// <summary>
	/// Type-2 scan without ultimate: levels 1..5 give 0, 1, 3, 5, 7.
	/// </summary>
	public int GetBonusViewers(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 2))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 0;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 1;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 3;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 5;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 7;
		}		
		return bonusCalc;
	}
	/// <summary>
	/// Type-3 scan that grows by 30 per level, so level 4 gives 120.
	/// </summary>
	public int GetBonusFameActor(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 3))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 30;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 60;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 90;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 120;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 150;
		}		
		return bonusCalc;
	}
	/// <summary>
	/// Type-3 scan giving 10 per level. While any type-3 worker has ultimate, the result becomes a
	/// flat 100 whatever the level.
	/// </summary>
	public int GetBonusCostActor(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 100;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 3))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 20;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 30;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 40;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 50;
		}		
		if (ultimate)
			bonusCalc = extraBonus;
		return bonusCalc;
	}
	/// <summary>
	/// Type-3 scan giving 0, 0, 1, 2, 3. Ultimate replaces the result with 4, which is above the
	/// level-5 value.
	/// </summary>
	public int GetBonusPerformanceActor(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 4;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 3))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 0;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 0;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 1;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 2;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 3;
		}		
		
		if (ultimate)
			bonusCalc = extraBonus;
		return bonusCalc;
	}
	/// <summary>
	/// Type-5 scan giving 10 per level, so level 3 gives 30.
	/// </summary>
	public int GetBonusProductionPoints(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 5))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;
				}
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 20;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 30;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 40;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 50;
		}
		return bonusCalc;
	}
	
	/// <summary>
	/// Type-5 scan giving 10, 15, 20, 25, 30. Ultimate adds 20 on top, so level 2 with ultimate
	/// gives 35.
	/// </summary>
	public int GetBonusProductionTime(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 20;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 5))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 15;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 20;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 25;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 30;
		}		
		if (ultimate)
			bonusCalc = bonusCalc + extraBonus;

		return bonusCalc;
	}
	/// <summary>
	/// Type-6 scan giving 20..40 in steps of 5. Ultimate replaces it with 100. The integer result
	/// is returned as a float.
	/// </summary>
	public float GetBonusPirateMovie(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 100;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 6))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 20;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 25;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 30;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 35;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 40;
		}		
		if (ultimate)
			bonusCalc = extraBonus;
		return bonusCalc;
	}
	/// <summary>
	/// Type-6 scan with no ultimate term, giving 10 per level.
	/// </summary>
	public float GetBonusPiratePenaltyReduction(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 6))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;
				}
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 20;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 30;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 40;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 50;
		}
		return bonusCalc;
	}
	/// <summary>
	/// Type-7 scan giving 10 per level. Ultimate replaces it with 75.
	/// </summary>
	public float GetBonusFreshness(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 75;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 7))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;	
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 20;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 30;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 40;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 50;
		}		
		
		if (ultimate)
			bonusCalc = extraBonus;
		return bonusCalc;
	}
	
	/// <summary>
	/// Same type-7 scan, table and ultimate value as GetBonusFreshness.
	/// </summary>
	public float GetBonusReroll(int playerId){
		int i;
		int bonusCalc = 0;
		int maxBonus = 0;
		int extraBonus = 75;
		bool ultimate = false;
		for (i=0; i<4; i++)
		{
			if ((Ma.Gc.Players[playerId].pWorkers[i] > -1) && (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wType == 7))
			{
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel > maxBonus)
				{
					maxBonus = Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wLevel;					
				}
				if (Ma.Gc.Workers[Ma.Gc.Players[playerId].pWorkers[i]].wWorkingUltimate)
					ultimate = true;
			}
		}
		if (maxBonus == 1)
		{
			bonusCalc = 10;
		}else
			if (maxBonus == 2)
		{
			bonusCalc = 20;
		}else
			if (maxBonus == 3)
		{
			bonusCalc = 30;
		}else
			if (maxBonus == 4)
		{
			bonusCalc = 40;
		}else
			if (maxBonus == 5)
		{
			bonusCalc = 50;
		}		
		
		if (ultimate)
			bonusCalc = extraBonus;
		return bonusCalc;
	}

	
	/// <summary>
	/// Fills every offer slot still holding -1 with a random worker index; occupied slots are
	/// skipped. Candidates are picked at random and put through a chain of filters until one
	/// passes. The level filter follows the hero's pStatus. The first two slots take only type-0
	/// workers, and the rest take other types.
	/// </summary>
	public void FillWorkers(){
		 
		if (Ma.DebugMode)
			Debug.Log("Fill Workers");
		
		int j=0;
		int i;
		int numWorkers = Ma.Gc.Workers.Count;
		bool find;
		// Counts how many workers of each wType have been placed during this call. It is indexed
		// by wType, so every wType drawn must be below TypeWorkers.
		int []typeWorkers = new int[Ma.Gc.TypeWorkers];
		int orderType;
		int typeFind;
		int preventWhile;

		for (orderType=0; orderType < Ma.Gc.TypeWorkers; orderType++)
			typeWorkers[orderType]=0;

		while (j < Ma.Gc.MaxAvailableWorkers)
		{
			if (Ma.Gc.AvailableWorkers[j] == -1)
			{
				find=false;
				orderType=0;
				preventWhile=0;
				
				while (!find)
				{
					// Unity's integer Random.Range excludes its upper bound, so this draws an
					// index from 0 to numWorkers-1.
					orderType = (int) Random.Range(0,numWorkers);
					if (Ma.Gc.Workers[orderType] != null)
					{
						// After 3000 rejections the level filter is dropped. The slot-type,
						// ownership and duplicate checks below still apply.
						if (preventWhile < 3000){
							typeFind = Ma.Gc.Workers[orderType].wLevel;
							
							if (Ma.HeroScript.pStatus==0){ // sin trabajo
								if (typeFind<=2)
									find=true;
							}
							else
								if (Ma.HeroScript.pStatus==1){ // empleado
									if (typeFind<=2)
										find=true;
								}
								else
									if (Ma.HeroScript.pStatus==2){ // jefe
										if ((typeFind>1) && (typeFind<5))
											find=true;
									}
									else{ // experto
										if ((typeFind>2) && (typeFind<5))
											find=true;
									}
						}else{
							find=true;
						}
						
						if (find)
						{
							// Slots 0 and 1 accept only type-0 workers.
							if ((j==0) || (j==1))
							{
								if (Ma.Gc.Workers[orderType].wType!=0)
									find=false;
							}
							else
							{
								// Other slots refuse type 0. While j < TypeWorkers+1, a type
								// already placed is refused, which spreads those early slots
								// across different types.
								if (Ma.Gc.Workers[orderType].wType==0)
									find=false;
								else
									if ((j<Ma.Gc.TypeWorkers+1) && (typeWorkers[Ma.Gc.Workers[orderType].wType] > 0))
										find=false;
							}
						}
						
						if (find)
						{
							// The candidate must be unowned and must not already sit in any offer
							// slot, so a worker is never offered twice.
							if (Ma.Gc.Workers[orderType].wOwner == -1)
							{
								for (i=0; i< Ma.Gc.MaxAvailableWorkers; i++)
								{
									if (Ma.Gc.AvailableWorkers[i] == orderType){
										find=false;
									}
								}
							}
							else
							{
								find=false;
							}
						}
						
						// Only counted rejections move toward the 3000 cap that relaxes the level
						// filter.
						if (!find)
							preventWhile++;
					}
				}
				
				Ma.Gc.AvailableWorkers[j]=orderType;
				// Records the type so later slots in the same call avoid repeating it.
				typeWorkers[Ma.Gc.Workers[orderType].wType]++;
				j++;
				preventWhile=0;
			}
			else
				j++;
		}
		if (Ma.DebugMode)
			Debug.Log("Fill Workers END");
	}

	/// <summary>
	/// Builds the roster with MaxWorkers+1 entries. The index decides the type in blocks of 100:
	/// 0–99 type 0, 100–199 type 1, and so on, with 700 and up type 7.
	/// </summary>
	public void CreateWorkers(){
		int i;
		int j;
		int personalityBonus = 0;

		for (i=0; i<=Ma.Gc.MaxWorkers; i++)
		{
			Wo = new Worker();
			Wo.wId = i;
			Wo.wSex = Random.Range(0,2);
			Wo.wSex = 1;
			if (Wo.wSex == 0)
			{
				Wo.wName = Ma.Gc.nameM[Random.Range(0,Ma.Gc.nameM.Length)];
			}else{
				Wo.wName = Ma.Gc.nameW[Random.Range(0,Ma.Gc.nameW.Length)];
			}
			Wo.wSurname = Ma.Gc.surname[Random.Range(0,Ma.Gc.surname.Length)];
			Wo.wTotalName = (Wo.wName + " " + Wo.wSurname).ToUpper();
			Wo.wRace = Random.Range(0,2);

			// Type-0 workers also get a skill value per genre.
			if (i < 100)
			{							
				Wo.wType = 0;
				Wo.wLevel = i % 4 + 1;
				
				bool valid = false;
				Wo.skCat = new float[Ma.Gc.MaxGenres];
				
				// Rerolls all genre skills until the summed whole-number skills map back to the
				// worker's level through GetLevelFromSkills.
				while (!valid)
				{
					personalityBonus = 0;
					for (j=0; j<Ma.Gc.MaxGenres; j++)
					{
						Wo.skCat[j] = Ma.GiveRandomFromLevel(Wo.wLevel);
						personalityBonus = personalityBonus + (int)Wo.skCat[j];
					}
					if (Wo.wLevel == Ma.GetLevelFromSkills(personalityBonus))
						valid = true;
				}
					
				Wo.wSalary = personalityBonus * Random.Range(200,300);
			}
			else 
				if (i < 200) 
			{							
				Wo.wType = 1;
			}else	
				if (i < 300) 
			{							
				Wo.wType = 2;				
			}else	
				if (i < 400) 
			{		
				Wo.wType = 3;				
			}else
				if (i < 500) 
			{		
				Wo.wType = 4;				
			}else
				if (i < 600) 
			{		
				Wo.wType = 5;				
			}else
				if (i < 700) 
			{		
				Wo.wType = 6;				
				Wo.DoHacker();
			}else
			{		
				Wo.wType = 7;
			}
			
			// Levels cycle 1 to 4 with the index, so i=6 gives level 3. No worker starts at level
			// 5.
			Wo.wLevel = i % 4 + 1;
			// Salary is the level times a draw from 3500 to 4999, so level 3 earns between 10500
			// and 14997.
			Wo.wSalary = Wo.wLevel * Random.Range(3500,5000);
			Wo.Portrait();
			// Inserting in index order keeps each worker's list position equal to its wId, which
			// other methods rely on when they look workers up by id.
			Ma.Gc.Workers.Insert(i, Wo);			
		}
	}

	
	/// <summary>
	/// A worker is free when wOwner is -1 or lower.
	/// </summary>
	public bool AvailableWorker(int workerId){
		if (Ma.Gc.Workers[workerId].wOwner > -1)
			return false;
			
		return true;
	}
	
	/// <summary>
	/// Picks a random worker that has no owner and is not on offer, then hires it into desk pos for
	/// the given player. The loop keeps drawing until such a worker exists; the type is not
	/// checked.
	/// </summary>
	public void HireWorkerIA(int playerId, int pos){
		int i,j;	
		bool find=false;
		
		i=0;
		while (!find)
		{
			find = true;
			i = Random.Range(0,Ma.Gc.Workers.Count);			
			Worker Wo;
			Wo = Ma.Gc.Workers[i];			
			
			if (Wo.wOwner != -1)
			{
				find=false;
			}
			else
			{
				for (j=0; j< Ma.Gc.MaxAvailableWorkers; j++)
				{
					if (Ma.Gc.AvailableWorkers[j] == i)
						find=false;
				}
			}
		}
		// doAssign true writes the ownership fields on both the worker and the player.
		HireWorker(playerId, i, pos, true);
	}
	
	
	/// <summary>
	/// Redraws all twelve desks, three players with four each. Each desk is cleared first, then
	/// occupied desks are redrawn through HireWorker with doAssign false, so no ownership data
	/// changes.
	/// </summary>
	public void ReposWorkers(){
		int j;
		int i;
		for (j=0; j<=2; j++)
			for (i=0; i<=3; i++)
		{
			RemoveWorkerByPos(j, i);
			
			if (Ma.Gc.Players[j].pWorkers[i]> -1)
				HireWorker(Ma.Gc.Players[j].pInt, Ma.Gc.Players[j].pWorkers[i], i, false);
		}
	}

	/// <summary>
	/// Sets the desk at WorkerScriptArray[playerId,pos] to the "on" sprite, binds the worker id,
	/// refreshes its tip and draws the working picture. With doAssign set, it also links the worker
	/// and player both ways and stamps wDayHired; PaySalary reads that stamp.
	/// </summary>
	public void HireWorker(int playerId, int workerId, int pos, bool doAssign){
		WorkerScript Ws;
		Ws = Ma.WorkerScriptArray[playerId,pos];
		
		Transform wsTransform= Ws.transform;
		SpriteRenderer thisSpriteRenderer = wsTransform.GetComponent<SpriteRenderer>();		
		thisSpriteRenderer.sprite = Ma.resourcesClass.GetItemByName("worker_computer_on");
		
		Ws.workerId = workerId;
		Ws.DoTip();
		
		Transform workingTransform= wsTransform.FindChild("Working");
		WorkerPicture wPicture = workingTransform.GetComponent<WorkerPicture>();
		wPicture.DrawWorking(workerId);

		if (doAssign)
		{
			Ma.Gc.Workers[workerId].wOwner = playerId;
			Ma.Gc.Workers[workerId].wDesk = pos;
			Ma.Gc.Workers[workerId].wDayHired = Ma.Gt.tDay;
			Ma.Gc.Players[playerId].pWorkers[pos] = workerId;
			
			// Only the hero's hires produce a log line with the name and salary.
			if (Ma.Gc.Workers[workerId].wOwner == Ma.HeroScript.pInt)
			{
				string tt=Ma.Gts.TheCombatlogTxt[10, Ma.Gc.Lang].Replace("%WORKER%", Ma.Gc.Workers[workerId].wTotalName);
				tt=tt.Replace("%GOLD%", Ma.FormatGold(Ma.Gc.Workers[workerId].wSalary));
				Ma.GL.SetText(tt);
			}
		}
		
		// This runs for the hero whether or not doAssign is set, so ReposWorkers also reaches it.
		if (playerId ==  Ma.HeroScript.pInt)
			Ma.STEAM.UnlockAchievement(30);
		
	}

	/// <summary>
	/// Acts only on the hero's own worker, and only when modifyMoney accepts a charge of one
	/// salary. It then resets the desk visuals and clears the ownership links.
	/// </summary>
	public void DismissWorker(int workerId)	{
		Worker Wo;
		
		Wo = Ma.Gc.Workers[workerId];	
		
		if ((Wo.wOwner == Ma.HeroScript.pInt) && (Ma.HeroScript.modifyMoney(-Wo.wSalary, false)))
		{
			WorkerScript Ws;
			Ws = Ma.WorkerScriptArray[Wo.wOwner,Wo.wDesk];

			Transform wsTransform= Ws.transform;
			Transform workingTransform= wsTransform.FindChild("Working");
			WorkerPicture wPicture = workingTransform.GetComponent<WorkerPicture>();
			wPicture.Remove();

			SpriteRenderer thisSpriteRenderer = wsTransform.GetComponent<SpriteRenderer>();		
			thisSpriteRenderer.sprite = Ma.resourcesClass.GetItemByName("worker_computer_off");
			Ws.RemoveWorker();
			
			// Must run before wOwner and wDesk are reset below. Wo refers to the same list entry,
			// so those reads would give -1 afterwards.
			Ma.Gc.Players[Wo.wOwner].pWorkers[Wo.wDesk] = -1;
			Ma.Gc.Workers[workerId].wOwner = -1;
			Ma.Gc.Workers[workerId].wDesk = -1;			

			Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 5, Wo.wSalary);

			string tt=Ma.Gts.TheCombatlogTxt[12, Ma.Gc.Lang].Replace("%WORKER%", Wo.wTotalName);
			tt=tt.Replace("%GOLD%", Ma.FormatGold(Wo.wSalary));
			Ma.GL.SetText(tt);
			
			Ma.S_WorkerWorking.HideScreen();
		}
	}

	/// <summary>
	/// Resets only the desk visuals and the desk script. It leaves the ownership fields on the
	/// worker and the player untouched.
	/// </summary>
	private void RemoveWorkerByPos(int playerId, int posId){
		WorkerScript Ws;
		Ws = Ma.WorkerScriptArray[playerId,posId];
		
		Transform wsTransform= Ws.transform;
		Transform workingTransform= wsTransform.FindChild("Working");
		WorkerPicture wPicture = workingTransform.GetComponent<WorkerPicture>();
		wPicture.Remove();
		
		SpriteRenderer thisSpriteRenderer = wsTransform.GetComponent<SpriteRenderer>();		
		thisSpriteRenderer.sprite = Ma.resourcesClass.GetItemByName("worker_computer_off");
		Ws.RemoveWorker();
	}
	
	/// <summary>
	/// Empties one offer slot and lets FillWorkers refill it. Slots already holding a worker are
	/// kept.
	/// </summary>
	public void ReplaceWorker(int posArray){
		Ma.Gc.AvailableWorkers[posArray]= -1;
		FillWorkers();
	}
	
	/// <summary>
	/// Empties every offer slot and redraws them all.
	/// </summary>
	public void redoArrWorkers(){
		int i;
		for (i=0; i<Ma.Gc.MaxAvailableWorkers; i++)
			Ma.Gc.AvailableWorkers[i] = -1;
		
		FillWorkers();
	}
	
	/// <summary>
	/// Charges the hero the combined salary of its desk workers. Workers hired on the current day
	/// are left out.
	/// </summary>
	public void PaySalary(){
		int i;
		int p=Ma.HeroScript.pInt;
		int total =0;
		for (i=0; i<4; i++)
		{
			// Example: salaries of 8000 and 12000, with the second worker hired today, give a
			// total of 8000.
			if ((Ma.Gc.Players[p].pWorkers[i]>-1) && (Ma.Gc.Workers[Ma.Gc.Players[p].pWorkers[i]].wDayHired != Ma.Gt.tDay))
				total = total + Ma.Gc.Workers[Ma.Gc.Players[p].pWorkers[i]].wSalary;
		}
		
		if (total>0)
		{
			// The success result of modifyMoney is not checked here, and nothing is charged or
			// logged when the total is 0.
			Ma.HeroScript.modifyMoney(-total, true);
			Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay,19, total);
			
			string tt=Ma.Gts.TheCombatlogTxt[24, Ma.Gc.Lang].Replace("%GOLD%", Ma.FormatGold(total));
			Ma.GL.SetText(tt);		
		}
	}	

	/// <summary>
	/// Starts a task only for an owned worker that is idle and not waiting in the finished state.
	/// workType selects the task: 1 is level-up, 2 a script, 30 a pre-sequel script, 3–17 a
	/// marketing entry at index workType-3, and 20 the ultimate. Any other value takes the level-up
	/// time without a charge. The task starts only when the payment succeeds.
	/// </summary>
	public void DoWorking(int workerId, int workType){
		
		bool can=false;
		int cost=0;
		Wo = Ma.Gc.Workers[workerId];
		
		if ((Wo.wWorking == 0) && (Wo.wWorkingFinished == 0) && (Wo.wOwner > -1))
		{			
			if (workType == 1){
				// The cost and time tables are indexed by level-1, so levels 1..5 use entries
				// 0..4.
				cost = Ma.Gc.CostWorkingLevelUp[Wo.wLevel-1];
				if (Ma.HeroScript.modifyMoney(-cost, false)){
					can=true;
					Wo.wWorkingTimeLeft = Wo.wWorkingTimeTotal = Ma.Gc.TimeWorkingLevelUp[Wo.wLevel-1];
					Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay,3, cost);	
				}
			}			
			else if (workType == 2){	
				// Cost and time both come from the worker's skill in the genre already stored in
				// wWorkingScriptGenre. A skill of 7 costs 7000 and takes 80.
				int genre = Ma.Gc.Workers[workerId].wWorkingScriptGenre;	
				int costWork = CalcCostScript(Ma.Gc.Workers[workerId].skCat[genre]);
				
				if (Ma.HeroScript.modifyMoney(-costWork, false))
				{
					int timeWork = CalcTimeScript(Ma.Gc.Workers[workerId].skCat[genre]);				
					can=true;					
					Wo.wWorkingTimeLeft = Wo.wWorkingTimeTotal = timeWork;
					Wo.wWorkingScriptPreSequel = false;
					Wo.wWorkingScriptPreSequelId = -1;					
					Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay,4, costWork);
					cost=costWork;
				}				
			}
			else if (workType == 30){	
				int genre = Ma.Gc.Workers[workerId].wWorkingScriptGenre;	
				// Same as the script case at five times the cost, so a skill of 7 costs 35000. It
				// also stores the pre-sequel movie id from the working screen.
				int costWork = CalcCostScriptPreSequel(Ma.Gc.Workers[workerId].skCat[genre]);
				
				if (Ma.HeroScript.modifyMoney(-costWork, false))
				{
					int timeWork = CalcTimeScript(Ma.Gc.Workers[workerId].skCat[genre]);				
					can=true;					
					Wo.wWorkingTimeLeft = Wo.wWorkingTimeTotal = timeWork;
					Wo.wWorkingScriptPreSequel = true;
					Wo.wWorkingScriptPreSequelId = Ma.S_WorkerWorking.moviePreSequelId;					
					Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay,4, costWork);				
					cost=costWork;
				}				
			}
			else if ((workType >= 3) && (workType <= 17))	{
				// A marketing entry that is not available only shows the already-owned notice and
				// starts nothing.
				if (Ma.Mks.availableMarketing(workType-3)){ 
				//MARKETING
					if (Ma.HeroScript.modifyMoney(-Ma.Gc.Marketings[workType-3].maCost, false))
					{
						Wo.wWorkingTimeLeft = Wo.wWorkingTimeTotal = Ma.Gc.Marketings[workType-3].maTime;
						can=true;
						cost = Ma.Gc.Marketings[workType-3].maCost;
						Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay,18, cost);	
					}
				} else {
					Ma.La.AlreadyOwned();
				}
			}
			else if (workType == 20){
				cost = Ma.Gc.CostWorkingUltimate;
				if (Ma.HeroScript.modifyMoney(-cost, false)){
					Wo.wWorkingTimeLeft = Wo.wWorkingTimeTotal = Ma.Gc.TimeWorkingUltimate;
					// The flag stays set until EndWorking clears it, and the GetBonus methods read
					// it while it is set.
					Wo.wWorkingUltimate = true;
					can=true;
					Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay,18, cost);	
				}
			}
			else
			{
				Wo.wWorkingTimeLeft = Wo.wWorkingTimeTotal = Ma.Gc.TimeWorkingLevelUp[Wo.wLevel-1];
				can=true;
			}
		}	
		
		// wWorking=1 hands the worker to UpdateWorkers for the countdown. cost is 0 on the free
		// path.
		if (can)
		{
			Wo.wWorkingType=workType;
			Wo.wWorking=1;
			if (Wo.wOwner == Ma.HeroScript.pInt)
			{
				string tt=Ma.Gts.TheCombatlogTxt[9, Ma.Gc.Lang].Replace("%WORKER%", Wo.wTotalName);
				tt=tt.Replace("%GOLD%", Ma.FormatGold(cost));
				Ma.GL.SetText(tt);
			}
		}
	}

	/// <summary>
	/// A skill up to 5 takes 60. Above that, each skill point adds 10, truncated, so 8.5 gives 95.
	/// </summary>
	public int CalcTimeScript(float level){
		if (level <= 5f)
			return 60;
		
		return (int)(60f + 10f * (level - 5f));
	}
	
	public int CalcCostScript(float level){
		return (int)(1000f * level);
	}
	
	public int CalcCostScriptPreSequel(float level){
		return (int)(5000f * level);
	}
	
	
	/// <summary>
	/// Applies a finished task and returns the worker to idle. A script whose sReady flag is false
	/// is the exception: it opens the script screen, and the worker stays in the finished state.
	/// </summary>
	public void EndWorking(int workerId){
		bool can=false;
		
		Wo = Ma.Gc.Workers[workerId];
		
		if (Wo.wWorkingFinished == 1)
		{
			if (Wo.wWorkingType == 1)
			{
				can=true;
				// A level-5 worker still ends the task, but it does not level up.
				if (Wo.wLevel < 5)
				{
					Wo.LevelUp();
					
					if ((Wo.wOwner == Ma.HeroScript.pInt) && (Wo.wLevel == 5))
							Ma.STEAM.UnlockAchievement(31);
					
				}
			}
			else
				if ((Wo.wWorkingType == 2) || (Wo.wWorkingType == 30))
			{
				int iMovie;
				int preSeq=-1;
				if (Wo.wWorkingScriptPreSequel)
					preSeq= Ma.Gc.Workers[workerId].wWorkingScriptPreSequelId;
					
				iMovie = Ma.Scs.createScript(Ma.HeroScript.pInt,  workerId, Ma.Gc.Workers[workerId].wWorkingScriptGenre,preSeq);
				// When the script is not ready, can stays false, so the worker keeps
				// wWorkingFinished set.
				if (!Ma.Gc.Scripts[iMovie].sReady)
				{
					Ma.S_WorkerWorking.HideScreen();
					Ma.S_Script.ShowScreen();
					Ma.S_Script.SetText(iMovie);				
				}
				else
				{
					can=true;
					// Clears the script fields only once the script is ready, then may raise the
					// writer's genre skill.
					Ma.Gc.Workers[workerId].wWorkingScriptGenre = -1;
					Ma.Gc.Workers[workerId].wWorkingScriptId = -1;
					Ma.Gc.Workers[workerId].wWorkingScriptPreSequelId = -1;
					
					CheckLevelUpScripter(iMovie, workerId);	
					
					if ((Wo.wOwner == Ma.HeroScript.pInt) && (Wo.wLevel == 5))
							Ma.STEAM.UnlockAchievement(31);
				}
			}
			else if ((Wo.wWorkingType >= 3) && (Wo.wWorkingType <= 17))			{
				can=true;
				Ma.Mks.buyMarketing(Wo.wOwner, (Wo.wWorkingType-3));
			}			
			else if (Wo.wWorkingType == 20)			{
				can=true;
				Wo.wWorkingUltimate = false;
			}			
			// Resetting these three fields is what lets DoWorking accept a new task.
			if (can)
			{
				Wo.wWorking = 0;			
				Wo.wWorkingFinished = 0;
				Wo.wWorkingType = 0;
			}
			
			// Refreshes the desk tooltip in every finished case, including the one where the
			// worker stays finished.
			Ma.WorkerScriptArray[Wo.wOwner, Wo.wDesk].DoTip();	
		}

	}
	
	
	/// <summary>
	/// May raise the writer's skill in the script's genre after a finished script, based on the
	/// script's worker-quality and random scores. A worker-quality score of 10 changes nothing.
	/// </summary>
	private void CheckLevelUpScripter(int idScript, int idWorker){
		Script Sc = Ma.Gc.Scripts[idScript];
		Worker W = Ma.Gc.Workers[idWorker];
		float rDone = Sc.sRandomDone;
		float wDone = Sc.sQualityWorkerDone; 
		bool find=false;
		int toSum=1;
		
		if (wDone==10)
			return;
		
		
		// At a worker-quality score of 5 or less the skill always rises. It rises by 2 when that
		// score is below 5 and the random score is at least 9, so 4 and 9.5 give +2.
		if (wDone <= 5)
		{			
			find=true;
			if ((wDone<5) && (rDone>=9))
				toSum = 2;
		}
		else
		{
			// Above 5, the skill rises only when the random score is at least the worker-quality
			// score, so 7 and 6 change nothing.
			if (rDone >= wDone)
				find=true;			
		}
		
		if (find)
		{				
			// The check is made before adding, so a skill below 10 can still take the full
			// increment.
			if (W.skCat[Sc.sGenre] < 10){
				W.skCat[Sc.sGenre] = W.skCat[Sc.sGenre] + toSum;	
				string tt=Ma.Gts.TheCombatlogTxt[20, Ma.Gc.Lang].Replace("%WORKER%", W.wTotalName);
				tt=tt.Replace("%GENRE%", Ma.Gc.GenresGc[Sc.sGenre]);
				tt=tt.Replace("%NUM%", toSum.ToString());
				Ma.GL.SetText(tt);
				
			
				int i;
				int personalityBonus=0;
				// The level is recomputed from the summed whole-number skills, the same rule
				// CreateWorkers uses when it generates the skills.
				for (i=0; i<Ma.Gc.MaxGenres; i++)
				{
					personalityBonus = personalityBonus + (int)W.skCat[i];
				}
				
				W.wLevel = Ma.GetLevelFromSkills(personalityBonus);
			}
		}
	}
	
	
	/// <summary>
	/// Advances every busy worker at all twelve desks by one unit of time. When the timer reaches
	/// 0, the worker is flagged finished.
	/// </summary>
	public void UpdateWorkers(){
		
		int i;
		int posArr;
		int workerId;
		for (i=0; i<=2; i++)
			for (posArr=0; posArr<=3; posArr++)
		{
			workerId = Ma.Gc.Players[i].pWorkers[posArr];
			if (workerId > -1)
			{
				Wo = Ma.Gc.Workers[workerId];
				if ((Wo.wWorking == 1) && (Wo.wWorkingFinished == 0))
				{
					Wo.wWorkingTimeLeft = Wo.wWorkingTimeLeft - 1f;
					// Timers start from whole numbers and drop by exactly 1 each call, so a timer
					// of 60 reaches 0 on the 60th call.
					if (Wo.wWorkingTimeLeft == 0)
					{					
						Wo.wWorkingFinished = 1;
						if (Wo.wOwner == Ma.HeroScript.pInt)
						{
							string tt=Ma.Gts.TheCombatlogTxt[8, Ma.Gc.Lang].Replace("%WORKER%", Wo.wTotalName);
							Ma.GL.SetText(tt);
							Ma.Em.SendEmailEndWorking(Wo.wId,Wo.wWorkingType);
							// For the hero, script tasks (2 and 30) are left in the finished state
							// instead of being ended here, while other tasks end at once. Tasks of
							// other players always end at once.
							if (Wo.wWorkingType != 2 && Wo.wWorkingType != 30)
							{
								EndWorking(Wo.wId);					
							}
						}
						else
						{
							EndWorking(Wo.wId);
						}
					}
				}
			}
		}
	}
}
