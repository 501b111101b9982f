/*
 * Runs a computer-controlled player. InitIA draws one game minute for each scheduled upgrade and
 * hire, then starts a coroutine that restarts itself. Each pass of that coroutine advances a timer
 * and, when the timer is due, picks a destination from destineNPCpositions, either by calling the
 * elevator or by walking out through ExitElevator. Each ClockTick turns the game clock into
 * iaMinutes. At a staggered minute it plans the day with SetParrillaDay, and later it fills the
 * next block by buying a movie through BuyMovie. It also counts down the antenna unlock and runs
 * CheckFluff. SetParrillaBlock depends on parrillaPlan, which only SetParrillaDay builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IA : MonoBehaviour
{
    
	public MainClass Ma;
    Player player;
    MouseMove2D mouseMove2D;



    float[,] destineNPCpositions;
    public bool haveOrder;
    public float tTimeInt;
    public float tTimeMax;


    public int destineNPC = -1;
    public int internalClock;
    public int[,] parrillaPlan;
    public int[] arrFluff;
    public float lastCheckLevel = -1;
    public float lastCheckTimes;
    public bool iaBlocked;
    public int iaMinutes;
    public float destFloor;
    void Awake()
    {
        player = GetComponent<Player>();
        mouseMove2D = GetComponent<MouseMove2D>();
        // Column 0 holds a floor and column 1 an x position. DoRandomAction only picks rows 0 to
        // 8, and for rows 4 and up the floor is shifted by the player's index.
        destineNPCpositions = new float[10, 2];
        destineNPCpositions[0, 0] = 0; //rent win
        destineNPCpositions[0, 1] = -260;
        destineNPCpositions[1, 0] = -1;
        destineNPCpositions[1, 1] = 240;
        destineNPCpositions[2, 0] = 8; //manager
        destineNPCpositions[2, 1] = 182;
        destineNPCpositions[3, 0] = 4; //seller
        destineNPCpositions[3, 1] = -88;
        destineNPCpositions[4, 0] = 1; //sell win
        destineNPCpositions[4, 1] = -220;
        destineNPCpositions[5, 0] = 2;
        destineNPCpositions[5, 1] = -63;
        destineNPCpositions[6, 0] = 2;
        destineNPCpositions[6, 1] = 69;
        destineNPCpositions[7, 0] = 2;
        destineNPCpositions[7, 1] = -215;
       destineNPCpositions[8, 0] = 2;
      destineNPCpositions[8, 1] = 213;
    }

    void Start()
    {
      
        // The first automatic action waits for a long threshold. ResetPlayer and SetMax later
        // replace it with much shorter ones.
        tTimeMax = 1000;
    }

    void StartSubRoutine()
    {
        // SubRoutineIA calls back into this method, so the loop keeps going for as long as the
        // component is enabled and stops once it is disabled.
        if (this.enabled == true)
        {
            StartCoroutine(SubRoutineIA());
        }
    }

    IEnumerator SubRoutineIA()
    {
        yield return new WaitForSeconds(1f);
        if (Ma.IsPlaying == true)
        {


            // Each one-second pass adds one frame's deltaTime times 50, which is about 0.8 at 60
            // fps. At that rate, a SetMax threshold of 70 to 110 takes roughly 90 to 140 passes.
            tTimeInt += Time.deltaTime * 50;
            if (haveOrder == false)
            {
                if (tTimeInt > tTimeMax)
                {
                    this.DoRandomAction();
                    tTimeInt = 0;
                    this.SetMax();

                }
            }
            else
            {
                // While an order is still pending, a fixed threshold of 100 is used instead of
                // tTimeMax, so the action is issued again.
                if (tTimeInt > 100)
                {
                    this.DoRandomAction();
                    tTimeInt = 0;
                    this.SetMax();
                }
                    
            }
        }
        StartSubRoutine();
    }

    public void ResetRandomAction()
    {
        this.DoRandomAction();
        tTimeInt = 0;
        this.SetMax();
    }

    public void InitIA()
    {
        this.InitFluff();
        this.StartSubRoutine();
    }

    void InitFluff()
    {

        // Slots 0 to 6 hold upgrade minutes and slots 7 to 10 hold hire minutes, each drawn
        // between two day-hour-minute points. CheckFluff tests them for exact equality with
        // iaMinutes, so each one fires at most once, and only on a tick that lands on that minute.
        arrFluff = new int[2 + 9];
        arrFluff[0] = Random.Range(Ma.TotalMinutesFromDHM(1, 15, 0), Ma.TotalMinutesFromDHM(2, 24, 0));
        arrFluff[1] = Random.Range(Ma.TotalMinutesFromDHM(3, 21, 0), Ma.TotalMinutesFromDHM(4, 18, 0));
        arrFluff[2] = Random.Range(Ma.TotalMinutesFromDHM(7, 16, 0), Ma.TotalMinutesFromDHM(8, 24, 0));
        arrFluff[3] = Random.Range(Ma.TotalMinutesFromDHM(7, 16, 0), Ma.TotalMinutesFromDHM(9, 23, 0));
        arrFluff[4] = Random.Range(Ma.TotalMinutesFromDHM(12, 15, 0), Ma.TotalMinutesFromDHM(14, 23, 0));
        arrFluff[5] = Random.Range(Ma.TotalMinutesFromDHM(8, 16, 0), Ma.TotalMinutesFromDHM(10, 23, 0));
        arrFluff[6] = Random.Range(Ma.TotalMinutesFromDHM(13, 15, 0), Ma.TotalMinutesFromDHM(15, 23, 0));
        //SUPERVISOR
        arrFluff[7] = Random.Range(Ma.TotalMinutesFromDHM(1, 15, 0), Ma.TotalMinutesFromDHM(1, 24, 0));
        //EMPLEADOS
        arrFluff[8] = Random.Range(Ma.TotalMinutesFromDHM(2, 15, 0), Ma.TotalMinutesFromDHM(3, 20, 0));
        arrFluff[9] = Random.Range(Ma.TotalMinutesFromDHM(4, 19, 0), Ma.TotalMinutesFromDHM(5, 24, 0));
        arrFluff[10] = Random.Range(Ma.TotalMinutesFromDHM(9, 15, 0), Ma.TotalMinutesFromDHM(11, 23, 0));
    }

    void CheckFluff()
    {
        // change records whether any scheduled upgrade or hire fired, so that
        // CheckUpgradesByPlayer runs only once, at the end.
        bool change = false;
        if (arrFluff[0] == iaMinutes)
        {
            player.pUpgrades[0] = true;
            change = true;
        }
        if (arrFluff[1] == iaMinutes)
        {
            player.pUpgrades[1] = true;
            change = true;
        }
        if (arrFluff[2] == iaMinutes)
        {
            player.pUpgrades[2] = true;
            change = true;
        }
        if (arrFluff[3] == iaMinutes)
        {
            player.pUpgrades[3] = true;
            change = true;
        }
        if (arrFluff[4] == iaMinutes)
        {
            player.pUpgrades[4] = true;
            change = true;
        }
        if (arrFluff[5] == iaMinutes)
        {
            player.pUpgrades[5] = true;
            change = true;
        }
        if (arrFluff[6] == iaMinutes)
        {
            player.pUpgrades[6] = true;
            change = true;
        }
        if (arrFluff[7] == iaMinutes)
        {
            Ma.Wo.HireWorkerIA(player.pInt, 1);
            change = true;
        }
        if (arrFluff[8] == iaMinutes)
        {
            Ma.Wo.HireWorkerIA(player.pInt, 2);
            change = true;
        }
        if (arrFluff[9] == iaMinutes)
        {
            Ma.Wo.HireWorkerIA(player.pInt, 0);
            change = true;
        }
        if (arrFluff[10] == iaMinutes)
        {
            Ma.Wo.HireWorkerIA(player.pInt, 3);
            change = true;
        }

        bool playable = false;
        // Antennas follow the unlock rules only in the normal mode (neither endless nor custom),
        // or in custom mode when option 26 is 1.
        if ((Ma.Gc.EndlessMode == false && Ma.Gc.CustomMode == false)
            || (Ma.Gc.CustomMode == true && Ma.Gc.CustomOptions[26] == 1))
        {
            playable = true;
        }
        int xAntenas = player.pAvailableAntenas;
        bool buyAntena = false;
        // If the player has antennas available, it buys one with a 1 in 50 chance per tick.
        // Otherwise, once the unlock countdown has reached 1, it buys whenever it owns fewer than
        // the hero's owned plus available antennas. If not, the countdown is cleared.
        if (xAntenas > 0)
        {
            if (Random.Range(0, 50) == 49)
            {
                buyAntena = true;
            }

        }
        else if (playable == true && player.pStatusUnlocked == 1)
        {
            if (player.pOwnedAntenas < Ma.HeroScript.pAvailableAntenas + Ma.HeroScript.pOwnedAntenas)
            {
                buyAntena = true;
            }
            else
            {
                ResetStatusUnlock();
            }

        }
        if (buyAntena == true)
        {
            Ma.ATs.BuyAntenaIA(player.pInt);
            ResetStatusUnlock();

        }

        // A pStatusUnlocked of 0 means no countdown is running, so one is started. ClockTick
        // counts it down but stops at 1, which the branch above reads as expired. For example, a
        // start of 300 reaches 1 after 299 ticks.
        if (playable == true && player.pStatusUnlocked == 0 
            && Ma.Gc.Players[player.pInt].pOwnedAntenas < Ma.HeroScript.pAvailableAntenas + Ma.HeroScript.pOwnedAntenas)
        {
                SetStatusUnlock();
        }

        // This else-if chain grants at most one tier per call, and each tier also sets every lower
        // flag. Tiers 10 to 12 also open by owning 2, 4 or 6 antennas in playable mode. Each
        // tier's email goes out only once, guarded by hero warning flags 6 to 9, and only if the
        // hero lacks that upgrade.
        if (player.pUpgrades[9]==false)
        {
            if (player.pFame >= Ma.Gc.Upgrades[9].uReqFame)
            {
                player.pUpgrades[9] = true;
                ResetStatusUnlock();
                // Reaching this tier lifts the player's status to at least 1.
                if (player.pStatus < 1)
                {
                    player.pStatus = 1;
                }
                if (Ma.HeroScript.pUpgrades[9]==false && Ma.HeroScript.upgradeWarning[6] == false)
                {
                    Ma.Em.SendEmailMovieLibraryWarning();
                    Ma.HeroScript.upgradeWarning[6] = true;
                }
            }
        }
        else if (player.pUpgrades[10] == false)
        {
            if (player.pFame >= Ma.Gc.Upgrades[10].uReqFame 
                || (playable == true 
                && Ma.Gc.Players[player.pInt].pOwnedAntenas >= 2))
            {
                player.pUpgrades[9] = true;
                player.pUpgrades[10] = true;
                if (Ma.HeroScript.pUpgrades[10] == false && Ma.HeroScript.upgradeWarning[7] == false)
                {
                    Ma.Em.SendEmailMovieLibraryWarning();
                    Ma.HeroScript.upgradeWarning[7] = true;
                }
            }
        }
        else if (player.pUpgrades[11] == false)
        {
            if (player.pFame >= Ma.Gc.Upgrades[11].uReqFame 
                || (playable == true 
                && Ma.Gc.Players[player.pInt].pOwnedAntenas >= 4))
            {
                player.pUpgrades[9] = true;
                player.pUpgrades[10] = true;
                player.pUpgrades[11] = true;
                if (Ma.HeroScript.pUpgrades[11] == false && Ma.HeroScript.upgradeWarning[8] == false)
                {
                    Ma.Em.SendEmailMovieLibraryWarning();
                    Ma.HeroScript.upgradeWarning[8] = true;
                }
            }
        }
        else if (player.pUpgrades[12] == false)
        {
            if (player.pFame >= Ma.Gc.Upgrades[12].uReqFame 
                || (playable == true 
                && Ma.Gc.Players[player.pInt].pOwnedAntenas >= 6))
            {
                player.pUpgrades[9] = true;
                player.pUpgrades[10] = true;
                player.pUpgrades[11] = true;
                player.pUpgrades[12] = true;
                ResetStatusUnlock();
                if (Ma.HeroScript.pUpgrades[12] == false  && Ma.HeroScript.upgradeWarning[9] == false)
                {
                    Ma.Em.SendEmailMovieLibraryWarning();
                    Ma.HeroScript.upgradeWarning[9] = true;
                }
            }
        }


        if (change == true)
        {
            Ma.Up.CheckUpgradesByPlayer(player.pInt);
        }

    }

    public void ResetPlayer()
    {


        // The order, walk target and destination are all cleared. The short 10 to 21 threshold
        // makes the next action come soon, and destineNPC of -1 makes that action go to row 4.
        this.haveOrder = false;
        this.iaBlocked = true;
        mouseMove2D.ResetTarget(false);
        mouseMove2D.ResetY();

        tTimeInt = 0;
        tTimeMax = Random.Range(10, 22);
        destineNPC = -1;

        // Stopping by name works here because DoRandomAction starts ExitElevator with its string
        // name.
        StopCoroutine("ExitElevator");
    }

    void SetMax()
    {

        // The player index is added to the threshold. For example, player 2 gets 72 to 111, since
        // the integer Random.Range leaves out 110.
        tTimeMax = Random.Range(70, 110)+player.pInt ;
    }

    void GotoTarget(GameObject target)
    {
        mouseMove2D.targetGO = target;
    }

    void CallElevator()
    {

        // This needs a scene object named "Elevator_" followed by the current floor number. The
        // target becomes null if Find returns nothing.
        GotoTarget(GameObject.Find("Elevator_" + player.pFloor));
    }
    void DoRandomAction()
    {
        StopCoroutine("ExitElevator");
        // The first action after a reset always goes to row 4. Later actions roll rows 0 to 8
        // again until the chosen row is allowed: rows 5 to 8 each need their pWorkers slot to be
        // something other than -1.
        if (destineNPC == -1)
        {
            destineNPC = 4;
        }
        else
        {
             bool bo = false;
            while (bo==false)
            {
                bo = true;
                destineNPC = Random.Range(0, 9);
                if (destineNPC == 5 && Ma.Gc.Players[player.pInt].pWorkers[1] == -1)
                {
                    bo = false;
                }
                if (destineNPC == 6 && Ma.Gc. Players[player.pInt].pWorkers[2] == -1)
                {
                    bo = false;
                }
                if (destineNPC == 7 && Ma.Gc. Players[player.pInt].pWorkers[0] == -1)
                {
                    bo = false;
                }
                if (destineNPC == 8 && Ma.Gc.Players[player.pInt].pWorkers[3] == -1)
                {
                    bo = false;
                }

            }

        }
        float valTemp;
       valTemp = destineNPCpositions[destineNPC, 0];
        if (destineNPC >= 4)
        {
            // This adds 4 times pInt. Row 4 has floor 1, so the target is floor 1 for player 0,
            // floor 5 for player 1 and floor 9 for player 2.
            destFloor = valTemp + ((3 * player.pInt) + player.pInt);


        }
        else
        {
            destFloor = valTemp;
        }
        haveOrder = true;
        // On another floor, the player heads to the elevator and SelectFloor later sends
        // destFloor. On the same floor, it walks out after ExitElevator's short delay.
        if (destFloor != player.pFloor)
        {
            this.CallElevator();
        }
        else
        {
            StartCoroutine("ExitElevator");
        }
    }

    public IEnumerator ExitElevator()
    {
        int offSet;
        // The stop point is moved 15 units to one side or the other of the destination's x.
        if (Random.Range(0, 2) == 0)
        {
            offSet = -15;
        }
        else
        {
            offSet = 15;
        }
        yield return new WaitForSeconds(.4f);
        // Clearing haveOrder here sends SubRoutineIA back to waiting for the longer tTimeMax
        // threshold.
        haveOrder = false;
        if (destineNPC != -1)
        {
            player.pIdle = false;
            mouseMove2D.SetTarget(new Vector3(destineNPCpositions[destineNPC, 1] + (offSet), transform.position.y, transform.position.z));
        }
        yield return new WaitForSeconds(0f);
    }

    public IEnumerator SelectFloor()
    {
        yield return new WaitForSeconds(.6f);
        // At minute 0 of the first or the last hour of the day, the floor request is dropped, and
        // destFloor is never sent.
        if (Ma.Gt.tHours == Ma.Gc.THoursMin || Ma.Gt.tHours == Ma.Gc.THoursMax)
        {
            if (Ma.Gt.tMinutes == 0)
            {
                Debug.Log("ELEVATOR CANT GO, END DAY");
                yield break;
            }
        }
        Ma.El.SendMessage("GoElevator", destFloor);

    }

    public void ClockTick()
    {
		// Each day spans (TotBlocks + 1) × 60 minutes. With TotBlocks 10 and THoursMin 14, day 2
		// at 15:20 gives 1 × 660 + 60 + 20 = 740.
		iaMinutes = ((Ma.Gt.tDay - 1) * ((Ma.Gc.TotBlocks + 1) * 60))
			+ (((Ma.Gt.tHours - Ma.Gc.THoursMin) * 60) + Ma.Gt.tMinutes);
        //inicio de dia
       
        if (Ma.Gt.tHours == Ma.Gc.THoursMin)
        {
            // Players 0, 1 and 2 plan their day at minutes 3, 5 and 7 of the first hour, so their
            // planning never happens on the same tick. Any other pInt never plans.
            if (Ma.Gt.tMinutes == 3 && player.pInt == 0)
            {
                this.SetParrillaDay();
            }
            else if (Ma.Gt.tMinutes == 5 && player.pInt == 1)
            {
                this.SetParrillaDay();
            }
            else if (Ma.Gt.tMinutes == 7 && player.pInt == 2)
            {

                this.SetParrillaDay();
            }
        }



        //decisiones por proyeccion
        if (Ma.Gt.tMinutes == 50)
        {
            this.SetParrillaBlock();
        }
        else if (Ma.Gt.tMinutes > 30)
        {
            int rND = Random.Range(0, 10);
            if (rND > 7)
            {
                this.SetParrillaBlock();
            }
        }

        // The countdown stops at 1 rather than 0 because CheckFluff treats 1 as expired.
        if (Ma.Gc.EndlessMode == false  && player.pStatusUnlocked > 1)
        {
            player.pStatusUnlocked--;
        }

       
        this.CheckFluff();
    }

    void ResetStatusUnlock()
    {
        player.pStatusUnlocked = 0;
    }

    public void SetStatusUnlock()
    {
        // The countdown length in ticks depends on difficulty: 240 to 479 for difficulty 0, 180 to
        // 359 for difficulty 1, and 120 to 239 otherwise. A new one only starts when none is
        // running.
        if (Ma.Gc.EndlessMode == false && player.pStatusUnlocked == 0)
        {
            if (Ma.Gc.GameDificulty == 0)
            {
                player.pStatusUnlocked = Random.Range(240, 480);
            }
            else if (Ma.Gc.GameDificulty == 1)
            {
                player.pStatusUnlocked = Random.Range(180, 360);
            }
            else
            {
                player.pStatusUnlocked = Random.Range(120, 240);
            }
            Debug.Log("STATUS UNLOCKED FOR IA-> " + player.pStatusUnlocked + " minutes");
        }
    }

    void SetParrillaBlock()
    {
        // Only the block after the active one is filled. On the last block, and whenever that slot
        // already holds a movie, nothing is done.
        int block = Ma.Gc.ActBlock + 1;
        if (block >= Ma.Gc.TotBlocks)
        {
            return;
        } //CHECKING NO SOBREPONER
        if (Ma.Au.dayBlock[1, player.pInt, Ma.Gc.ActBlock + 1].bMovie > -1)
        {
            return;
        }
        //SETEAR
        int i;
        int xRes;
        int blocks = parrillaPlan[block, 0];
        int genre = parrillaPlan[block, 1];
        xRes = -1;
        int x = 0;
        int xx = 0;

        // Each owned movie whose freshness is below the maximum, and any movie at list position
        // above 10, has its freshness set to 70% of the maximum (type 1) or 50% (other types) and
        // is then sold.
        for (i = 0;i<player.pMovies.Count;i++)
        {
            if(Ma.Gc.Movies[player.pMovies[i]].mFresh < Ma.Gc.MaxFreshness || i>10 )
            {
                if(Ma.Gc.Movies[player.pMovies[i]].mType ==1)
                {
                    Ma.Gc.Movies[player.pMovies[i]].mFresh =(int)(Ma.Gc.MaxFreshness*.7f);
                }else{
                    Ma.Gc.Movies[player.pMovies[i]].mFresh =(int)(Ma.Gc.MaxFreshness*.5f);
                }
                Ma.Mo.sellMovie(player.pInt, player.pMovies[i],false);
            }
        }

        if (blocks > 0)
        {
            float tValOri = Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, player.pStatus, 3];
            // Each failed BuyMovie call moves on to the next genre and wraps around. After every
            // MaxGenres + 1 failures, difficulty value 3 is raised by 0.1. On the 101st attempt
            // the value is restored and the block is left empty.
            while (xRes == -1)
            {
                xRes = this.BuyMovie(blocks, genre);
                genre++;
                x++;
                if (genre >= Ma.Gc.MaxGenres)
                {
                    genre = 0;
                }
                if (x > Ma.Gc.MaxGenres)
                {
                    Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, player.pStatus, 3] += .1f;
                    x = 0;
                }
                xx++;
                if (xx > 100)
                {
                    Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, player.pStatus, 3] = tValOri;
                    return;
                }
            }
            Ma.Au.setBlock(1, player.pInt, block, -1, xRes, -1);
            //SETEAR MKT
            int xMarketing;
            xMarketing = -1;
            // Difficulty 1 gives marketing only at status 3 (index 0) and status 4 (index 1).
            // Difficulty 2 maps statuses 1 to 4 to indices 0, 1, 3 and 4.
            if (Ma.Gc.GameDificulty == 1)
            {
                if (player.pStatus == 3)
                {
                    xMarketing = 0;
                }
                else if (player.pStatus == 4)
                {
                    xMarketing = 1;
                }
            }
            else if (Ma.Gc.GameDificulty == 2)
            {
                if (player.pStatus == 1)
                {
                    xMarketing = 0;
                }
                else if (player.pStatus == 2)
                {
                    xMarketing = 1;
                }
                else if (player.pStatus == 3)
                {
                    xMarketing = 3;
                }
                else if (player.pStatus == 4)
                {
                    xMarketing = 4;
                }
            }
            else
            {
                //SIN MKT EN RATING
                xMarketing = -1;
            }

            if (xMarketing > -1)
            {
                // Each player has its own range of five indices. For example, player 2 with index
                // 4 buys 14.
                xMarketing = xMarketing + (player.pInt * 5);
                Ma.Mks.buyMarketing(player.pInt, xMarketing);
                Ma.Au.setBlock(1, player.pInt, block, xMarketing, -1, -1);
            }
        }
    }

    void SetParrillaDay()
    {
       
        int b, g, e, ti, i, s, r ,k, si, gi, xSize, yBlocks,response;
		int ybF= 0;
		// The plan starts as all zeros. If no candidate ends with a score above 0, it stays that
		// way, and SetParrillaBlock then finds a length of 0 and buys nothing.
		parrillaPlan = new int[Ma.Gc.TotBlocks, 3];


        int[,] newParrillaPlan;
        bool finishXRes;
        SortedList<float, int> xSigma;
        int xB;
        int blockAwards = 0;
        // Difficulty value 4 sets how many candidate plans are built. A candidate is kept only if
        // the score of its final segment is strictly above the best so far.
        for (xSize = 0; xSize < Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, player.pStatus, 4]; xSize++)
        {
            i = 0;
            yBlocks = 0;
            newParrillaPlan = new int[Ma.Gc.TotBlocks, 3];
            finishXRes = false;

            while (finishXRes == false)
            {

                response = -1;
                // On award days, segment lengths are chosen so that a segment ends exactly at
                // BlockAwards. That block is then stepped over and gets no plan row.
                if (Ma.Aw.IsDayAward(Ma.Gt.tDay))
                {

                    if (i == Ma.Gc.BlockAwards)
                    {
                        i++;
                    }
                    else if ((i + 1) == Ma.Gc.BlockAwards)
                    {
                        response = 1;
                    }
                    else if ((i + 2) == Ma.Gc.BlockAwards)
                    {
                        response = 2;
                    }
                    else if ((i + 3) == Ma.Gc.BlockAwards)
                    {
                        response = 3;
                        blockAwards += 1;
                    }

                }

                if (response == -1)
                {
                    // The roll gives 1 to 9. Values 1 to 5 give a 2-block segment, 6 and 7 give 1,
                    // and 8 and 9 give 3. After two 3-block segments, that last case is rolled
                    // again as 1 or 2.
                    response = Random.Range(1, 10);
                    if (response < 6)
                    { //60% de ser de 2

                        response = 2;
                    }
                    else if (response < 8)
                    { //20% de ser de 1

                        response = 1;
                    }
                    else
                    { //20%  de ser de 3
			if (blockAwards == 2) {
				response = Random.Range(1,3);
			}
			else 
			{
			response = 3;
			blockAwards += 1;
			}
                    }
                }

                // The segment is trimmed to fit the day. For example, with TotBlocks 10 and i 9, a
                // length of 3 becomes 1.
                if ((response + i) > Ma.Gc.TotBlocks)
                { 
                    response = Ma.Gc.TotBlocks - i;
                }

              
                si = 0;
                gi = 0;
                xSigma = new SortedList<float, int>();
                // For each genre, each block in the segment is scored from its known dayAudience1
                // entries. The score blends (40 - sum) and the sum, and fewer known entries give
                // more weight to 40 - sum. For example, with three entries summing to 30, the
                // score is 1 + 27 = 28.
                for (g = 0; g < Ma.Gc.MaxGenres; g++)
                {
                    ti = 0;
                    for (b = i; b < (i + response); b++)
                    {

                        int h;
                        h = 0;
                        int ii;
                        ii = 0;
                        r = Ma.Au.dayAudience1[b, 0];
						if (r > -1 ){ 
							h++;
							ii += Ma.Gc.AVgGc[r, g];
						}
						k= Ma.Au.dayAudience1[b, 1];
						if (k > -1 ){ 
							h++;
							ii += Ma.Gc.AVgGc[k, g];
						}
						s= Ma.Au.dayAudience1[b, 2];
						if (s > -1 ){ 
							h++;
							ii += Ma.Gc.AVgGc[s, g];
						}
						if (h == 3)
						{
							ti += (int)(((40 - ii) * .1f) + (ii * .9f));
						}
						else if (h == 2)
						{
							ti += (int)(((40 - ii) * .2f) + (ii * .8f));

						}
						else
						{
							ti += (int)(((40 - ii) * .3f) + (ii * .7f));

						}
	
                    }
                    // Adding g × 0.01 to the key keeps equal totals from becoming duplicate keys,
                    // which SortedList.Add would reject. Keys sort in ascending order, so the last
                    // index is the best genre.
                    xSigma.Add(ti + (g * .01f), g);
                }


				int val;
				// Below status 3, the genre is drawn at random from the top two. From status 3 up,
				// the top one is always taken. gi drops the fractional tiebreak from the score.
				if (player.pStatus < 3) {
					val= Random.Range(Ma.Gc.MaxGenres-2, Ma.Gc.MaxGenres);
				}else{
					val = Ma.Gc.MaxGenres-1;
				}
                xB = xSigma.Values[val];
                gi = (int)xSigma.Keys[val];
                // Only the row where a segment starts gets its length, genre and score.
                // SetParrillaBlock reads row block, so purchases happen only at segment starts.
                newParrillaPlan[i, 0] = response;
                newParrillaPlan[i, 1] = xB;
                newParrillaPlan[i, 2] = gi;

                i += response;
                yBlocks ++;
                if (i == Ma.Gc.TotBlocks)
                {
                    if (gi > ybF)
                    {
                        ybF = gi;
                        parrillaPlan = newParrillaPlan;
                    }
                    finishXRes = true;
                }
            }

        }
       
    }

    public int BuyMovie(int blocks, int genre)
    {
        int i;

        bool apr;
        Movie m;
        // The available movies are shuffled, and the first one matching both blocks and genre is
        // taken, where -1 means any value. Its index is returned, or -1 if no movie qualifies.
        int[] aMovies = Ma.Mo.getAvailableMovies(0, player);
    	Ma.ShuffleArray<int>(aMovies);
        for (i = 0; i < aMovies.Length; i++)
        {
            m = Ma.Gc.Movies[aMovies[i]];
            apr = true;
            if (blocks > -1 && m.mBlocks != blocks)
            { apr = false; }

            if (genre  > -1 && m.mGenre != genre)
            { apr = false; }

            if (apr == true)
            {
                //EXISTED MOVIES
                int vxx;
                // A special value of 2 is checked before the pirate flag, so it decides which
                // listing is searched.
                if (m.mSpecial == 2)
                {
                    //EXISTED X
                    vxx = Ma.S_Movies.existMovieXXX(m.mId);
                }
                else if (m.mPirate == 1)
                {
                    //EXISTED PIRATED
                    vxx = Ma.S_Movies.existMoviePirate(m.mId);
                }
                else
                {
                    //EXISTED REGULAR
                    vxx = Ma.S_Movies.existMovieRegular(m.mId);
                }
                                    
                if (vxx > -1)
                {
                    // A movie already listed can only be bought while the S_Movies object is
                    // inactive. The entry is replaced first, and the purchase happens only if a
                    // second lookup no longer finds the movie. Otherwise the loop moves on.
                    if (Ma.S_Movies.gameObject.activeSelf == false)
                    {

                        //REPLACE
                        if (m.mPirate == 0)
                        {
                            Ma.S_Movies.isPirate = false;
                        }
                        else
                        {
                            Ma.S_Movies.isPirate = true;
                        }
                        Ma.S_Movies.replaceArrMovies(vxx, m.mId);
                        if (m.mSpecial == 2)
                        {
                            //EXISTED X
                            vxx = Ma.S_Movies.existMovieXXX(m.mId);
                        }
                        else if (m.mPirate == 1)
                        {
                            //EXISTED PIRATED
                            vxx = Ma.S_Movies.existMoviePirate(m.mId);
                        }
                        else
                        {
                            //EXISTED REGULAR
                            vxx = Ma.S_Movies.existMovieRegular(m.mId);
                        }
                        if (vxx == -1)
                        {
                            Ma.Mo.buyMovie(player.pInt, aMovies[i]);
                            return aMovies[i];
                        }
                    }
                }
                else
                {

                    Ma.Mo.buyMovie(player.pInt, aMovies[i]);
                    return aMovies[i];
                }
            }
        }
        return -1;
    }
}
