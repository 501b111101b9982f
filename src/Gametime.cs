/*
 * Runs the in-game clock. A coroutine adds time while the game is playing, and once the
 * accumulator passes the threshold for the current speed, UpdateTime advances one minute. Each
 * minute drives NPC ticks, audience and channel updates at set minutes of the hour, the schedule
 * and the clock display. Minute 60 moves to NextHour, which sets the active block and runs the
 * hourly events. When the hour reaches THoursMax the clock pauses and calls Ma.NextDay; NextDay
 * here resets the hour, advances the day and saves the game.
 */
using UnityEngine;

public class Gametime : MonoBehaviour
{
    public float tTimeInt;              // Time accumulated towards the next ingame minute
    public int tDay=1;                  // Current Ingame Day
    public int tHours;                  // Current Ingame Hours
    public int tMinutes;                // Current Ingame Minutes
    public int tSpeed=2;                // Current time speed (1-4)
    public string tString;              // Current Time String
    public bool tPaused;                // True if time is paused
    public string normalizedTime;       // Current Normalized Time

    /// <summary>
    /// Set when the clock coroutine is started.
    /// </summary>
    public bool  began;

    public MainClass Ma;
    
    /// <summary>
    /// Cached waits that are reused on every loop instead of being allocated anew.
    /// </summary>
    private WaitForSeconds shortWait = new WaitForSeconds( 0.1f );
    private WaitForSeconds longWait = new WaitForSeconds( 1f );
    
    // Use this for initialization
    void Start ()
    {
        InitTime();
        DoCoroutine();
    }

    void DoCoroutine() {
        began = true;
        StartCoroutine(GTCoroutine());
    }
    
    System.Collections.IEnumerator GTCoroutine() {
        while( true ) {
            // When the game is not playing, the loop only polls once a second.
            if( Ma.IsPlaying ) {
                yield return shortWait;
                if( !tPaused ) {
                    // Each 0.1 s wait adds one frame's delta, about 0.11 at 60 frames a second, so
                    // a minute takes about 4.2 s at speed 1, 1.9 s at 2, 0.2 s at 3 and 0.1 s at 4.
                    tTimeInt = tTimeInt + Time.deltaTime * (13f*0.5f);
                    // Each threshold crossing gives one minute, and UpdateTime resets the
                    // accumulator to 0.
                    if( tSpeed == 1 && tTimeInt > 4.5f ) {
                        UpdateTime();
                    }else if( tSpeed == 2 && tTimeInt > 2f ) {
                        UpdateTime();
                    }else if( tSpeed == 3 && tTimeInt > 0.15f ) {
                        UpdateTime();
                    }else if( tSpeed == 4 && tTimeInt > 0.001f ) {
                        UpdateTime();
                    }
                }
            }else {
                yield return longWait;
            }
        }
    }

    public  void InitTime() {
        // Moves the clock to the day's start hour without changing the day.
        tHours = Ma.Gc.THoursMin;
        tMinutes = 0;
        FormatTime();
        FormatDay();
    }
    
    public void GetTipAudience() {
    }

    public void UpdateTime()
    {
        // Does nothing outside play, even when called directly.
        if( !Ma.IsPlaying ) { return; }
        tTimeInt = 0;
        tMinutes++;
        Ma.NPC1IA.ClockTick();
        Ma.NPC2IA.ClockTick();
        
        // Hours at or past THoursMax end the day at once, before any minute handling.
        if( tHours >= Ma.Gc.THoursMax ) {
            tPaused = true;
            Ma.NextDay();
            return;
            
        }else if( tMinutes >= 60 ) {
            NextHour();
            Ma.TvPicture.ShowChannel( true );
            
        }else {
            // Inside a block (ActBlock above -1), the hour follows a fixed minute plan. Minute 5
            // starts the block's audience, and minutes 6 to 54 update it, with a full channel
            // refresh on multiples of 5. Minute 54 also checks cult movies, minute 55 closes the
            // block and saves its audience, and minutes 56 to 59 do nothing more.
            if( Ma.Gc.ActBlock > -1 ) {
                if( tMinutes == 54 ) {
                    Ma.Mo.CheckCultMovies();
                }

                if( tMinutes == 55 ) {
                    Ma.Au.finishBlockMovie();
                    Ma.TvPicture.ShowChannel( true );
                    Ma.Au.calcAudienceIncrement();
                    Ma.Au.saveAudience();
                    Ma.Au.SaveAudienceIncrements();
                    Ma.Au.setRunningBlockAd();
                    Ma.HeroScript.CheckCompletedQuest();
                    Ma.Aw.FinishAwards();
                    Ma.bocadilloAudience.hideBocadillo();
                    // In custom mode, with option 25 above -1, audience is also generated from the
                    // block.
                    if( Ma.Gc.CustomMode && Ma.Gc.CustomOptions[25] > -1 ) {
                        Ma.Au.GenerateAudienceFromBlock();
                    }

                }else if( tMinutes > 5 ) {
                    if( tMinutes % 5 == 0 ) {
                        Ma.Au.calcAudienceIncrement();
                        Ma.Mo.CheckPirate();
                        Ma.TvPicture.ShowChannel( true );
                    }else if( tMinutes < 55 ) {
                        Ma.Au.calcAudienceIncrement();
                        Ma.TvPicture.ShowChannel( false );
                    }

                }else if( tMinutes == 5 ) {
                    Ma.Au.setRunningBlockMovey();
                    Ma.Au.calcFanIncrement();
                    Ma.Au.calcAudience();
                    Ma.Au.showTvData();
                    Ma.TvPicture.ShowChannel( true );
                }
            }else {
                // Outside a block, the channel is fully redrawn every minute while ActBlock is -1.
                if( tMinutes == 5 || tMinutes == 55 || tMinutes == 60 ) {
                    Ma.TvPicture.ShowChannel( true );
                }else if( Ma.Gc.ActBlock == -1 ) {
                    Ma.TvPicture.ShowChannel( true );
                }
            }
            // Every minute that is not an hour change also refreshes the tip bonus.
            Ma.Au.GetTipAudienceBonus();
        }
        ShowParrilla();
        FormatTime();
        Ma.UpdateTime();

        // The stats screen refreshes only after the first hour, only between minutes 6 and 54, and
        // only while it is open.
        if( tHours != Ma.Gc.THoursMin ) {
            if( tMinutes > 5 && tMinutes < 55 && Ma.S_Stats.gameObject.activeSelf ) {
                Ma.S_Stats.RefreshStats();
            }
            if( Ma.TvADTip.gameObject.activeSelf ) {
                Ma.TvADTip.RefreshTip();
            }
        }        
        
        // During the last block, the warning is refreshed every minute.
        if( Ma.Gc.ActBlock == Ma.Gc.TotBlocks-1 ) {
            Ma.La.RefreshWarning();
        }
    }
    
    void ShowParrilla() {
        if( Ma.Pa.parrillaEnabled ) {
            Ma.Pa.FillParrilla( Ma.Pa.dayAct, false );
        }
    }
    
    void NextHour() {
        tHours++;
        tMinutes = 0;
        Ma.Au.CleanAudienceBonusArray();
        if (tHours == Ma.Gc.THoursMax) {
            tPaused = true;
            Ma.NextDay();
        }else {
            // The block number is the hours past the start hour minus one. With THoursMin 18, hour
            // 19 gives block 0, so the first hour of a day runs with block -1.
            Ma.Gc.ActBlock = tHours - Ma.Gc.THoursMin - 1;
            Ma.Au.setRunningBlockMarketing();
            Ma.Au.initBlockAudience( true );
        }
        
        // Awards and events fire at fixed offsets from the start hour, while LimitActionHourEvent
        // is compared with the raw hour.
        if( tHours == Ma.Gc.BlockAwards + Ma.Gc.THoursMin ) {
            if( Ma.Aw.IsDayAward(Ma.Gt.tDay) ) {
                Ma.Aw.LeaveNPC();               
            }
        }
        if( tHours == Ma.Gc.BlockEventMax + Ma.Gc.THoursMin ) { // EVENTS
            if( Ma.Ev.IsDayEvent(Ma.Gt.tDay) ) {
                Ma.Ev.LeaveNPC();
            }
        }
        
        // Limit of actions on event without enough time to afford
        if( tHours == Ma.Gc.LimitActionHourEvent ) {
            // A random action is applied only when today has an event, no action has been taken
            // and a reporter is assigned.
            if( Ma.Ev.IsDayEvent(Ma.Gt.tDay) && !Ma.Gc.ActEvent.ActionTaken ) {
                if( Ma.Gc.ActEvent.ReporterAssigned > -1 ) {
                    Ma.S_Email.DoActionEventsRandom();
                }
            }
        }
        // Freshness is updated once per hour, including the hour that ends the day.
        Ma.Mo.updateFresh();
    }

    public void NextDay() {
        if( Ma.DebugMode ) { Debug.Log("[GAMETIME] NextDay Begins"); }
        tHours = Ma.Gc.THoursMin;
        tDay++;
        Ma.Au.NextDay();
        // ActBlock -1 marks the first hour of the new day as outside any block. Unpausing below
        // restarts the clock that was paused at the end of the day.
        Ma.Gc.ActBlock = -1;
        FormatTime();
        FormatDay();
        tPaused = false;
        if( Ma.DebugMode ) { Debug.Log("[GAMETIME] Saving Game for day Begin"); }
        // The save happens after the day and hour have been advanced, so it holds the start of the
        // new day.
        GameControl.control.Save(false, true);
        if( Ma.DebugMode ) { Debug.Log("[GAMETIME] Saving Game for day End"); }

        Ma.STEAM.StatDaysPlayed();
        if( Ma.DebugMode ) { Debug.Log("[GAMETIME] ------- ]] A NEW DAY [" + tDay + "] BEGINS [[ -------");}
        
        Ma.GL.SetText( Ma.Gts.TheCombatlogTxt[4,Ma.Gc.Lang].Replace("%DAY%", tDay.ToString()) );
        
        if( Ma.DebugMode ) { Debug.Log("[GAMETIME] NextDay End"); }
        // Because the day is incremented above, this runs only when the counter was 0 before the
        // call.
        if( tDay == 1 ) {
            Ma.HeroScript.SetInitialParrilla();
            if( Ma.DebugMode ) { Debug.Log("SET PLAYER PARRILLA"); }
        }
    }

    public string  FormatTimeFunction(int iHours, int iMinutes)
    {
        // Hours past 23 wrap by 24 and get a leading zero; earlier hours are not padded. For
        // example, (25, 7) gives 01:07 and (9, 5) gives 9:05. The result is also kept in tString.
        if( iHours > 23 ) {
            tString = (iHours-24).ToString();
            if( iHours-24 < 10 ) {
                tString = "0" + tString;
            }
        }else {
            tString = iHours.ToString();
        }

        tString = tString + ":";
        if(iMinutes < 10) {
            tString = tString + "0" + iMinutes;
        }else {
            tString += iMinutes;
        }
        return tString;
    }

    public void FormatTime() {
        normalizedTime = FormatTimeFunction (tHours, tMinutes);
        Ma.La.TxtHour( normalizedTime );
    }
    
    void FormatDay() {
        Ma.La.TxtDay( tDay );
    }    
}
