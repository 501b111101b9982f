/*
 * Generates each day's viewer groups per time block, lets channels schedule movies, marketing, ads
 * and fidelity items into those blocks, and then scores every channel's audience for the block on
 * air. The dayBlock grid and the dayAudience0..2 arrays are shared by every method and are indexed
 * by the same block numbers. setDayAudience and NextDay keep a rolling window of previous, current
 * and next day. While a block airs, the running-block setters lock the slots first, then
 * initBlockAudience and calcAudience compute audiences, calcAudienceIncrement nudges them, and
 * saveAudience and SaveAudienceIncrements record results, fame, bests and win or loss. The
 * audience1..3 fields are scratch state read and written by several of these steps.
 */
using UnityEngine;

public class Audience:MonoBehaviour
{
	public MainClass Ma;
	public Player p0;
	public Player p1;
	public Player p2;
	
	/// <summary>
	/// Group ids of the block being handled, with -1 for an empty slot. setAudienceAux also writes
	/// them while a day is generated, so after setDayAudience they hold that day's last generated
	/// block until initBlockAudience or showAudience reloads them.
	/// </summary>
	public int audience1=-1;
	public int audience2=-1;
	public int audience3=-1;

	/// <summary>
	/// Group ids per [block, slot] for the previous (0), current (1) and next (2) day, with three
	/// slots per block and -1 for empty.
	/// </summary>
	public int[,] dayAudience0;
	public int[,] dayAudience1;
	public int[,] dayAudience2;
	public int[,] dayAudienceAux;
	/// <summary>
	/// Indexed [day, player, block]. Day 1 is the day on air, because every per-block calculation
	/// reads it; NextDay moves day 1 to 0 and day 2 to 1, and gives day 2 fresh blocks.
	/// </summary>
	public Block[,,] dayBlock;

	/// <summary>
	/// Total number of groups from Ma.Gc.AudienceGc, set in Start; calcAudience loops over this
	/// many groups.
	/// </summary>
	private int audienceGroupsTotal;
	private int audienceGroups;
	/// <summary>
	/// Per-group weights set by initBlockAudience: present groups share 0.9 of the base audience,
	/// and absent groups share what is left.
	/// </summary>
	private float audienceNoGroup;
	private float audienceYesGroup;

	/// <summary>
	/// Per-player breakdown of the last calcAudience bonuses, as [player, slot]: 0 fan, 1 fidelity,
	/// 2 channel genre, 3 episode, 4 carried-over viewers, 5 marketing, 6 viewer bonus, 7 award
	/// viewers, 8 cult, 9 special content. Slots are not cleared between blocks except by
	/// CleanAudienceBonusArray.
	/// </summary>
	public float[,] channelAudienceBonus;
	
	public int film;

	private int dayBlocks;

	public AudienceSprite[] tAudienceSPR;
	public Smile[] tAudienceSmile;
	
	/// <summary>
	/// Upper bound applied by CapAudience; AudiMax exposes it.
	/// </summary>
	private int audiMax = 300000000;

	private int dayWatchers = 3;

	/// <summary>
	/// Fame given per block for third, second and first place in SaveAudienceIncrements.
	/// </summary>
	private int fameLose = 1;
	private int fameMid = 2;
	private int fameWin = 3;

	/// <summary>
	/// Last genre passed to setSmiles; starting at -2 makes the first call always reset the smiles.
	/// </summary>
	private int genreAudiences = -2;

	/// <summary>
	/// Sprite and smile components are looked up by scene path "Audience/Audience{i}" for each
	/// group id, so those objects must exist and Ma must already be assigned when Awake runs.
	/// </summary>
	void Awake()
	{
		
		
		tAudienceSPR = new AudienceSprite [Ma.Gc.MaxAudiences];
		tAudienceSmile = new Smile [Ma.Gc.MaxAudiences];
		for (int i=0; i<Ma.Gc.MaxAudiences; i++)
		{
			tAudienceSPR[i]= GameObject.Find("Audience/Audience"+i).GetComponent<AudienceSprite>();
			tAudienceSmile[i] = GameObject.Find("Audience/Audience"+i+"/Smile").GetComponent<Smile>();		
		}
	}

	/// <summary>
	/// dayBlocks is only set here, so initBlocks and initAudience must run after Start, or they
	/// build arrays with zero blocks.
	/// </summary>
	void Start()
	{
		CleanAudienceBonusArray();
		dayBlocks=Ma.Gc.TotBlocks;
		audienceGroupsTotal=Ma.Gc.AudienceGc.Length;
		for (int i=0; i<Ma.Gc.MaxAudiences; i++)
		{
			tAudienceSPR[i].Hide();	
		}

	}

    /// <summary>
    /// Resets every smile only when the genre changes; a different idMovie with the same genre
    /// leaves them as they are.
    /// </summary>
    public void setSmiles(int genre, int idMovie)
	{
		if (genreAudiences!=genre)
		{
			genreAudiences=genre;
			for (int i=0; i<Ma.Gc.MaxAudiences; i++)
			{
				tAudienceSmile[i].Reset(genre, idMovie);
			}
		}
	}

	/// <summary>
	/// Copies the current block's groups and each channel's audience, movie and part number into
	/// the per-day history. It then updates best records and checks the audience target, skipping
	/// both for award blocks.
	/// </summary>
	public void saveAudience()
	{
		// tDay appears to be 1-based here, and the index is clamped so days past MaxDays all write
		// into the last row.
		int dayToSave=Ma.Gt.tDay-1;
		int blockToSave=Ma.Gc.ActBlock;
		// A value of -1 for ActBlock means no block is on air, so nothing is recorded.
		if (blockToSave==-1) return;

		if (dayToSave>=Ma.Gc.MaxDays) dayToSave=Ma.Gc.MaxDays -1;

		Ma.Gc.DayGameAudience[dayToSave, blockToSave, 0]=audience1;
		Ma.Gc.DayGameAudience[dayToSave, blockToSave, 1]=audience2;
		Ma.Gc.DayGameAudience[dayToSave, blockToSave, 2]=audience3;

		Ma.Gc.DayPlayerAudience [dayToSave, 0, blockToSave, 0]=dayBlock[1, 0, blockToSave].bAudienceNum;
		Ma.Gc.DayPlayerAudience [dayToSave, 0, blockToSave, 1]=dayBlock[1, 0, blockToSave].bMovie;
		Ma.Gc.DayPlayerAudience [dayToSave, 0, blockToSave, 2]=dayBlock[1, 0, blockToSave].bNumeral;

		Ma.Gc.DayPlayerAudience [dayToSave, 1, blockToSave, 0]=dayBlock[1, 1, blockToSave].bAudienceNum;
		Ma.Gc.DayPlayerAudience [dayToSave, 1, blockToSave, 1]=dayBlock[1, 1, blockToSave].bMovie;
		Ma.Gc.DayPlayerAudience [dayToSave, 1, blockToSave, 2]=dayBlock[1, 1, blockToSave].bNumeral;

		Ma.Gc.DayPlayerAudience [dayToSave, 2, blockToSave, 0]=dayBlock[1, 2, blockToSave].bAudienceNum;
		Ma.Gc.DayPlayerAudience [dayToSave, 2, blockToSave, 1]=dayBlock[1, 2, blockToSave].bMovie;
		Ma.Gc.DayPlayerAudience [dayToSave, 2, blockToSave, 2]=dayBlock[1, 2, blockToSave].bNumeral;
		// Award blocks are recorded above but kept out of the stats, the best records and the win
		// check. The award flag is read from player 0's block.
		if (dayBlock[1, 0, Ma.Gc.ActBlock].bBlockAwards) return;

		Ma.STEAM.StatAudienceAverage(dayBlock[1, Ma.HeroScript.pInt, blockToSave].bAudienceNum);

	// Each player's best is replaced only on a strictly higher audience. The upload and stat calls
	// happen only for the hero's own index.
	if (dayBlock[1, 0, blockToSave].bAudienceNum>Ma.Gc.Players[0].bestAudience)
		{
		Ma.Gc.Players[0].bestAudience=dayBlock[1, 0, blockToSave].bAudienceNum;
		Ma.Gc.Players[0].bestMovie=dayBlock[1, 0, blockToSave].bMovie;
		if (Ma.HeroScript.pInt==0)
			{
				Ma.STEAM.UploadAudience(Ma.Gc.Players[0].bestAudience);
				Ma.STEAM.StatAudienceBest(Ma.Gc.Players[0].bestAudience);
			}
		}

		if (dayBlock[1, 1, blockToSave].bAudienceNum>Ma.Gc.Players[1].bestAudience)
		{
		Ma.Gc.Players[1].bestAudience=dayBlock[1, 1, blockToSave].bAudienceNum;
		Ma.Gc.Players[1].bestMovie=dayBlock[1, 1, blockToSave].bMovie;
		if (Ma.HeroScript.pInt==1)
			{
				Ma.STEAM.UploadAudience(Ma.Gc.Players[1].bestAudience);
				Ma.STEAM.StatAudienceBest(Ma.Gc.Players[1].bestAudience);
			}
		}

		if (dayBlock[1, 2, blockToSave].bAudienceNum>Ma.Gc.Players[2].bestAudience)
		{
		Ma.Gc.Players[2].bestAudience=dayBlock[1, 2, blockToSave].bAudienceNum;
		Ma.Gc.Players[2].bestMovie=dayBlock[1, 2, blockToSave].bMovie;
		if (Ma.HeroScript.pInt==2)
			{
				Ma.STEAM.UploadAudience(Ma.Gc.Players[2].bestAudience);
				Ma.STEAM.StatAudienceBest(Ma.Gc.Players[2].bestAudience);
			}
		}

        // The target check runs only when MaxAudience is positive and endless mode is off. The
        // hero reaching it wins at once; otherwise Lose(2, l) is called once for every player at
        // or over it.
        if (Ma.Gc.MaxAudience>0 && !Ma.Gc.EndlessMode)
        {
            if (dayBlock[1, Ma.HeroScript.pInt, blockToSave].bAudienceNum >= Ma.Gc.MaxAudience)
            {
                Ma.S_WinLose.Win();
            }
            else
            {
                for (int l = 0; l <= 2; l++)
                {
                    if (dayBlock[1, l, blockToSave].bAudienceNum >= Ma.Gc.MaxAudience)
                    {
                        Ma.S_WinLose.Lose(2, l);
                    }
                }
            }
        }
		
	}

	/// <summary>
	/// Ranks the three channels by this block's saved audience into fame increments, with overrides
	/// for zero audience. On a call made at minute 55 it applies the increments, and on the last
	/// block it also grants the day's best-audience bonus. It reads the rows saveAudience wrote, so
	/// that method must run first for the block.
	/// </summary>
	public void SaveAudienceIncrements()
	{

		int dayToSave=Ma.Gt.tDay-1;
		int blockToSave=Ma.Gc.ActBlock;
		if (blockToSave==-1) return;

		if (dayToSave>=Ma.Gc.MaxDays) dayToSave=Ma.Gc.MaxDays -1;

		// In an award block no channel gains or loses fame from ranking.
		if (dayBlock[1, 0, blockToSave].bBlockAwards)
		{
			Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 0, blockToSave]=0;
			Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 1, blockToSave]=0;
			Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 2, blockToSave]=0;
		}
		else {
			int a=Ma.Gc.DayPlayerAudience [dayToSave, 0, blockToSave, 0];
			int b= Ma.Gc.DayPlayerAudience [dayToSave, 1, blockToSave, 0];
			int c= Ma.Gc.DayPlayerAudience [dayToSave, 2, blockToSave, 0];
			// Ties resolve towards the later index: for a=b=c the order is c first, b second, a
			// last, and for a>b with b=c, c takes the middle place.
			if (a>b)
			{
				if (a>c)
				{
					Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 0, blockToSave]=fameWin;
					if (b>c) { Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 1, blockToSave]=fameMid; Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 2, blockToSave]=fameLose; }
					else { Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 2, blockToSave]=fameMid; Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 1, blockToSave]=fameLose; }
				}
				else
				{
					Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 2, blockToSave]=fameWin;
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 0, blockToSave]=fameMid;
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 1, blockToSave]=fameLose;
				}
			}
			else if (b>c)
			{
				Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 1, blockToSave]=fameWin;
				if (a>c) { Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 0, blockToSave]=fameMid; Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 2, blockToSave]=fameLose; }
				else { Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 2, blockToSave]=fameMid; Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 0, blockToSave]=fameLose; }
			}
			else 
			{
				Ma.Gc.DayPlayerAudienceIncrements[dayToSave, 2, blockToSave]=fameWin;
				Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 1, blockToSave]=fameMid;
				Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 0, blockToSave]=fameLose;
			}

			// A zero audience overrides the rank. It costs -1 after a failed pirate check or when
			// fame is 1 or less, and -2 otherwise; for example fame 5 with no pirate failure gives
			// -2.
			if (a==0)
			{
				if (dayBlock[1, 0, blockToSave].bPirateFail)
				Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 0, blockToSave]=-1;
				else
				{
					if (Ma.Gc.Players[0].pFame>1)
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 0, blockToSave]=-2;
					else
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 0, blockToSave]=-1;					
				}

			}
			if (b==0)
			{				
				if (dayBlock[1, 1, blockToSave].bPirateFail)
				Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 1, blockToSave]=-1;
				else
				{
					if (Ma.Gc.Players[1].pFame>1)
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 1, blockToSave]=-2;
					else
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 1, blockToSave]=-1;					
				}
			}
			if (c==0)
			{
				if (dayBlock[1, 2, blockToSave].bPirateFail)
				Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 2, blockToSave]=-1;
				else
				{
					if (Ma.Gc.Players[2].pFame>1)
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 2, blockToSave]=-2;
					else
					Ma.Gc.DayPlayerAudienceIncrements [dayToSave, 2, blockToSave]=-1;					
				}
			}

			// A loss is cancelled for whichever of the hero, NPC1 or NPC2 owns index p when that
			// player's fame is already 0, so fame is never pushed below zero by ranking.
			for (int p=0; p<=2; p++)
			{
				if (Ma.Gc.DayPlayerAudienceIncrements[dayToSave, p, blockToSave]<0)
				{
					if (Ma.HeroScript.pInt==p)
					{
						if (Ma.HeroScript.pFame==0)
						{
							Ma.Gc.DayPlayerAudienceIncrements [dayToSave, p, blockToSave]=0;
						}
					}
					else
					{
						if (Ma.NPC1Script.pInt==p)
						{
							if (Ma.NPC1Script.pFame==0)
							{
								Ma.Gc.DayPlayerAudienceIncrements [dayToSave, p, blockToSave]=0;
							}
						}
						else
						{
							if (Ma.NPC2Script.pInt==p)
							{
								if (Ma.NPC2Script.pFame==0)
								{
									Ma.Gc.DayPlayerAudienceIncrements [dayToSave, p, blockToSave]=0;
								}
							}
						}
					}
				}
			}
		}

		// The increments are recomputed on every call but handed to IncrementFame only when the
		// clock reads minute 55.
		if (Ma.Gt.tMinutes==55)
		{
			Ma.NPC1Script.IncrementFame(Ma.Gc.DayPlayerAudienceIncrements[dayToSave, Ma.NPC1Script.pInt, blockToSave], false, false);
			Ma.NPC2Script.IncrementFame(Ma.Gc.DayPlayerAudienceIncrements[dayToSave, Ma.NPC2Script.pInt, blockToSave], false, false);
			Ma.HeroScript.IncrementFame(Ma.Gc.DayPlayerAudienceIncrements[dayToSave, Ma.HeroScript.pInt, blockToSave], true, false);

			// On the last block of the day, the single highest audience across all non-award
			// blocks wins BonusFame. A strict comparison keeps the earlier player on ties, and
			// player 0 is the default when every value is zero.
			if (Ma.Gc.ActBlock==Ma.Gc.TotBlocks-1)
			{
				int numPlayerWinner=0;
				int maxWinnerAudience=0;
				int idMovie=-1;
				int audiTmp=0;
				int haling;
				// The award check reads player 0's block for each index, so a block is skipped for
				// all players together.
				for (int p=0; p<=2; p++)
				{
					for (haling=0; haling<Ma.Gc.TotBlocks; haling++)
					{
						if (!dayBlock[1, 0, haling].bBlockAwards)
						{
							audiTmp=Ma.Gc.DayPlayerAudience [dayToSave, p, haling, 0];
							if (audiTmp>maxWinnerAudience)
							{
								maxWinnerAudience=audiTmp;
								numPlayerWinner=p;
								idMovie=dayBlock[1, numPlayerWinner, haling].bMovie;
							}
						}
					}
				}
				// If neither the hero nor NPC1 holds the winning index, the bonus goes to NPC2.
				if (Ma.HeroScript.pInt==numPlayerWinner)
				{
					Ma.HeroScript.IncrementFame(Ma.Gc.BonusFame, true, true);

					if (idMovie>-1)
					{
						// The achievement requires that the winning movie was made by the winning
						// player and is not an event movie.
						if (Ma.Gc.Movies[idMovie].mByplayer && Ma.Gc.Movies[idMovie].mByplayerId==numPlayerWinner){                        
                        if (!Ma.Gc.Movies[idMovie].mEventMovie)
                            Ma.STEAM.UnlockAchievement(9);
                        }
						Ma.STEAM.StatDaysBestAudience();
					}
					}
				else
				{
					if (Ma.NPC1Script.pInt==numPlayerWinner)
					{
						Ma.NPC1Script.IncrementFame(Ma.Gc.BonusFame, false, false);
					}
					else
					{
						Ma.NPC2Script.IncrementFame(Ma.Gc.BonusFame, false, false);
					}
				}
				Ma.La.RefreshFame();
			}
		}
	}

	/// <summary>
	/// Allocates a new Block for every day, player and block, so all scheduled content is
	/// discarded; it depends on dayBlocks having been set in Start.
	/// </summary>
	public void initBlocks()
	{
		dayBlock = new Block[3,3,dayBlocks];
		for (int i=0; i<=2;i++)
		{
			for (int j=0; j<=2; j++)
			{
				for (int k=0; k<dayBlocks; k++)
				{
					dayBlock [i,j,k] = new Block();
				}
			}
		}
	}

	/// <summary>
	/// Clears one slot of a block by type: 1 marketing, 2 the whole movie, 3 ad, 4 fidelity. Locked
	/// slots are left alone. The grid refresh call runs in every case, even when nothing changed.
	/// </summary>
	public void releaseBlock(int bDay, int bPlayer, int bBlock, int type)
	{

		if (type==1)
		{
			if (!dayBlock[bDay, bPlayer, bBlock].bBlockedMarketing)
			{
				if (dayBlock[bDay, bPlayer, bBlock].bMarketing>-1)
				{
					dayBlock[bDay, bPlayer, bBlock].resetMarketing();
				}
			}
		}
		else if (type==2)
		{
			// Movies span several blocks, so the index walks back from any part to part 1 and then
			// clears mBlocks blocks forward. For example, from part 3 at block 6 it steps back to
			// block 4 and clears blocks 4 to 4+mBlocks-1.
			if (!dayBlock[bDay, bPlayer, bBlock].bBlocked)
			{
				if (dayBlock[bDay, bPlayer, bBlock].bMovie>-1)
				{
					int idMovieAux=dayBlock[bDay, bPlayer, bBlock].bMovie;
					int movieBlocksAux=Ma.Gc.Movies[idMovieAux].mBlocks;
					while (dayBlock[bDay, bPlayer, bBlock].bNumeral>1)
					{
						bBlock--;
					}
					for (int k=bBlock; k<bBlock+movieBlocksAux; k++)
					{
						dayBlock[bDay, bPlayer, k].resetMovie();
					}
				}
			}
		} else if (type==3)
		{
			if (!dayBlock[bDay, bPlayer, bBlock].bBlockedAd)
			{
				if (dayBlock[bDay, bPlayer, bBlock].bAd>-1)
				{
					dayBlock[bDay, bPlayer, bBlock].resetAd();
				}
			}
		} else if (type==4)
		{
			// Fidelity shares the marketing lock, since a block holds either a marketing item or a
			// fidelity item; setBlock and setFidelity each clear the other when they set one.
			if (!dayBlock[bDay, bPlayer, bBlock].bBlockedMarketing)
			{								
					if (dayBlock[bDay, bPlayer, bBlock].bFidelity>-1)
					{
						dayBlock[bDay, bPlayer, bBlock].resetFidelity();
					}				
			}
		}

		Ma.Pa.FillParrilla(Ma.Pa.dayAct, true);
	}

	/// <summary>
	/// Removes every use of one ad from a player's current and next day. On the current day, blocks
	/// already locked by airing keep theirs; the next day is cleared without a lock check.
	/// </summary>
	public void removeAd(int rAd, int rPlayer)
	{
		for (int i=1; i<=2; i++)
		{
			for (int k=0; k<dayBlocks; k++)
			{
				if (i==1)
				{
					if (!dayBlock[1, rPlayer, k].bBlockedAd)
					{
						if (dayBlock[1, rPlayer, k].bAd==rAd)
						{	
							dayBlock[1, rPlayer, k].resetAd();
						}
					}
				}
				else
				{
					if (dayBlock[2, rPlayer, k].bAd==rAd)
					{
						dayBlock[2, rPlayer, k].resetAd();
					}
				}
			}
		}
	}

	/// <summary>
	/// Same sweep as removeAd, but for marketing, again honouring the lock only on the current day.
	/// </summary>
	public void removeMarketing(int rMk, int rPlayer)
	{
		for (int i=1; i<=2; i++)
		{
			for (int k=0; k<dayBlocks; k++)
			{
				if (i==1)
				{
					if (!dayBlock[1, rPlayer, k].bBlockedMarketing)
					{
						if (dayBlock[1, rPlayer, k].bMarketing==rMk)
						{	
							dayBlock[1, rPlayer, k].resetMarketing();
						}
					}
				}
				else
				{
					if (dayBlock[2, rPlayer, k].bMarketing==rMk)
					{
						dayBlock[2, rPlayer, k].resetMarketing();
					}
				}
			}
		}
	}
	/// <summary>
	/// Same sweep for fidelity items, using the marketing lock on the current day because both
	/// share that slot.
	/// </summary>
	public void removeFidelity(int rFI, int rPlayer)
	{
		for (int i=1; i<=2; i++)
		{
			for (int k=0; k<dayBlocks; k++)
			{
				if (i==1)
				{
					if (!dayBlock[1, rPlayer, k].bBlockedMarketing)
					{
						if (dayBlock[1, rPlayer, k].bFidelity==rFI)
						{	
							dayBlock[1, rPlayer, k].resetFidelity();
						}
					}
				}
				else
				{
					if (dayBlock[2, rPlayer, k].bFidelity==rFI)
					{
						dayBlock[2, rPlayer, k].resetFidelity();
					}
				}
			}
		}
	}

	/// <summary>
	/// Places a fidelity item only when the player owns it, the block's slot is free and
	/// Ma.FIs.ValidFidelity accepts the day and block. It then counts the use, clears any marketing
	/// in the block, and records the group the item targets.
	/// </summary>
	public void setFidelity(int bDay, int bPlayer, int bBlock, int bFidelity)
	{
			if (Ma.FIs.hasFidelity(bFidelity, bPlayer))
			{
				if (!dayBlock[bDay, bPlayer, bBlock].isBlocked(0))
				{
					if (Ma.DebugMode)
					{
						Debug.Log (dayBlock[bDay, bPlayer, bBlock].bShowAudience);
					}
					if (Ma.FIs.ValidFidelity(bFidelity, bDay, bBlock))
					{			
						Ma.FIs.increaseTemporal(bFidelity);
						dayBlock[bDay, bPlayer, bBlock].resetMarketing();
						dayBlock[bDay, bPlayer, bBlock].bFidelity=bFidelity;
						// bFidelityAudience is the group initBlockAudience adds to this block's
						// viewers when it airs.
						dayBlock[bDay, bPlayer, bBlock].bFidelityAudience=Ma.FIs.getAudienceFromFidelity(Ma.Gc.Fidelitys[bFidelity].fTarget);
						if (Ma.DebugMode)
						{
							Debug.Log ("+ SUCCESS + fidelity ["+bFidelity+"] set on block ["+bBlock+"] for Player ["+bPlayer+"]");
						}		
					}			
					else
					{
						if (Ma.DebugMode)
						{
						Debug.Log ("- ERROR - Invalid block to set fidelity");
						}
					}
				}
				else
				{
					if (Ma.DebugMode)
					{
					Debug.Log ("- ERROR - block unavailable");
					}
				}
			}
			else
			{
				if (Ma.DebugMode)
				{
				Debug.Log ("- ERROR - fidelity doesnt belong to the player");
				}
			}
	}

	/// <summary>
	/// Sets a movie, a marketing item and an ad on one block, each optional with -1 meaning none
	/// and each checked on its own. The two early returns in the movie branch leave the whole
	/// method, so marketing and ad arguments in that call are also skipped.
	/// </summary>
	public void setBlock(int bDay, int bPlayer, int bBlock, int bMarketing, int bMovie, int bAd)
	{
		int numeral=0;

		if (Ma.DebugMode)
		{
			Debug.Log ("SET BLOCK");
		}
		if (bMovie>-1)
		{
			
			if (Ma.DebugMode)
			{
			Debug.Log ("***Player ["+bPlayer+"] setting movie ["+bMovie+"] on block ["+bBlock+"]");
			}
			if (Ma.Mo.hasMovie(bPlayer, bMovie))	
			{					
				int movieBlocks=Ma.Gc.Movies[bMovie].mBlocks;
				// The movie must fit before the end of the day. For example, with TotBlocks 12, a
				// 3-block movie can start at block 9 at the latest, since 9+3 is not greater than
				// 12.
				if (bBlock+movieBlocks>Ma.Gc.TotBlocks)
				{
					if (Ma.DebugMode) {
							Debug.Log ("BLOCK EXCEEDS");
					}
					return;
				}
				for (int t=bBlock; t<bBlock+movieBlocks; t++)
				{
					// No part of the movie may land on an award block.
					if (dayBlock[bDay, bPlayer, t].bBlockAwards) return;
				}
			
				if (!dayBlock[bDay, bPlayer, bBlock].isBlocked(1))

					{
						// Checks the same fit against dayBlocks, which holds the same value as
						// TotBlocks from Start.
						if (movieBlocks<dayBlocks-bBlock+1)
						{
							
							// Any show overlapping the target range is removed whole: from a later
							// part it clears backwards from the show's last part to its first,
							// and from part 1 it clears forward over the show's length.
							for (int i=bBlock; i<bBlock+movieBlocks; i++)
							{
								
								if (dayBlock[bDay, bPlayer, i].bMovie>-1)
								{

									int movieOld=dayBlock[bDay, bPlayer, i].bMovie;
									numeral=dayBlock[bDay, bPlayer, i].bNumeral;
									if (numeral!=1)
									{

										// For a show found at part n, its first block is i-n+1 and
										// its last is i-n+mBlocks. For example, part 2 of a
										// 3-block show at i=5 clears blocks 6, 5 and 4.
										for (int j=i-numeral+Ma.Gc.Movies[movieOld].mBlocks; j>i-numeral; j--)
										{
											dayBlock[bDay, bPlayer, j].resetMovie();											
										}
									}
									else
									{

										for (int j=i; j<i+Ma.Gc.Movies[movieOld].mBlocks; j++)
										{
											dayBlock[bDay, bPlayer, j].resetMovie();
										}
									}

								} 
							}
							
							// Parts are numbered from 1 in bNumeral; releaseBlock,
							// finishBlockMovie and calcAudience rely on that numbering.
							int point=0;
							for (int i=bBlock; i<bBlock+movieBlocks; i++)
							{
								point++;
								dayBlock[bDay, bPlayer, i].bMovie = bMovie;
								dayBlock[bDay, bPlayer, i].bNumeral = point;
								
							}
							if (Ma.DebugMode)
							{
								Debug.Log ("+ SUCCESS + movie ["+bMovie+"] set on block ["+bBlock+"] for Player ["+bPlayer+"]");
							}		
						}
						else
						{
							if (Ma.DebugMode)
							{
								Debug.Log ("- ERROR - not enough blocks available for that movie");
							}
						}

					} 
					else 
					{
						if (Ma.DebugMode)
						{
							Debug.Log ("- ERROR - block unavailable");
						}
					}
		
			

			}
			else
			{
				if (Ma.DebugMode)
				{
					Debug.Log ("- ERROR - movie doesnt belong to the player");	
				}
			}
		}

		if (bMarketing>-1)
		{	
			if (Ma.Mks.hasMarketing(bMarketing, bPlayer))
			{
				if (!dayBlock[bDay, bPlayer, bBlock].isBlocked(0))
				{
					
					Ma.Mks.increaseTemporal(bMarketing);
					// Setting marketing removes any fidelity item from the block, because the two
					// share one slot.
					dayBlock[bDay, bPlayer, bBlock].resetFidelity();
					dayBlock[bDay, bPlayer, bBlock].bMarketing=bMarketing;			
					if (Ma.DebugMode)
					{
						Debug.Log ("+ SUCCESS + marketing ["+bMarketing+"] set on block ["+bBlock+"] for Player ["+bPlayer+"]");
					}
				}
				else
				{
					if (Ma.DebugMode)
					{
						Debug.Log ("- ERROR - block unavailable");
					}
				}
			}
			else
			{
				if (Ma.DebugMode)
				{
					Debug.Log ("- ERROR - marketing doesnt belong to the player");	
				}
			}
		}
		if (bAd>-1)
		{	
			if (Ma.Ads.hasAd(bAd, bPlayer))
			{
				if (!dayBlock[bDay, bPlayer, bBlock].isBlocked(2))
				{
					
					Ma.Ads.increaseTemporal(bAd);
					dayBlock[bDay, bPlayer, bBlock].bAd=bAd;			
					if (Ma.DebugMode)
					{
						Debug.Log ("+ SUCCESS + ad ["+bAd+"] set on block ["+bBlock+"] for Player ["+bPlayer+"]");
					}	
				}
				else
				{
					if (Ma.DebugMode)
					{
						Debug.Log ("- ERROR - block unavailable");
					}
				}
			}
			else
			{
				if (Ma.DebugMode)
				{
					Debug.Log ("- ERROR - ad doesnt belong to the player");	
				}
			}
		}
	}

	/// <summary>
	/// Fills the day arrays with -1. All three fields are assigned one shared array here, so writes
	/// through any of them are seen by the others until setDayAudience or NextDay assigns separate
	/// arrays.
	/// </summary>
	public void initAudience()
	{
		int j, i;
		dayAudience0=dayAudience1=dayAudience2=new int[dayBlocks, dayWatchers];

		for (j=0;j<dayBlocks;j++)
		{
			for (i=0; i<dayWatchers; i++)
			{
				dayAudience0[j,i]=dayAudience1[j,i]=dayAudience2[j,i]=-1;
			}
		}
	}

	/// <summary>
	/// Toggles a ban on one group for a future block of the current day, for the hero only. A block
	/// with two groups allows one ban and a block with three allows two, so a block always keeps at
	/// least one group; a block with one group is never changed.
	/// </summary>
	public void setBan (int audienceBlock, int audienceType)
	{
		// Only blocks after the one on air can be banned, so initBlockAudience, which removes
		// banned groups from dayAudience1, has not yet altered the counts read below.
		if (audienceBlock<=Ma.Gc.ActBlock) return;
		if (Ma.Pa.dayAct!=1) return;

		Block block;
		bool ok=false;
		bool noBans=false;

		int audiTmp=0;

		int ii;

		int bansLeft=Ma.HeroScript.bansLeft;

		// Counts the group slots set for this block on the current day.
		for (ii=0;ii<=2;ii++)
		{
			if (dayAudience1[audienceBlock, ii]>-1) audiTmp++;
		}

		block=dayBlock[1, Ma.HeroScript.pInt, audienceBlock];

		if (audiTmp==2)
		{

			// Banning an already banned group removes the ban and refunds it.
			if (block.bBanAudience1==audienceType)
			{
				block.bBanAudience1=-1;
				bansLeft++;
				ok=true;

				Debug.Log ("UNBAN "+Ma.Gc.AudienceGc[audienceType]+" ON BLOCK "+audienceBlock);
			}
			else
			{
				if (bansLeft>0)
				{
					if (block.bBanAudience1>-1)
					{
						
					} 
					else
					{
						block.bBanAudience1=audienceType;
						bansLeft--;
						ok=true;
						Debug.Log ("BAN "+Ma.Gc.AudienceGc[audienceType]+" ON BLOCK "+audienceBlock);	
					}
				}
				else
				{
					noBans=true;
				}
			}
		}
		else if (audiTmp==3)
		{
			if (block.bBanAudience1==audienceType)
			{
				block.bBanAudience1=-1;
				bansLeft++;
				ok=true;
				Debug.Log ("UNBAN "+Ma.Gc.AudienceGc[audienceType]+" ON BLOCK "+audienceBlock);
			} 
			else if (block.bBanAudience2==audienceType)
			{
				block.bBanAudience2=-1;
				bansLeft++;
				ok=true;
				Debug.Log ("UNBAN "+Ma.Gc.AudienceGc[audienceType]+" ON BLOCK "+audienceBlock);
			}
			else
			{
				if (bansLeft>0)
				{
					// When every ban slot is already used, nothing changes and neither flag is
					// set.
					if (block.bBanAudience1>-1 && block.bBanAudience2>-1)
					{
						
					}
					else if (block.bBanAudience1==-1)
					{
						block.bBanAudience1=audienceType;
						bansLeft--;
						ok=true;
						Debug.Log ("BAN "+Ma.Gc.AudienceGc[audienceType]+" ON BLOCK "+audienceBlock);
					}
					else
					{
						block.bBanAudience2=audienceType;
						bansLeft--;
						ok=true;
						Debug.Log ("BAN "+Ma.Gc.AudienceGc[audienceType]+" ON BLOCK "+audienceBlock);
					}
				}
				else
				{
					
					noBans=true;
				}
			}
		
		}


		if (ok) Ma.Pa.parArray[audienceBlock, 4].GetComponent<ParrillaAudience>().setAudience(1, audienceBlock);
		else if (noBans) Debug.Log ("NOBANSLEFT");

		// Refunds can raise the count, but it is capped at 4.
		if (bansLeft>4) bansLeft=4;
		Ma.HeroScript.bansLeft=bansLeft;

		
        Ma.Pa.SetBansLeft();
	}

	/// <summary>
	/// Builds a full day of group assignments by generating every block and retrying the whole day
	/// until the spread rules hold. It then stores the result as day 0, 1 or 2, with any day other
	/// than 0 or 1 treated as 2.
	/// </summary>
	public void setDayAudience(int day)
	{
		if (Ma.DebugMode)
		{
			Debug.Log("[AUDIENCE] SetDayAudience Begin Day -> "+day);
		}
		int j, i, ii, yy, currentGenre;
		// linkArray needs MaxGenres-1 to be at least 11 for the entries below.
		int[] audiLoop=new int [Ma.Gc.MaxAudiences];
		int[] linkArray=new int [Ma.Gc.MaxGenres-1];
		bool okVal=false, isEvent=false;
		// max_block caps how many blocks one group may appear in during a day; max_continuous_std
		// caps how long one group may run in consecutive blocks. minimoEven is the minimum number
		// of event-window blocks the event's linked group must fill.
		int max_block=8, 
			max_continuous_std=3,
			evenCounter=0,
			minimoEven=2;
		Event eventTmp;
		int groupT=GetTotalAudienceGroups();
		i=Ma.Gt.tDay;
		dayAudienceAux=new int[dayBlocks, dayWatchers];
		// Maps an event's genre index to a group id, which is compared with the generated groups
		// in the event check.
		linkArray[0]=1;		//news
		linkArray[1]=1;		//soap
		linkArray[2]=7;		//kids
		linkArray[3]=3;		//riddle
		linkArray[4]=5;		//reportage
		linkArray[5]=3;		//talkshow
		linkArray[6]=6;		//terror
		linkArray[7]=2;		//series
		linkArray[8]=5;		//documental
		linkArray[9]=4;		//gossip
		linkArray[10]=0;		//fiction

		// In custom mode every disabled group loosens both caps, by 2 per disabled group for runs
		// and by 1 for totals, because fewer groups must fill the same blocks.
		if (Ma.Gc.CustomMode)
		{
			max_continuous_std+=(Ma.Gc.MaxAudiences-groupT)*2;
			max_block+=(Ma.Gc.MaxAudiences-groupT);
		}
		// Each owned antenna raises both caps by one.
		int antenas=Ma.HeroScript.pOwnedAntenas;
		max_continuous_std+=(antenas);
		max_block+=(antenas);

		// The event check applies when an event falls on the day after the current one.
		if (Ma.Ev.IsDayEvent(Ma.Gt.tDay+1))
		{
			isEvent=true;
		}

		if (Ma.DebugMode)
		{
			Debug.Log ("[AUDIENCE] SetDayAudience While Loop Begin");
			Debug.Log ("[AUDIENCE] maxContinuous -> "+max_continuous_std);
			Debug.Log ("[AUDIENCE] isEvent -> "+isEvent);
		}

		// Each pass regenerates the whole day. It only ends once a pass keeps okVal true, so rules
		// that cannot be met keep it looping; only the event minimum relaxes over time.
		while (!okVal)
		{

			okVal=true;

			for (ii=0;ii<Ma.Gc.MaxAudiences;ii++)
			{
				audiLoop[ii]=0;
			}
			for (j=0;j<dayBlocks;j++)
			{
				setAudienceAux(Ma.Gc.Weather[i], j);
				dayAudienceAux[j, 0]=audience1;
				dayAudienceAux[j, 1]=audience2;
				dayAudienceAux[j, 2]=audience3;
				audiLoop[audience1]++;
				if (audience2> -1) audiLoop[audience2]++;
				if (audience3> -1) audiLoop[audience3]++;
			}
			// A day is rejected if any group appears in more than max_block blocks.
			for(ii=0; ii<Ma.Gc.MaxAudiences; ii++)
			{
				if (audiLoop[ii]>max_block)
				{
					okVal=false;
					break;
				}
			}
			for (ii=0;ii<Ma.Gc.MaxAudiences;ii++)
			{
				audiLoop[ii]=0;
			}
			// The run check rejects a group whose count already equals the cap when the next block
			// is reached, whether or not it appears there. With a cap of 3, a group in blocks 0 to
			// 2 causes rejection at block 3. The break only leaves the inner loop.
			for (j=0;j<dayBlocks;j++)
			{
				for (yy=0;yy<Ma.Gc.MaxAudiences;yy++)
				{
					if (audiLoop[yy]==max_continuous_std) 
					{
							okVal=false;
							break;
					}

					else if (dayAudienceAux[j,0]==yy || dayAudienceAux[j,1]==yy || dayAudienceAux[j,2]==yy) audiLoop[yy]++;
								else audiLoop[yy]=0;
				}
			}
			// Every 51 rejected attempts lowers the event minimum by one, so a hard day eventually
			// passes.
			if (isEvent && max_block>0)
			{
							evenCounter++;
							// A count of 50 still passes this check; the reset happens on the 51st
							// attempt.
							if (evenCounter>50)
							{
								minimoEven--;
								evenCounter=0;
							}
										yy=0;	
										// The first sorted event is treated as the upcoming one,
										// and the event list is filled first if it is empty.
										if (Ma.Gc.EventsSorted.Count==0)
										{
											Ma.Ev.FillEvents();
										}

										eventTmp=Ma.Gc.EventsSorted[0];
										

										// Events of genre 7 and custom games skip the event rule.
										// For the others, the linked group must appear in at least
										// minimoEven blocks between BlockEventParrillaMin and
										// BlockEventParrillaMax.
										if (eventTmp.eGenre!=7 && !Ma.Gc.CustomMode)
										{
												currentGenre=linkArray[eventTmp.eGenre];
												for (j=Ma.Gc.BlockEventParrillaMin;j<=Ma.Gc.BlockEventParrillaMax;j++)
												{
													if (dayAudienceAux[j,0]==currentGenre || dayAudienceAux[j,1]==currentGenre || dayAudienceAux[j,2]==currentGenre) yy++;
												}
												if (yy<minimoEven)
												{
													okVal=false;
												}
										}
			}
		}

		if (day==0)
		dayAudience0=dayAudienceAux;
		else if (day==1)
			dayAudience1=dayAudienceAux;
		else
			dayAudience2=dayAudienceAux;

		if (Ma.DebugMode)
		{
			Debug.Log("[AUDIENCE] SetDayAudience Begin End -> "+day);
		}
	}

	/// <summary>
	/// Generates one block's groups into audience1..3 for the given weather type, reading earlier
	/// blocks from dayAudienceAux, so blocks must be generated in ascending order.
	/// </summary>
	private void setAudienceAux(int type, int block)
	{


		int random=Ma.HeroScript.GetRandom();
		int numAud=0;


		int petiFactor=0;

		int valueA, valueB;

		bool okTempo=false;

		int ppp=2;

		// The weather type sets thresholds on Ma.HeroScript.GetRandom for the number of groups.
		// For type 1, a draw below 4 gives one group, below 9 gives two, and otherwise three.
		// Other types lower both thresholds, which shifts the odds towards more groups.
		if (type==1){valueA=4; valueB=9;}
		else if (type==2){valueA=3; valueB=8;}
		else {valueA=2; valueB=7;}

		// numAud stays fixed across retries, so only which groups appear changes, not how many.
		if  (random<valueA) numAud=1;
		else
		{
			if (random<valueB) numAud=2;
			else numAud=3;
		}

		while (!okTempo)
		{

			okTempo=true;

			// A fuller previous block raises the chance that this block keeps one of its groups: 8
			// for three groups, 4 for two, 2 for one, plus 2 if this block has three groups or 1
			// if it has two. In block 0 the factor stays 0.
			if (block>0)
			{
				if (dayAudienceAux[block-1, 2]>-1) petiFactor=8;
				else if (dayAudienceAux[block-1, 1]>-1) petiFactor=4;
				else petiFactor=2;

				if (numAud==3) petiFactor+=2;
				else if (numAud==2)	petiFactor++;


				// In the last four blocks, a previous block that held only group 2 gives no
				// carry-over.
				if (block>=Ma.Gc.TotBlocks-4 && dayAudienceAux[block-1, 0]==ppp && dayAudienceAux[block-1, 1]==-1 && dayAudienceAux[block-1, 2]==-1) petiFactor=0;
			}
				
			// When the factor beats a fresh draw, the first group is copied from a random filled
			// slot of the previous block.
			if (petiFactor>Ma.HeroScript.GetRandom())
			{
				audience1=getAudienceFromBlock(block-1);		
			}
			else
			{
				// In blocks 0 to 4, Random.Range(0, 10) returns 8 or 9 two times in ten, which
				// forces group 2 into this slot.
				if (block<=4 && Random.Range(0, 10)>7) audience1=ppp;
				else
				{
					int aTmp= GetAudienceRandom(-1, -1);
					audience1=aTmp;
				}
			}

			audience2=-1;
			if (numAud>1)
			{
				// Retries until the second group differs from the first. GetAudienceRandom already
				// excludes the first, but the forced group-2 branch can repeat it.
				while (audience2==-1)
				{		
										
					if (block<=4 && Random.Range(0, 10)>7) audience2=ppp;
						else
						{
							int aTmp= GetAudienceRandom(audience1, -1);
							audience2=aTmp;
						}
					if (audience2==audience1)
					{
						audience2=-1;
					}
				}
			}

			audience3=-1;
			if (numAud>2)
			{
				while (audience3==-1)
				{
										int aTmp= GetAudienceRandom(audience1, audience2);
										audience3=aTmp;

					if (audience3==audience1 || audience3==audience2)
					{
						audience3=-1;
					}
				}
			}
			// Group 2 is not allowed in the last four blocks, so any draw that contains it is
			// regenerated.
			if (block>=Ma.Gc.TotBlocks-4)
			{
				if (audience1==ppp || audience2==ppp || audience3==ppp) okTempo=false;
			}

			// A group is disabled when its custom option is -1. The forced and copied paths can
			// still pick one, so the whole block is retried.
			if (okTempo && Ma.Gc.CustomMode)
			{
				if (audience1>-1 && Ma.Gc.CustomOptions[4+audience1]==-1) okTempo=false;
				if (audience2>-1 && Ma.Gc.CustomOptions[4+audience2]==-1) okTempo=false;
				if (audience3>-1 && Ma.Gc.CustomOptions[4+audience3]==-1) okTempo=false;
			}
		}
	}

	/// <summary>
	/// Counts the groups whose custom option is not -1.
	/// </summary>
	private int GetTotalAudienceGroups()
	{
		int j=0;
		for (int i=0;i<Ma.Gc.MaxAudiences;i++)
		{
			if (Ma.Gc.CustomOptions[4+i]!=-1) 
			j++;
		}
		return j;
	}

	/// <summary>
	/// Weighted draw among enabled groups other than the two excluded ids. Each group fills
	/// AudienceRandomize[i] entries of a pool, so with weights 2 and 1 the pool is [0,0,1] and
	/// group 0 comes out two times in three. At least one eligible group with a positive weight is
	/// needed for the pool to be non-empty.
	/// </summary>
	private int GetAudienceRandom(int excluded1, int excluded2)
	{
		int i, ran, pointa;
		int ran2=0;

		for (i=0;i<Ma.Gc.MaxAudiences;i++)
		{
			if (i!=excluded1 && i!=excluded2 && Ma.Gc.CustomOptions[4+i]!=-1)
			ran2+=Ma.Gc.AudienceRandomize[i];
		}

		int[] array=new int [ran2];

		pointa=0;

		for (i=0;i<Ma.Gc.MaxAudiences;i++)
		{
			if (i!=excluded1 && i!=excluded2 && Ma.Gc.CustomOptions[4+i]!=-1)
			{
				for (int j=0;j<Ma.Gc.AudienceRandomize[i];j++)
				{
					array[pointa]=i;
					pointa++;
				}
			}
		}

		// The integer overload of Random.Range excludes the upper bound, so every pool index can
		// be drawn.
		ran=Random.Range(0, ran2);

		return array[ran];
	}

	/// <summary>
	/// Returns a random filled slot of the given block. The block must hold at least one group, or
	/// the loop never ends.
	/// </summary>
	private int getAudienceFromBlock (int block)
	{
		int audiTmp=0;

		bool ok=false;

		while (!ok)
		{
			audiTmp=Random.Range(0,3);
			if (dayAudienceAux[block, audiTmp]>-1)
			{
				ok=true;
			}
		}
		return dayAudienceAux[block, audiTmp];
	}

	/// <summary>
	/// Keeps drawing until it finds a non-null movie. The integer Random.Range never returns index
	/// 0 or Count, so at least one non-null entry from index 1 on is needed.
	/// </summary>
	public void setMovie()
	{				
		film=-1;
		while (film<0)
		{


            int a = UnityEngine.Random.Range(1, Ma.Gc.Movies.Count);
			if (Ma.Gc.Movies [a] != null) {
				film = a;
			}
		}
	}

	/// <summary>
	/// Prepares the block on air for scoring. It loads its groups, drops those the hero banned, and
	/// adds the hero's fidelity group to the first empty slot when that group is not banned or
	/// already present. It then derives the per-group weights and can redraw the sprites.
	/// </summary>
	public void initBlockAudience(bool restartGraph)
	{

		// Bans and fidelity are read from the hero's block, so the same group set applies to all
		// three channels.
		Block currentBlock = dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock];
		audienceGroups=0;

		audience1 = dayAudience1 [Ma.Gc.ActBlock, 0];
		audience2 = dayAudience1 [Ma.Gc.ActBlock, 1];
		audience3 = dayAudience1 [Ma.Gc.ActBlock, 2];

		if (audience1>-1)
		{
			if (audience1==currentBlock.bBanAudience1 || audience1==currentBlock.bBanAudience2)
			audience1=-1;
		}

		if (audience2>-1)
		{
			if (audience2==currentBlock.bBanAudience1 || audience2==currentBlock.bBanAudience2)
			audience2=-1;
		}

		if (audience3>-1)
		{
			if (audience3==currentBlock.bBanAudience1 || audience3==currentBlock.bBanAudience2)
			audience3=-1;
		}

		if (currentBlock.bFidelityAudience>-1)
		{
			if (currentBlock.bFidelityAudience!=currentBlock.bBanAudience1 && currentBlock.bFidelityAudience!=currentBlock.bBanAudience2 && currentBlock.bFidelityAudience!=audience1 && currentBlock.bFidelityAudience!=audience2 && currentBlock.bFidelityAudience!=audience3)
			{
				if (audience1==-1)
				{
					audience1=currentBlock.bFidelityAudience;
				} 
				else if (audience2==-1)
				{
					audience2=currentBlock.bFidelityAudience;
				}
				else if (audience3==-1)
				{
					audience3=currentBlock.bFidelityAudience;
				}
				if (Ma.DebugMode)
				{
					Debug.Log ("audiencefidelity SET");
				}
			}
		}

		if (audience1>-1) audienceGroups++;
		if (audience2>-1) audienceGroups++;
		if (audience3>-1) audienceGroups++;

		// The adjusted groups are written back so showAudience and later reads of dayAudience1 see
		// the banned and fidelity changes.
		dayAudience1 [Ma.Gc.ActBlock, 0] = audience1;
		dayAudience1 [Ma.Gc.ActBlock, 1] = audience2;
		dayAudience1 [Ma.Gc.ActBlock, 2] = audience3;
		if (Ma.DebugMode)
		{
		Debug.Log("audiences->"+audience1+", "+audience2+", "+audience3);
		}


		// For example, with 2 of 8 groups present, each present group gets 0.45 and each absent
		// group gets 0.1/6, about 0.0167.
		audienceYesGroup=0.9f/audienceGroups;
		audienceNoGroup=(1.0f-(audienceYesGroup*audienceGroups))/(audienceGroupsTotal-audienceGroups);

        if (restartGraph) showAudience();
	}

	/// <summary>
	/// Clears one movie from every player's current and next day, skipping blocks already locked by
	/// airing. Each matching block is reset on its own, not as a whole span as in releaseBlock.
	/// </summary>
	public void cleanMovie(int idMovie)
	{
		for (int i=0; i<=2; i++)
		{
			for (int j=0; j<dayBlocks; j++)
			{
				if (dayBlock[1, i, j].bMovie==idMovie)
				{
					if (!dayBlock[1, i, j].bBlocked)
					{
						dayBlock[1, i, j].resetMovie();
					}
				}
				if (dayBlock[2, i, j].bMovie==idMovie)
				{
					if (!dayBlock[2, i, j].bBlocked)
					{
						dayBlock[2, i, j].resetMovie();
					}
				}
			}
		}
	}

	/// <summary>
	/// When a channel's block on air is the last part of its movie, the movie's freshness is set to
	/// 0 and its lock is lifted.
	/// </summary>
	public void finishBlockMovie()
	{
		int mNum, mnId;
		for (int i=0; i<=2; i++)
		{
			mNum=dayBlock[1, i, Ma.Gc.ActBlock].bNumeral;
			if (mNum>0)
			{
				mnId=dayBlock[1, i, Ma.Gc.ActBlock].bMovie;
				if (mnId>-1)
				{
					if (mNum==Ma.Gc.Movies[mnId].mBlocks)
					{
						Ma.Gc.Movies[mnId].mFresh=0;
						Ma.Gc.Movies[mnId].mBlocked=false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Locks each channel's block on air. On part 1 it also locks the movie and its later blocks,
	/// advances the series episode, and sets the pirate check and speech time, before applying
	/// adult-content penalties for the hero's own movies.
	/// </summary>
	public void setRunningBlockMovey()
	{
		int movieIdTmp;
		Movie m;
		int episodeT;
		int k;
		for (int i=0; i<=2; i++)
		{

			dayBlock[1, i, Ma.Gc.ActBlock].bBlocked=true;

			movieIdTmp=dayBlock[1, i, Ma.Gc.ActBlock].bMovie;

			m=null;
			if (movieIdTmp>-1) m=Ma.Gc.Movies[movieIdTmp];

			episodeT=dayBlock[1, i, Ma.Gc.ActBlock].bNumeral;

			// Setup runs once per airing, on part 1, so later parts of a multi-block movie reuse
			// it.
			if (episodeT==1)
			{

				if (dayBlock[1, i, Ma.Gc.ActBlock].bBlockAwards)
				{
					dayBlock[1, i, Ma.Gc.ActBlock].bBlocked=true;
				}
				else
				{							
					m.mBlocked=true;
					if (m.mBlocks>1)
					{
						// Locks the remaining blocks so releaseBlock and cleanMovie cannot remove
						// a movie that has started airing.
						for (k=1; k<m.mBlocks; k++)
						{
							dayBlock[1, i, k+Ma.Gc.ActBlock].bBlocked=true;
						}
					}
					// For type 2, the episode on air is stored and the counter moves on, wrapping
					// to 1 after mEpisodes, so calcAudience later reads a counter one past the
					// episode on air.
					if (m.mType==2)
					{
						dayBlock[1, i, Ma.Gc.ActBlock].bNumeralEpisode=m.mEpisodeAct;
						m.mEpisodeAct++;
						if (m.mEpisodeAct>m.mEpisodes) m.mEpisodeAct=1;
					}

					// Random.Range(5, 9) yields 5 to 8, so the check value is 25, 30, 35 or 40.
					if (m.mPirate==1)
					{
						m.mPirateCheck=Random.Range(5, 9)*5;
					}

					// The speech hour falls within the movie's run, from the current hour to
					// mBlocks-1 hours later, at minute 15 to 39.
					if (i==Ma.HeroScript.pInt && m.mSpeech!=string.Empty)
					{
						int valueT_speech=Random.Range(0, m.mBlocks);
						m.mSpeechHour=Ma.Gt.tHours+valueT_speech;
						m.mSpeechMinute=Random.Range(15, 40);
						if (Ma.DebugMode)
						{
							Debug.Log ("++ Set speech for movie ("+m.mName+") at "+m.mSpeechHour+"::"+m.mSpeechMinute+" ++");
						}
					}
					Ma.Gc.Players[i].SetMovieAir(m.mId);					
				}
			}

			if (m!=null)
			{
				if (m.mOwner==Ma.HeroScript.pInt)
				{
				// Penalties apply only to the hero's own movie on the hero's channel. Special 1 is
				// penalised when group 2 is among the block's groups, and special 2 on its first
				// part when the block is before 8.
				if (m.mSpecial==1)
				{
					if (audience1==2 || audience2==2 || audience3==2)
					{
						Ma.Mo.AdultPenalty(0, m);
					}

				}
				else if (m.mSpecial==2)
				{
					if (dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bNumeral==1 && Ma.Gc.ActBlock<8)
					{
								Ma.Mo.AdultPenalty(1, m);
					}
				}
				}
			}
		}
		Ma.Pa.RefreshType();
	}

	/// <summary>
	/// Locks marketing for each channel's block on air and triggers the item placed there, with
	/// marketing taking precedence over fidelity.
	/// </summary>
	public void setRunningBlockMarketing()
	{
		int mk, fi;
		for (int i=0; i<=2; i++)
		{
			mk=dayBlock[1, i, Ma.Gc.ActBlock].bMarketing;
			fi=dayBlock[1, i, Ma.Gc.ActBlock].bFidelity;

			dayBlock[1, i, Ma.Gc.ActBlock].bBlockedMarketing=true;
			if (mk>-1)
			{
				dayBlock[1, i, Ma.Gc.ActBlock].bBlockMarketingOk=true;
				Ma.Mks.successMarketing(mk, i);
				dayBlock[1, i, Ma.Gc.ActBlock].bNumeralMarketing=Ma.Gc.Marketings[mk].maBlocksDone;
				// bNumeralMarketing shows how many blocks of the campaign are done. A count of 0
				// after successMarketing is displayed as the full length maBlocks.
				if (Ma.Gc.Marketings[mk].maBlocksDone==0)
				{
					dayBlock[1, i, Ma.Gc.ActBlock].bNumeralMarketing=Ma.Gc.Marketings[mk].maBlocks;
				}
			}
			else if (fi>-1)
			{
				dayBlock[1, i, Ma.Gc.ActBlock].bBlockMarketingOk=true;
				// A fidelity item is triggered only if it is still valid for the current day and
				// block; bBlockMarketingOk is set either way.
				if (Ma.FIs.ValidFidelity(fi, 1, Ma.Gc.ActBlock))
				{
					Ma.FIs.successFidelity(fi, i);
					dayBlock[1, i, Ma.Gc.ActBlock].bNumeralFidelity=Ma.Gc.Fidelitys[fi].fBlocksDone;
					if (Ma.Gc.Fidelitys[fi].fBlocksDone==0)
					{
						dayBlock[1, i, Ma.Gc.ActBlock].bNumeralFidelity=Ma.Gc.Fidelitys[fi].fBlocks;
					}					
				}
			}

		}
		Ma.Pa.RefreshType();
	}

		/// <summary>
		/// Locks each channel's ad slot for the block on air. An ad counts only when a movie is
		/// also scheduled and Ma.Ads.CheckPlayerAdMovie accepts the pair.
		/// </summary>
		public void setRunningBlockAd()
	{
		int adTmp;
		bool adType;
		int movieTmp;

		for (int i=0; i<=2; i++)
		{		
			dayBlock[1, i, Ma.Gc.ActBlock].bBlockedAd=true;
			adTmp=dayBlock[1, i, Ma.Gc.ActBlock].bAd;
			movieTmp=dayBlock[1, i, Ma.Gc.ActBlock].bMovie;

			adType=false;
			if (adTmp>-1 && movieTmp>-1)
			{
				adType=Ma.Ads.CheckPlayerAdMovie(i, adTmp, movieTmp);
			}
			if (!adType)
			{
				dayBlock[1, i, Ma.Gc.ActBlock].bBlockAdOk=false;
			}
			else
			{
				dayBlock[1, i, Ma.Gc.ActBlock].bBlockAdOk=true;
				Ma.Ads.successAd(adTmp, i);					
				dayBlock[1, i, Ma.Gc.ActBlock].bNumeralAd=Ma.Gc.Ads[adTmp].aBlocksDone;

				if (Ma.Gc.Ads[adTmp].aBlocksDone==0)
				{
					dayBlock[1, i, Ma.Gc.ActBlock].bNumeralAd=Ma.Gc.Ads[adTmp].aBlocks;
				}				
			}	
		}
		Ma.Pa.RefreshType();
	}

	/// <summary>
	/// Shows up to three group sprites for the block on air, each at a distinct random position
	/// from 1 to 3. It reads dayAudience1, so bans and fidelity apply only once initBlockAudience
	/// has written them back.
	/// </summary>
	public void showAudience()
	{	
		int i1;

		if (Ma.Gc.ActBlock==-1)
		{
			hideAudience();
			return;
		}

		audience1 = dayAudience1 [Ma.Gc.ActBlock, 0];
		audience2 = dayAudience1 [Ma.Gc.ActBlock, 1];
		audience3 = dayAudience1 [Ma.Gc.ActBlock, 2];
		// Index 0 is never used; positions 1 to 3 hold a group id or -1.
		int [] limitA = new int[4];

		for (int i=1;i<4;i++)
		{
			limitA[i]=-1;
		}

		bool ok;
		// Random.Range(1, 4) yields 1 to 3, and each group retries until it finds a free position.
		// With three groups the last one retries until it lands on the one position left.
		if (audience1>-1)
		{
			ok=false;
			while (!ok)
			{
				i1=Random.Range (1, 4);
				if (limitA[i1]==-1)
				{
					limitA[i1]=audience1;
					ok=true;
				}
			}
		}
		if (audience2>-1)
		{
			ok=false;
			while (!ok)
			{
				i1=Random.Range (1, 4);
				if (limitA[i1]==-1)
				{
					limitA[i1]=audience2;
					ok=true;
				}
			}
		}
		if (audience3>-1)
		{
			ok=false;
			while (!ok)
			{
				i1=Random.Range (1, 4);
				if (limitA[i1]==-1)
				{
					limitA[i1]=audience3;
					ok=true;
				}
			}
		}

		hideAudience();
		if (Ma.DebugMode)
		{
		Debug.Log("SHOWING AUDIENCE ->"+audience1+","+audience2+","+audience3);
		}
		if (limitA[1]!=-1)
		tAudienceSPR[limitA[1]].Show(1);

		if (limitA[2]!=-1)
		tAudienceSPR[limitA[2]].Show(2);

		if (limitA[3]!=-1)
		tAudienceSPR[limitA[3]].Show(3);
	}

	void ShowAudienceSprite(int pos, int audience)
	{
		pos=1;
		audience=7;
	}

	public void hideAudience()
	{
		for (int i=0;i<Ma.Gc.MaxAudiences;i++)
		{
			tAudienceSPR[i].Hide();
		}
	}

	/// <summary>
	/// Returns true only for group ids 0, 3, 5 and 7.
	/// </summary>
	public bool IsAudienceMale(int idAudience)
	{
		if (idAudience==0 || idAudience==3 || idAudience==5 || idAudience==7)
			return true;
		
		return false;
	}

	/// <summary>
	/// Extra liking of one group for one movie: +2 for a cult movie plus that group's table entry
	/// for the movie's special type. calcAudience clamps the result together with the base liking.
	/// </summary>
	public int BonusAudienceLikeMovie(int idMovie, int idGroup)
	{
		int bonus=0;

		if (idMovie<0) return bonus;

		Movie mv=Ma.Gc.Movies[idMovie];

		if (mv==null) return bonus;

		if (mv.mCult==1)
		{
			bonus+=2;
		}

		bonus+=(int)Ma.Gc.AVBonus[mv.mSpecial, idGroup, 0];

		return bonus;
	}

	public void CheckForAdultAudience()
	{
		int idMv=dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bMovie;
		if (idMv>-1)
		{
			Movie mv=Ma.Gc.Movies[idMv];
			if (mv.mSpecial==1 || mv.mSpecial==2)
			{
				if (audience1!=2 && audience2!=2 && audience3==2)
				{

				}
			}
		}
	}

	/// <summary>
	/// Scores every channel's block on air, except blocks whose pirate check failed. The result is
	/// written to bAudienceNum and bAudiencePer, and the bonus slots are recorded for the tooltip.
	/// </summary>
	public void calcAudience()
	{	
		// A zero weight means initBlockAudience has not run for this block, so it runs here
		// without redrawing the sprites.
		if (audienceYesGroup==0 || audienceNoGroup==0)
		{
			initBlockAudience(false);
		}
		int maxAudiPlayer;
		float movieValTotal, ancho;
		float ancho3;
		int i, j;
		float movieBonus;




		int genreTmp;
		int freshnessTmp;


		float actBonus, moviePriceBonus;
		bool isAwards=false;
				

		for (j=0;j<=2;j++)
		{
			if (!dayBlock[1, j, Ma.Gc.ActBlock].bPirateFail)
			{

					if (dayBlock[1, j, Ma.Gc.ActBlock].bMarketing>-1)
					{
						moviePriceBonus=Ma.Gc.Marketings[dayBlock[1, j, Ma.Gc.ActBlock].bMarketing].maIncrement;
					}
					else
					{
						moviePriceBonus=0;
					}

					// On difficulty above 0, computer channels trailing the hero's fame gain
					// marketing-style bonus points. On difficulty 1, a gap of 30 adds 10; on
					// higher difficulty, a gap of 30 adds 15.
					if (Ma.Gc.GameDificulty>0 && !Ma.Gc.Players[j].isHuman)
					{
						int diff=Ma.HeroScript.pFame-Ma.Gc.Players[j].pFame;
						if (Ma.Gc.GameDificulty==1)
						{
							if (diff>34)
							{
								moviePriceBonus+=20;
							}
							else if (diff>24)
							{
								moviePriceBonus+=10;
							}
							else if (diff>14)
							{
								moviePriceBonus+=5;
							}
						}
						else
						{
							if (diff>34)
							{
								moviePriceBonus+=25;
							}
							else if (diff>19)
							{
								moviePriceBonus+=15;
							}
							else if (diff>9)
							{
								moviePriceBonus+=5;
							}
						}
					}


				film=dayBlock[1, j, Ma.Gc.ActBlock].bMovie;

				if (film>-1)
				{
					if (Ma.HeroScript.pInt==j)
					{
						Ma.STEAM.UnlockAchievement(41);
					}
				}
				isAwards=dayBlock[1, j, Ma.Gc.ActBlock].bBlockAwards;

				movieValTotal=0;
				maxAudiPlayer=GiveMaxAudience(j);
				movieBonus=0;
				// An award block scores the channel's full reach, skips every movie factor below,
				// and still gets the time-of-day adjustment.
				if (film>-1 || isAwards)
				{

					if (isAwards)
					{
						movieValTotal=maxAudiPlayer;

					}
					else
					{
					int canalgbase;
					int nivelHype;
					Movie tmp=Ma.Gc.Movies[film];
					

					genreTmp=tmp.mGenre;
					freshnessTmp=tmp.mFresh;

					if (Ma.Gc.Movies[film].mEventMovie)
					{
						Ma.Mo.SetRatingEvent(film);
						Ma.Ev.GiveFame();
					}

					nivelHype=(int)tmp.mRating;
					
				// Base audience: each present group adds reach × liking/10 × its weight, with
				// liking clamped to 1..10, and absent groups add their unclamped liking with the
				// smaller weight. For example, with a reach of 1,000,000, likings 8 and 5 and
				// weight 0.45, the present groups give 585,000.
				for (i=0; i<audienceGroupsTotal; i++)
				{
						if (i==audience1 || i==audience2 || i==audience3)
						{

							int bonus=BonusAudienceLikeMovie(tmp.mId, i);

							canalgbase= Ma.Gc.AVgGc [i, genreTmp]+bonus;
							if (canalgbase>10)
							{ canalgbase=10;}
							else if (canalgbase<1)
							{canalgbase=1;}

							ancho = canalgbase*0.1f;							
							movieValTotal+=((maxAudiPlayer*ancho)*audienceYesGroup);
							movieBonus+=getFanModifier(j, i);


						} else {
								canalgbase=Ma.Gc.AVgGc [i, genreTmp];
								ancho = canalgbase*0.1f;
								movieValTotal+=((maxAudiPlayer*ancho)*audienceNoGroup);
						}
				}

					// movieBonus sums getFanModifier over the present groups and is applied as a
					// percentage.
					channelAudienceBonus[j, 0]=movieBonus;

							
								
								movieValTotal+= (movieValTotal*(0.01f*movieBonus));
							// Each point of staleness below MaxFreshness removes 1%; a movie at
							// MaxFreshness loses nothing.
							ancho3 = ((float)Ma.Gc.MaxFreshness-(float)freshnessTmp)*0.01f;
							movieValTotal -= (ancho3*movieValTotal);
							
								// The rating is truncated to an integer, so 7.9 scales the
								// audience by 0.7.
								movieValTotal *= nivelHype*1f/10;
								if (Ma.Gc.Players[j].pStatus==2)
								{
									movieValTotal*=0.95f;
								}
								else if (Ma.Gc.Players[j].pStatus==3)
								{
									movieValTotal*=0.95f;
								}
								else if (Ma.Gc.Players[j].pStatus==4)
								{
									movieValTotal*=0.925f;
								}
								if (dayBlock[1, j, Ma.Gc.ActBlock].bFidelity>-1 && Ma.Gc.Fidelitys[dayBlock[1, j, Ma.Gc.ActBlock].bFidelity].fTarget==tmp.mGenre)
								{
									movieValTotal+=(movieValTotal*Ma.Gc.Fidelitys[dayBlock[1, j, Ma.Gc.ActBlock].bFidelity].fBonus*0.01f);
									channelAudienceBonus[j, 1]=Ma.Gc.Fidelitys[dayBlock[1, j, Ma.Gc.ActBlock].bFidelity].fBonus;
								}

								if (Ma.Gc.Players[j].pChannelGenre>-1)
								{
									if (Ma.Gc.Players[j].pChannelGenre==genreTmp)
									{
										movieValTotal+=(movieValTotal*Ma.Gc.PointsAudienceGenreBonus*0.01f);
										channelAudienceBonus[j, 2]=Ma.Gc.PointsAudienceGenreBonus;
									}
									else
									{
										movieValTotal-=(movieValTotal*Ma.Gc.PointsAudienceGenreMalus*0.01f);
										channelAudienceBonus[j, 2]=-Ma.Gc.PointsAudienceGenreMalus;
									}
								}

							// Only one of these applies. An event movie gets +10%. A series gets
							// 2% per episode, where a counter of 1 means the final episode just
							// aired: 10 episodes with a counter of 4 give 6%. Part 2 or 3 of a
							// movie adds 20% or 30% of the previous block's audience as a flat
							// count.
							if (tmp.mEventMovie)
							{
								movieValTotal+=(movieValTotal*0.1f);
							}
							else if (tmp.mEpisodes>0)
							{

								float per=0.02f;
								if (tmp.mEpisodeAct==1)
								{
									per*=tmp.mEpisodes;
								}
								else
								{
									per*=(tmp.mEpisodeAct-1);
								}
								movieValTotal+=(movieValTotal*per);
								channelAudienceBonus[j, 3]=Mathf.Round(per*100);
							}
							else if (dayBlock[1, j, Ma.Gc.ActBlock].bNumeral==2)
							{
								movieValTotal+=(dayBlock[1, j, Ma.Gc.ActBlock-1].bAudienceNum*0.2f);
								channelAudienceBonus[j, 4]=dayBlock[1, j, Ma.Gc.ActBlock-1].bAudienceNum*0.2f;
							}
							else if (dayBlock[1, j, Ma.Gc.ActBlock].bNumeral==3)
							{
								movieValTotal+=(dayBlock[1, j, Ma.Gc.ActBlock-1].bAudienceNum*0.3f);
								channelAudienceBonus[j, 4]=dayBlock[1, j, Ma.Gc.ActBlock-1].bAudienceNum*0.3f;
							}

							// The marketing percentage also includes the difficulty catch-up
							// points added above.
							if (moviePriceBonus>0)
							{
								movieValTotal=movieValTotal+(movieValTotal*moviePriceBonus/100);
								channelAudienceBonus[j, 5]=moviePriceBonus;
							}

							if (tmp.mCult==1)
							{
								movieValTotal+=(0.1f*movieValTotal);
								channelAudienceBonus[j, 8]=10;
							}

							// The viewer bonus percentage is fetched for the hero's index and
							// applied to each channel alike.
							movieValTotal+=(movieValTotal*.01f*Ma.Wo.GetBonusViewers(Ma.HeroScript.pInt));
							channelAudienceBonus[j, 6]=Ma.Wo.GetBonusViewers(Ma.HeroScript.pInt);
						
							// A best-award movie adds a flat random amount between 15% and 20% of
							// the channel's reach.
							if (tmp.mBestAward)
							{
								float maximum=Mathf.Round(Ma.Gc.Players[j].pChannelAudience*0.15f);
								float max=Mathf.Round(Ma.Gc.Players[j].pChannelAudience*0.2f);						
								float valoro=UnityEngine.Random.Range(maximum, max);
								channelAudienceBonus[j, 7]=valoro;
							movieValTotal+=valoro;
							}
						
						// Each present group's special-content entry adds percentage points. For
						// example, two groups at 5 each raise the total by 10%.
						actBonus=0;

						for (i=0; i<audienceGroupsTotal; i++)
						{
						if (i==audience1 || i==audience2 || i==audience3)
						{
							actBonus+=(0.01f*Ma.Gc.AVBonus[tmp.mSpecial, i, 1]);
						}
						}
						if (actBonus>0) movieValTotal+=(actBonus*movieValTotal);
						channelAudienceBonus[j, 9]=actBonus*100;
					}
				}



													// Prime blocks gain BonusBlockPrime percent; the
													// first two and last two blocks lose MalusBlockPrime
													// percent.
													if (Ma.Gc.ActBlock==Ma.Gc.BlockPrime1 || Ma.Gc.ActBlock==Ma.Gc.BlockPrime2 || Ma.Gc.ActBlock==Ma.Gc.BlockPrime3)
													{
														movieValTotal+=((Ma.Gc.BonusBlockPrime/100f)*movieValTotal);
													}
													else if (Ma.Gc.ActBlock==0 || Ma.Gc.ActBlock==1 || Ma.Gc.ActBlock==Ma.Gc.TotBlocks-1 || Ma.Gc.ActBlock==Ma.Gc.TotBlocks-2)
													{
														movieValTotal-=((Ma.Gc.MalusBlockPrime/100f)*movieValTotal);
													}
									// On difficulty 0, rival channels lose 25%, 20% or 15% of
									// their audience as the hero's status rises.
									if (Ma.Gc.GameDificulty==0 && Ma.HeroScript.pInt!=j)
									{
										if (Ma.HeroScript.pStatus<=1)
										{
											movieValTotal-=0.25f*movieValTotal;
										}
										else if (Ma.HeroScript.pStatus==2)
										{
											movieValTotal-=0.2f*movieValTotal;
										}
										else
										{
											movieValTotal-=0.15f*movieValTotal;
										}
									}

									// The total is truncated to an integer and no cap is applied
									// here. The percentage is taken against the channel's reach.
									dayBlock[1, j, Ma.Gc.ActBlock].bAudienceNum=(int)movieValTotal;
									dayBlock[1, j, Ma.Gc.ActBlock].bAudiencePer=(movieValTotal/GiveMaxAudience(j))*100f;
								
								if (film>-1 && !isAwards)
								{
									if (Ma.HeroScript.pInt==j)
									{
									if (Ma.ConfigTutorial)
									{
										Ma.S_Tutorial.CheckTutorial(13);
									}

							if (movieValTotal>100000)
							{
								Ma.STEAM.UnlockAchievement(42);
							}

							if (movieValTotal>1000000)
							{
								Ma.STEAM.UnlockAchievement(37);
							}
							if (movieValTotal>25000000)
							{
								Ma.STEAM.UnlockAchievement(38);
							}
							if (movieValTotal>33000000)
							{
								Ma.STEAM.UnlockAchievement(39);
							}

							if (movieValTotal>40000000)
							{
								Ma.STEAM.UnlockAchievement(40);
							}
							}
								}
			}
		}
	}

	/// <summary>
	/// Creates the 3×20 array on first use and zeroes every slot.
	/// </summary>
	public void CleanAudienceBonusArray()
	{
		if(channelAudienceBonus==null)
		{
			channelAudienceBonus=new float[3,20];
		}
		for (int i=0; i<3; i++)
		{
			for (int j=0; j<20; j++)
			{
				channelAudienceBonus[i, j]=0;
			}
		}
	}

	/// <summary>
	/// Builds the hero's audience tooltip from the bonus slots of the block on air. It shows a
	/// default text when no block is on air, the audience is zero or the block is an award block.
	/// </summary>
	public void GetTipAudienceBonus()
	{
		int idTmp= Ma.HeroScript.pInt;

		Ma.La.audienceTipIMO.description= Ma.La.audienceTipTopIMO.description= Ma.Gts.TheTxt[90, Ma.Gc.Lang];

		if (Ma.Gc.ActBlock == -1)
			return;
		
		if (dayBlock[1, idTmp, Ma.Gc.ActBlock].bAudienceNum==0 || dayBlock[1, idTmp, Ma.Gc.ActBlock].bBlockAwards)
		{return;}

		string txt=string.Empty;

		float audiTmp= dayBlock[1, idTmp, Ma.Gc.ActBlock].bAudienceNum;
		// The share is rounded up, so 12.1% shows as 13%.
		if (audiTmp>0) txt+=Ma.Gts.TheTxt[524, Ma.Gc.Lang]+": "+Mathf.CeilToInt((audiTmp/Ma.Gc.Players[idTmp].pChannelAudience)*100)+"%\n";
		
		if (channelAudienceBonus[idTmp, 0]!=0) txt+=	Ma.Gts.TheTxt[463, Ma.Gc.Lang]+" "+channelAudienceBonus[Ma.HeroScript.pInt, 0]+"%\n";
		//FIDELITY BONUS/MALUS
		if (channelAudienceBonus[idTmp, 1]!=0) txt+=		Ma.Gts.TheTxt[464, Ma.Gc.Lang]+" "+Mathf.Round(channelAudienceBonus[Ma.HeroScript.pInt, 1])+"%\n";
		if (channelAudienceBonus[idTmp, 2]!=0) txt+=		Ma.Gts.TheTxt[465, Ma.Gc.Lang]+" "+Mathf.Round(channelAudienceBonus[Ma.HeroScript.pInt, 2])+"%\n";
		//MARKETING BONUS/MALUS
		if (channelAudienceBonus[idTmp, 5]!=0) txt+=		Ma.Gts.TheTxt[466, Ma.Gc.Lang]+" "+Mathf.Round(channelAudienceBonus[Ma.HeroScript.pInt, 5])+"%\n";
		//VIEWERS BONUS/MALUS
		if (channelAudienceBonus[idTmp, 6]!=0) txt+=		Ma.Gts.TheTxt[467, Ma.Gc.Lang]+" "+Mathf.Round(channelAudienceBonus[Ma.HeroScript.pInt, 6])+"%\n";
		//BLOCK PRIME-TIME
		if (Ma.Gc.ActBlock==Ma.Gc.BlockPrime1 || Ma.Gc.ActBlock==Ma.Gc.BlockPrime2 || Ma.Gc.ActBlock==Ma.Gc.BlockPrime3) txt+=	Ma.Gts.TheTxt[471, Ma.Gc.Lang]+" "+Ma.Gc.BonusBlockPrime+"%\n";
		//BLOCK PRE-PRIME-TIME
		else if (Ma.Gc.ActBlock==0 || Ma.Gc.ActBlock==1) txt+=	Ma.Gts.TheTxt[470, Ma.Gc.Lang]+" -"+Ma.Gc.MalusBlockPrime+"%\n";
		//BLOCK END-PRIME-TIME
		else if (Ma.Gc.ActBlock==Ma.Gc.TotBlocks-1 || Ma.Gc.ActBlock==Ma.Gc.TotBlocks-2) txt+=	Ma.Gts.TheTxt[472, Ma.Gc.Lang]+" -"+Ma.Gc.MalusBlockPrime+"%\n";
		//EPISODE BONUS
		if (channelAudienceBonus[idTmp, 3]!=0) txt+=		Ma.Gts.TheTxt[468, Ma.Gc.Lang]+" "+Mathf.Round(channelAudienceBonus[Ma.HeroScript.pInt, 3])+"%\n";
		//CULT MOVIE BONUS
		if (channelAudienceBonus[idTmp, 8]!=0) txt+=		Ma.Gts.TheTxt[530, Ma.Gc.Lang]+" "+Mathf.Round(channelAudienceBonus[Ma.HeroScript.pInt, 8])+"%\n";
		// Slot 9 is labelled by the movie's special type; types outside 1 to 5 get an empty label.
		if (channelAudienceBonus[idTmp, 9]!=0) 
		{
			int sp=Ma.Gc.Movies[dayBlock[1,idTmp, Ma.Gc.ActBlock].bMovie].mSpecial;
			string nm=string.Empty;
			if (sp==1)
			{
				nm="+16";
			}
			else if (sp==2)
			{
				nm="XXX";
			}
			else if (sp==3)
			{
				nm=Ma.Gts.TheTxt[535, Ma.Gc.Lang];
			}
			else if (sp==4)
			{
				nm=Ma.Gts.TheTxt[536, Ma.Gc.Lang];
			}
			else if (sp==5)
			{
				nm=Ma.Gts.TheTxt[537, Ma.Gc.Lang];
			}
			txt+=	nm+": "+Mathf.Round(channelAudienceBonus[Ma.HeroScript.pInt, 9])+"%\n";
		}

		if (channelAudienceBonus[idTmp, 4]!=0) txt+=			Ma.Gts.TheTxt[469, Ma.Gc.Lang]+" "+Ma.FormatAudience(Mathf.CeilToInt(channelAudienceBonus[Ma.HeroScript.pInt, 4]))+"\n";
		//AUDIENCE FROM BEST AWARDS
		if (channelAudienceBonus[idTmp, 7]!=0) txt+=			Ma.Gts.TheTxt[477, Ma.Gc.Lang]+" "+Ma.FormatAudience(Mathf.CeilToInt(channelAudienceBonus[Ma.HeroScript.pInt, 7]))+"\n";
		if (txt!=string.Empty)
		{
			Ma.La.audienceTipIMO.description= Ma.La.audienceTipTopIMO.description=txt;
		}
	}

	/// <summary>
	/// Limits one player's audience for the block on air to audiMax, which is 300,000,000 unless
	/// set through AudiMax.
	/// </summary>
	private void CapAudience(int k)
	{
		if (dayBlock[1, k, Ma.Gc.ActBlock].bAudienceNum>audiMax)
		{
			dayBlock[1, k, Ma.Gc.ActBlock].bAudienceNum=audiMax;
		}
	}

	/// <summary>
	/// Makes a small random shift between channels after scoring. One channel, drawn with weight
	/// (rating×10)² × (sum of present groups' likings)² × (1 + 0.005 × average fan value), gains
	/// 0.6%. Of the other two, the one with the higher weight loses 0.2% and the other loses 0.4%.
	/// </summary>
	public void calcAudienceIncrement()
	{
		if (dayBlock[1, 0, Ma.Gc.ActBlock].bBlockAwards) 
		{
			showTvData();
			return;
		}

		float totalPer=0;
		float porc0=0f;
		float tmpCo;
		float[] porcC=new float[3];
		float[] porcA=new float[3];

		float tirada;
		int cual, luego, porluego, i;
		for (i=0;i<=2;i++)
		{
			// Channels with no movie or a failed pirate check have weight 0 and cannot be drawn
			// unless every weight is 0.
			if (dayBlock[1, i, Ma.Gc.ActBlock].bMovie>-1 && !dayBlock[1, i, Ma.Gc.ActBlock].bPirateFail)
			{
				porc0= Ma.Gc.Movies[dayBlock[1, i, Ma.Gc.ActBlock].bMovie].mRating*10;
				porc0*=porc0;
			}
			else porc0=0;

			tmpCo=0;
			float tmpFan=0;
			int audienciaTemp=audienceGroups;
			
			if (porc0>0)
			{ 
				int genreTmp=Ma.Gc.Movies[dayBlock[1, i, Ma.Gc.ActBlock].bMovie].mGenre;
				for (int j=0;j<audienceGroupsTotal;j++)
				{
					if (j==audience1)
					{
						tmpCo+=Ma.Gc.AVgGc[audience1, genreTmp];
						tmpFan+=Ma.Gc.Players[i].fanAudience[audience1];
					}else if (j==audience2)
					{
						tmpCo+=Ma.Gc.AVgGc[audience2, genreTmp];
						tmpFan+=Ma.Gc.Players[i].fanAudience[audience2];
					}else if (j==audience3)
					{
						tmpCo+=Ma.Gc.AVgGc[audience3, genreTmp];
						tmpFan+=Ma.Gc.Players[i].fanAudience[audience3];
					}
				}
			}

			tmpCo*=tmpCo;

			// The fan sum is averaged over audienceGroups, the group count from initBlockAudience.
			tmpCo*= 1+( 0.005f*(tmpFan/audienciaTemp) );

			porc0*=tmpCo;
			
			totalPer+=porc0;
			porcC[i]=totalPer;
			porcA[i]=porc0;
		}
		
		// Cumulative totals make each channel's chance proportional to its weight. When all
		// weights are 0 the draw is 0, no strict test passes, and channel 2 is taken.
		tirada=Random.Range(0, Mathf.Round(totalPer));
		
		// Ties between the two others go to the else branch. For example, with cual 0 and equal
		// weights, channel 2 loses the smaller 0.2%.
		if (tirada<porcC[0])
		{
			cual=0;
			if (porcA[1]>porcA[2])
			{
				luego=1;
				porluego=2;
			}
			else
			{
				luego=2;
				porluego=1;
			}	
		}else if (tirada<porcC[1])
		{
			cual=1;
			if (porcA[0]>porcA[2])
			{
				luego=0;
				porluego=2;
			}
			else
			{
				luego=2;
				porluego=0;
			}
		}else
		{
			cual=2;
			if (porcA[1]>porcA[0])
			{
				luego=1;
				porluego=0;
			}else
			{
				luego=0;
				porluego=1;
			}
		}

		// Each change is truncated to an integer, so an audience below about 167 does not gain
		// from the 0.6%.
		dayBlock[1, cual, Ma.Gc.ActBlock].bAudienceNum+= (int)(dayBlock[1, cual, Ma.Gc.ActBlock].bAudienceNum*0.006);
		dayBlock[1, cual, Ma.Gc.ActBlock].bAudiencePer=((float)dayBlock[1, cual, Ma.Gc.ActBlock].bAudienceNum/GiveMaxAudience(cual))*100.0f;
		dayBlock[1, luego, Ma.Gc.ActBlock].bAudienceNum-=(int)(dayBlock[1, luego, Ma.Gc.ActBlock].bAudienceNum*0.002);
		dayBlock[1, luego, Ma.Gc.ActBlock].bAudiencePer=((float)dayBlock[1, luego, Ma.Gc.ActBlock].bAudienceNum/GiveMaxAudience(luego))*100.0f;
		
		dayBlock[1, porluego, Ma.Gc.ActBlock].bAudienceNum-= (int)(dayBlock[1, porluego, Ma.Gc.ActBlock].bAudienceNum*0.004);
		dayBlock[1, porluego, Ma.Gc.ActBlock].bAudiencePer=((float)dayBlock[1, porluego, Ma.Gc.ActBlock].bAudienceNum/GiveMaxAudience(porluego))*100.0f;
		float a=dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bAudienceNum;


		if (a>100000)
		{
			Ma.STEAM.UnlockAchievement(42);
		}

		if (a>1000000)
		{
			Ma.STEAM.UnlockAchievement(37);
		}
		if (a>25000000)
		{
			Ma.STEAM.UnlockAchievement(38);
		}
		if (a>33000000)
		{
			Ma.STEAM.UnlockAchievement(39);
		}

		if (a>40000000)
		{
			Ma.STEAM.UnlockAchievement(40);
		}

		showTvData();
	}

	/// <summary>
	/// Converts a fan value into percentage points. For example, fan 50 with MaxFanVal 100 gives 5.
	/// </summary>
	private float getFanModifier(int player, int audience)
	{
		float fanAudi=Ma.Gc.Players[player].fanAudience[audience];
		if (fanAudi!=0)
		{
			return (fanAudi*10)/Ma.Gc.MaxFanVal;
		}
		return 0;
	}

	/// <summary>
	/// Updates every group's fan value for each channel after a block. A channel with a movie gets
	/// that genre's fan value plus the special-content entry, and a channel with nothing scheduled
	/// loses 1 with every group. Award blocks change nothing.
	/// </summary>
	public void calcFanIncrement()
	{
		if (dayBlock[1, 0, Ma.Gc.ActBlock].bBlockAwards) return;
		int movieTmp;
		Movie mv;
		int i;
		for (int p=0; p<=2; p++)
		{
			movieTmp=dayBlock[1, p, Ma.Gc.ActBlock].bMovie;
			if (movieTmp>-1)
			{
				mv=Ma.Gc.Movies[movieTmp];
				for (i=0; i<Ma.Gc.MaxAudiences; i++)
				{
					int fanValue=Ma.Gc.FVgGc[i, mv.mGenre]+(int)Ma.Gc.AVBonus[mv.mSpecial, i, 2];
					Ma.Gc.Players[p].ModifyFan(i, fanValue);
				}
			}
			else
			{
				for (i=0; i<Ma.Gc.MaxAudiences; i++)
				{
					Ma.Gc.Players[p].ModifyFan(i, -1);
				}
			}
		}
	}

	/// <summary>
	/// A channel's reach is the maximum audience that the scoring percentages are taken against.
	/// </summary>
	private int GiveMaxAudience(int idPlayer)
	{
		return Ma.Gc.Players[idPlayer].pChannelAudience;
	}

	/// <summary>
	/// Returns -2 after a failed pirate check, the movie id when one is scheduled, and -1 otherwise
	/// or when no block is on air.
	/// </summary>
	public int giveIdMovie(int idPlayer)
	{
		if (Ma.Gc.ActBlock>-1)
		{
			if (dayBlock[1, idPlayer, Ma.Gc.ActBlock]!=null)
			{
				if (dayBlock[1, idPlayer, Ma.Gc.ActBlock].bPirateFail)
				{
					return -2;
				}
				int movieTmp=dayBlock[1, idPlayer, Ma.Gc.ActBlock].bMovie;
				if (movieTmp>-1) 
				{
					return movieTmp;				
				}
			}
		}
		return -1;
	}
	/// <summary>
	/// Returns the ad id on the player's block on air, or -1.
	/// </summary>
	public int giveIdSpot(int idPlayer)
	{
		if (Ma.Gc.ActBlock>-1)
		{
			if (dayBlock[1, idPlayer, Ma.Gc.ActBlock]!=null)
			{
				int spotTmp=dayBlock[1, idPlayer, Ma.Gc.ActBlock].bAd;
				if (spotTmp>-1) return spotTmp;				
			}
		}
		return -1;
	}
	public void showTvData()
	{
		if (Ma.Gc.ActBlock>-1) Ma.La.TxtAudience(dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bAudienceNum);
	}

	/// <summary>
	/// Advances the three-day window: the day arrays and the block grid shift down by one, and a
	/// new next day is generated and given fresh blocks.
	/// </summary>
	public void NextDay()
	{
		if (Ma.DebugMode)
		{
		Debug.Log("[AUDIENCE] NextDay Begin");
		}
		Ma.La.txtAudience.text=string.Empty;
		// setDayAudience(2) assigns a new array, so day 1 and day 2 stop sharing one.
		dayAudience0 = dayAudience1;
		dayAudience1 = dayAudience2;
		setDayAudience(2);
		int i, j;
		// The shift runs upward: day 1 is copied into 0 before day 2 is copied into 1, and then
		// day 2 gets new blocks, so no day is lost.
		for (i=1; i<=2; i++)
		{
			for (j=0; j<=2; j++)
			{
				for (int k=0; k<dayBlocks; k++)
				{
					dayBlock[i-1,j,k]=dayBlock[i,j,k];
					
					if (i==2)
					{
						dayBlock[2,j,k]=new Block();
					}
				}
				
			}
		}
		if (Ma.DebugMode)
		{
		Debug.Log("[AUDIENCE] NextDay Middle Check");
		}
		j=Ma.Gt.tDay+1;

		// If the day after tDay is an award day, the award block of each player's new next day is
		// marked.
		if (Ma.Aw.IsDayAward(j))
		{
			
			for (j=0; j<=2; j++)
			{
				Block block=dayBlock[2,j, Ma.Gc.BlockAwards];
				block.setAward();
			}
		}
		if (Ma.DebugMode)
		{
		Debug.Log("[AUDIENCE] NextDay End");
		}
	}

	/// <summary>
	/// Finds the channel with the highest audience among those airing a movie. If its genre's
	/// target group is missing from the same block of the next day, that group replaces slot 0
	/// there.
	/// </summary>
	public void GenerateAudienceFromBlock()
	{
		int i, genreAux=-1, audienceAux=0;
		for (i=0;i<3;i++)
		{
			if (dayBlock[1, i, Ma.Gc.ActBlock].bMovie>-1)
			{
				if (dayBlock[1, i, Ma.Gc.ActBlock].bAudienceNum>audienceAux)
				{
					audienceAux=dayBlock[1, i, Ma.Gc.ActBlock].bAudienceNum;
					genreAux=Ma.Gc.Movies[dayBlock[1, i, Ma.Gc.ActBlock].bMovie].mGenre;
				}
			}
		}
		if (genreAux>-1)
		{
			int targetAux=Ma.FIs.getAudienceFromFidelity(genreAux);
			if (dayAudience2[Ma.Gc.ActBlock, 0]!=targetAux && dayAudience2[Ma.Gc.ActBlock, 1]!=targetAux && dayAudience2[Ma.Gc.ActBlock, 2]!=targetAux)
			{
				dayAudience2[Ma.Gc.ActBlock, 0]=targetAux;
			}
		}
	}

	/// <summary>
	/// Read and write access to the cap used by CapAudience.
	/// </summary>
	public int AudiMax
	{
		get
		{
			return audiMax;
		}
		set
		{
			audiMax=value;
		}
	}

	/// <summary>
	/// Rerolls how much each group likes each genre and derives the fan values from the result.
	/// Likings of 10 are kept as fixed favourites.
	/// </summary>
	public void RandomizeAudienceLikes(bool fullRandom)
	{
		int i,j;
		int minimo=68;
		int maximo=72;
		int valueMinPerValue=3;
		int valueMaxPerValue=8;
		int genreMin=38;
		int genreMax=42;
		int totalAud=0;

		// A full reroll clears the table and gives each group one distinct favourite genre at 10,
		// from a shuffled list, which needs at least as many genres as groups.
		if (fullRandom)
		{
			for (i=0; i<Ma.Gc.AudienceGc.Length; i++)
			{
				for (j=0; j<Ma.Gc.GenresGc.Length;j++)
				{
					Ma.Gc.AVgGc[i, j]=0;
				}
			}
			int[] genresToExcluded=new int [Ma.Gc.GenresGc.Length];
			for (i=0; i<Ma.Gc.GenresGc.Length; i++)
			{
				genresToExcluded[i]=i;
			}

			Ma.ShuffleArray<int>(genresToExcluded);

			for (i=0; i<Ma.Gc.AudienceGc.Length; i++)
			{
				Ma.Gc.AVgGc[i, genresToExcluded[i]]=10;
			}
		}

		bool everyChannelInRange=false;

		while (!everyChannelInRange)
		{

			everyChannelInRange=true;
			for (i=0; i<Ma.Gc.AudienceGc.Length; i++)
			{

				bool channelOk=false;

				// Each group's non-favourite likings are drawn from 3 to 8 until their row sum is
				// strictly between 68 and 72, so only totals of 69, 70 or 71 pass.
				while (!channelOk)
				{

					totalAud=0;
					for (j=0;j<Ma.Gc.GenresGc.Length;j++)
					{
						if (Ma.Gc.AVgGc[i, j]!=10)
						{
							Ma.Gc.AVgGc[i, j]=Random.Range(valueMinPerValue, valueMaxPerValue+1);
						}
						totalAud+=Ma.Gc.AVgGc[i, j];
					}		

						
				if (totalAud>minimo && totalAud<maximo)
				{
						channelOk=true;
				}	
				}
			}

			for (i=0;i<Ma.Gc.GenresGc.Length;i++)
			{
				float totalGen=0;
				for (j=0;j<Ma.Gc.AudienceGc.Length;j++)
				{
					totalGen+=Ma.Gc.AVgGc[j, i];
				}

				totalGen/=Ma.Gc.AudienceGc.Length;

					if (totalGen<genreMin && totalGen>genreMax)
					{						
						everyChannelInRange=false;
					}
			}
		}
		// Fan values come from the liking: 10 gives 4, below 4 gives -2, 4 or 5 gives -1, 6 gives
		// 0, and 7 to 9 gives 1. Disabled groups get 0.
		for (i=0; i<Ma.Gc.AudienceGc.Length; i++)
		{
			for (j=0; j<Ma.Gc.GenresGc.Length; j++)
			{
				int fanTmp;
				if (Ma.Gc.CustomOptions[4+i]==-1)
				{
					fanTmp=0;
				}
				else
				{
					if (Ma.Gc.AVgGc[i, j]==10)
					{fanTmp=4;}
					else if (Ma.Gc.AVgGc[i, j]<4)
					{fanTmp=-2;}
					else if (Ma.Gc.AVgGc[i, j]<6)
					{fanTmp=-1;}
					else if (Ma.Gc.AVgGc[i, j]<7)
					{fanTmp=0;}
					else{fanTmp=1;}				
				}

				UnityEngine.Debug.Log(fanTmp);
				Ma.Gc.FVgGc[i, j]=fanTmp;
			}
		}
	}
}
