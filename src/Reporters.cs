/*
 * Builds the pool of hireable workers and the fixed roster of reporters. Both methods read and
 * write shared game state through Ma.Gc, and FillWorkers also reads the hero's pStatus.
 * FillWorkers fills only the empty slots of AvailableWorkers, using random draws that must pass
 * level, type and ownership checks. CreateReporters appends freshly randomised reporters to
 * Ma.Gc.Reporters and then sets a fixed category table on the first nineteen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Generar Reporteros Novatos
public class Reporters
{
	public MainClass Ma;

	/// <summary>
	/// Holds only the reporter currently being built, and each loop pass replaces it with a new
	/// instance.
	/// </summary>
	Reporter Re;

	//Rellenar Portfolio
	public void FillWorkers()
	{
		int i=0;
		int j;

		bool b, b2;
		int alea;

		//Chequear unicidad de tipos de Reporteros
		int[] wT=new int[Ma.Gc.TypeWorkers];

		// wT counts how many workers of each type this call adds; slots that were already filled
		// are not counted.
		for(j=0;j<Ma.Gc.TypeWorkers;j++)
		{
			wT[j]=0;
		}
		// Only slots holding -1 are refilled, and occupied slots are skipped unchanged.
		while (i<Ma.Gc.MaxAvailableWorkers)
		{
			if(Ma.Gc.AvailableWorkers[i]==-1)
			{
				b=true;
				alea=0;
				while(b)
				{
					// The upper bound of the integer Random.Range is exclusive, so alea lies in
					// 0..MaxWorkers-1. The loop keeps drawing until one candidate passes every
					// check.
					alea=Random.Range (0,Ma.Gc.MaxWorkers);
					// Workers of type 0 skip the level filter. For other types, the hero's pStatus
					// limits the level: 0 allows level 1, 1 allows levels up to 2, 2 allows levels
					// up to 3, 3 allows levels 2 to 4, and any other value allows levels 3 to 4.
					b2=false;
					//Chequear nivel ... pej: si el héroe es nivel 1, solo podrán surgir personas de nivel 1, no
					//de niveles mayores...
					if(Ma.Gc.Workers[alea].wType==0)
					{
						b2=true;
					}
					else
					if(Ma.HeroScript.pStatus==0)
					{
						if(Ma.Gc.Workers[alea].wLevel==1)
						{
							b2=true;
						}
					}
					else
					if(Ma.HeroScript.pStatus==1)
					{
						if(Ma.Gc.Workers[alea].wLevel<=2)
						{
							b2=true;
						}
					}
					else
					if(Ma.HeroScript.pStatus==2)
					{
						if(Ma.Gc.Workers[alea].wLevel<=3)
						{
							b2=true;
						}
					}
					else
					if(Ma.HeroScript.pStatus==3)
					{
						if(Ma.Gc.Workers[alea].wLevel>1 && Ma.Gc.Workers[alea].wLevel<5)
						{
							b2=true;
						}
					}
					else
					{
						if(Ma.Gc.Workers[alea].wLevel>2 && Ma.Gc.Workers[alea].wLevel<5)
						{
							b2=true;
						}
					}

					//Chequear unicidad de tipos de Reporteros
					if(b2)
					{
						// A type is rejected once two workers of that type have been added, so
						// each call adds at most two per type.
						if(wT[Ma.Gc.Workers[alea].wType]>1)	
						{
							b2=false;
						}
					}
					if(b2)
					{
						//Chequear si el Worker está en el pool de Workers Disponibles
						
						if (Ma.Gc.Workers[alea].wOwner==-1)
						{
							// The draw is accepted only if the worker has no owner and is not
							// already listed in AvailableWorkers; otherwise b stays true and the
							// loop draws again.
							b=false;
							for(j=0;j<Ma.Gc.MaxAvailableWorkers;j++)
							{
								if(Ma.Gc.AvailableWorkers[j]==alea)
								{
									b=true;
								}
							}
						}
						else
						{
							b=true;
						}
					}
				}
				wT[Ma.Gc.Workers[alea].wType]++;
				Ma.Gc.AvailableWorkers[i]=alea;
				i++;
			}
			else
			{
				i++;
			}
		}
	}
	
	public void CreateReporters()
	{

		int i;
		

		// The loop uses <=, so it creates MaxReporters+1 reporters, with ids 0 to MaxReporters.
		for(i=0;i<=Ma.Gc.MaxReporters;i++)
		{
			Re = new Reporter();
			Re.wId=i;
			if(i==0 || i==2 || i==4 || i==7 || i==9)
			{
				Re.wSex=1;
			}
			else
			{
				Re.wSex=0;
			}
			
			Re.wSex=1;
			
			// Because of the assignment above, wSex is 1 here, so the name comes from nameW.
			if(Re.wSex==0)
			{
				Re.wName=Ma.Gc.nameM[Random.Range(0,Ma.Gc.nameM.Length)];
			}
			else
			{
				Re.wName=Ma.Gc.nameW[Random.Range(0,Ma.Gc.nameW.Length)];
			}
			
			Re.wSurname=Ma.Gc.surname[Random.Range(0,Ma.Gc.surname.Length)];
			Re.wTotalName=(Re.wName+" "+Re.wSurname).ToUpper();
			Re.wRace=Random.Range(0,2); //Caucásico o moreno
			// Both ranges exclude their upper bound, so wRace is 0 or 1 and wSalary lies between
			// 15000 and 20000.
			Re.wSalary=Random.Range(15000,20001);

			// Portrait is called only after sex, name and race are set.
			Re.Portrait();

			Ma.Gc.Reporters.Add (Re);  
			
		}
		//Inicializar Category
		Ma.Gc.Reporters[0].wCat=new int[]{6, 4, 5, 3, 5, 4, 7, 5, 6, 6, 7};
		// These indices are fixed, so Reporters must already hold at least 19 entries. Each array
		// holds eleven values, one per category index.
		Ma.Gc.Reporters[1].wCat=new int[]{6, 6, 4, 5, 3, 6, 5, 5, 7, 7, 4};
		Ma.Gc.Reporters[2].wCat=new int[]{6, 4, 7, 7, 4, 6, 4, 6, 3, 5, 5};
		Ma.Gc.Reporters[3].wCat=new int[]{5, 7, 6, 6, 7, 5, 5, 6, 3, 4, 5};
		Ma.Gc.Reporters[4].wCat=new int[]{5, 6, 4, 7, 5, 7, 3, 6, 4, 5, 6};
		Ma.Gc.Reporters[5].wCat=new int[]{7, 5, 6, 7, 5, 3, 4, 6, 5, 6, 5};
		Ma.Gc.Reporters[6].wCat=new int[]{5, 4, 7, 6, 6, 5, 3, 7, 5, 4, 6};
		Ma.Gc.Reporters[7].wCat=new int[]{4, 6, 4, 5, 5, 3, 7, 6, 7, 6, 5};
		Ma.Gc.Reporters[8].wCat=new int[]{5, 5, 7, 6, 3, 6, 5, 7, 4, 6, 4};
		Ma.Gc.Reporters[9].wCat=new int[]{7, 4, 5, 3, 6, 5, 4, 6, 5, 7, 6};
		Ma.Gc.Reporters[10].wCat=new int[]{5, 6, 7, 6, 5, 5, 3, 7, 4, 6, 6};
		Ma.Gc.Reporters[11].wCat=new int[]{4, 7, 4, 6, 5, 6, 4, 5, 6, 7, 6};
		Ma.Gc.Reporters[12].wCat=new int[]{5, 6, 5, 4, 7, 5, 5, 6, 5, 5, 6};
		Ma.Gc.Reporters[13].wCat=new int[]{6, 4, 6, 5, 6, 5, 7, 5, 5, 4, 7};
		Ma.Gc.Reporters[14].wCat=new int[]{5, 5, 4, 4, 5, 6, 7, 5, 5, 6, 7};
		Ma.Gc.Reporters[15].wCat=new int[]{6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6};
		Ma.Gc.Reporters[16].wCat=new int[]{7, 4, 5, 6, 7, 4, 5, 6, 6, 4, 6};
		Ma.Gc.Reporters[17].wCat=new int[]{7, 4, 7, 5, 5, 4, 5, 7, 3, 4, 6};
		Ma.Gc.Reporters[18].wCat=new int[]{6, 5, 4, 7, 5, 7, 6, 4, 5, 6, 6};

	}
}
