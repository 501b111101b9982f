using UnityEngine;
using System;

public class Events{
    public MainClass Ma; //Include the Main class

    public NPC_Events npcEvents;
    public Animator npcEventsAnimator;


    const int maxEvents = 11;
    public int MaxEvents{ get{ return maxEvents; } }


    public Events(){
    }


    //-----NPC AND STAFF EVENTS
    public void initNPC(){
        //Script for the events NPC - Ernest
        GameObject thenpcEvt = GameObject.Find("Items/NPCs/NPC_events");
        npcEvents = thenpcEvt.transform.GetComponent<NPC_Events>();
        
        //Animator for Ernest (spermguy)
        GameObject npcEventsAnimatorObject = npcEvents.transform.gameObject;
        // The Animator sits on the same object as NPC_Events.
        npcEventsAnimator = npcEventsAnimatorObject.transform.GetComponent<Animator>();

        //Hide the NPC at startup
        HideNPC();
    }


    public void ShowNPC(){
        npcEvents.gameObject.SetActive(true);

        //Animator change
        npcEventsAnimator.SetInteger("player", Ma.HeroScript.pInt);
    }

    public void HideNPC(){
        npcEvents.gameObject.SetActive(false);

        //Bye window bubble
        if(Ma.bocadillo.IsText(Ma.Gts.TheTalks[21, Ma.Gc.Lang]) || 
           Ma.bocadillo.IsText(Ma.Gts.TheTalks[23, Ma.Gc.Lang])){
               Ma.bocadillo.hideBocadillo();
        }

        //Window events hidden
        if(Ma.S_Events.gameObject.activeSelf){
            Ma.S_Events.HideScreen();
        }
    }


    //Leave Ernest -> Used for NPC_events control
    public void LeaveNPC(){
        HideNPC();

        //Window awards funded hidden if needed
        if(Ma.S_AwardsMovies.gameObject.activeSelf){
            Ma.S_AwardsMovies.HideScreen();
        }
    }


    //Check the time to show or not the events NPC
    public void CheckLoadNPC(){
        //If it's an event day
        if(IsDayEvent(Ma.Gt.tDay)){
            //If there's not actual event
            if(Ma.Gc.ActEvent == null){
                LeaveNPC();
            }
            //If there's an actual event and the events NPC notice is not shown
            else if(Ma.Gc.ActEvent.ReporterAssigned == -1 && Ma.Gt.tHours < Ma.Gc.BlockEventMax + Ma.Gc.THoursMin){
                ShowNPC();
            }
            else LeaveNPC();
        }
    }

    //Give bonus fame
    public void GiveFame(){
        // The flag limits the fame bonus to once per event even if this is called again.
        if(!Ma.Gc.ActEvent.FameAwarded){
            Ma.HeroScript.IncrementFame(1, true, false);
            Ma.Gc.ActEvent.FameAwarded = true;
        }
    }
    //-----


    //Are today an event day?
    public bool IsDayEvent(int day){
        // Odd days from 3 on: day 1 is excluded, so days 3, 5, 7 are event days and even days
        // never are.
        if(day % 2 != 0 && day > 1){
            return true;
        }
        else return false;
    }

    //Check events days for NPC notice
    public void CheckDayEvents(int day){
        if(IsDayEvent(day)){
            //Show the events notice
            ShowNPC();
            SetEvent(true);
        }
        else{
            //Hide the events notice
            HideNPC();
            // Decoration shows only on event days and is cleared on other days.
            Ma.decoration.hideAll();
            SetEvent(false);
        }
    }

    //Assign an event to a reporter #1
    public void AssignReporter(int reporter){
        Reporter reporter_asign;

        // 0 and 1 pick the first two reporters; any other value falls through to the third.
        if(reporter == 0){
            reporter_asign = Ma.Gc.Reporters[Ma.Gc.ActEvent.Reporter1];
        }
        else if(reporter == 1){
            reporter_asign = Ma.Gc.Reporters[Ma.Gc.ActEvent.Reporter2];
        }
        else{
            reporter_asign = Ma.Gc.Reporters[Ma.Gc.ActEvent.Reporter3];
        }

        //If there's enough money to pay the reporter
        if(Ma.HeroScript.modifyMoney(-reporter_asign.wSalary, false)){
            //Pay the reporter
            Ma.Gc.ActEvent.ReporterAssigned = reporter_asign.wId;

            //Send email for event send
            Ma.Em.SendEmailEventAction();

            //NPC events change
            npcEvents.OnTheWay();
            
            //Record the movement
            Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 23, reporter_asign.wSalary);
            Ma.GL.SetText(Ma.Gts.TheCombatlogTxt[25, Ma.Gc.Lang].Replace("%GOLD%", Ma.FormatGold(reporter_asign.wSalary)));

            //Hide the event window
            Ma.S_Events.HideScreen();
        }
    }

    //Select an action for the movie
    public void SelectAction(int op){
        // Once ActionTaken is set, later selections are ignored.
        if(!Ma.Gc.ActEvent.ActionTaken){
            //Assign the action
            if(op == 0){
                Ma.Gc.ActEvent.OptionSelected = Ma.Gc.ActEvent.Option1;
            }
            else if(op == 1){
                Ma.Gc.ActEvent.OptionSelected = Ma.Gc.ActEvent.Option2;
            }
            else{
                Ma.Gc.ActEvent.OptionSelected = Ma.Gc.ActEvent.Option3;
            }

            //Set the hour for deliver
            Ma.Gc.ActEvent.HourDeliver = 19;
            Ma.Gc.ActEvent.MinuteDeliver = 5;

            Ma.Gc.ActEvent.ActionTaken = true;
            
            Debug.Log("EVENT WILL FINISH ON " + Ma.Gc.ActEvent.HourDeliver + ":" + Ma.Gc.ActEvent.MinuteDeliver);
        }
    }

    //Check whether the event should be delivered
    public void CheckEventDeliver(){
        // Needs an exact hour-and-minute match, so delivery is missed if the clock skips over
        // 19:05.
        if(Ma.Gt.tHours == Ma.Gc.ActEvent.HourDeliver && Ma.Gt.tMinutes == Ma.Gc.ActEvent.MinuteDeliver){
            //Deliver the event
            DeliverEvent();
        }
    }

    //Event deliver
    public void DeliverEvent(){
        Debug.Log("EVENT AVAILABLE ON THE PLAYER MOVIE LIBRARY");

        //Create the movie in library - actually we dont start in a new movie
        Ma.Mo.createMovieEvent();

        //Activate the Exploit Button
        Ma.InterfaceButtonArray[1].CheckItems(true);

        Ma.Gc.ActEvent.EventDelivered = true;

        //Send an email of event deliver
        Ma.Em.SendEmailEventDeliver();
    }

    //Init events
    public void initEvents(){
        // Events must be filled before the NPC setup; GenerateEvents must have filled Gc.Events
        // first.
        FillEvents();
        initNPC();
    }

    //Set an event (status true of false)
    public void SetEvent(bool status){

        if(status){
            //Get a random event from the events list
            Ma.Gc.ActEvent = GetEvent();

            //Paint the rainbow or nothing
            Ma.decoration.doDecoration();
        }
        else{
            Ma.Gc.ActEvent = null;
        }
    }


    //Generates a list of all posible events
    public void GenerateEvents(){
        // All events share one bonus array, so changing it changes every event.
        float[] op_bonus = new float[5]{1.4f, 1.3f, 1.2f, 1.1f, 1.0f};
        Event newEvent;

        //1.Drama
        newEvent = new Event{
            eId = 0,
            eGenre = 0,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.1f, 1.15f, 1.2f, 1.15f, 1.0f}
        };
        Ma.Gc.Events.Add(newEvent);

        //2.Comedy
        newEvent = new Event{
            eId = 1,
            eGenre = 1,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.0f, 1.1f, 1.15f, 1.2f, 1.15f}
        };
        Ma.Gc.Events.Add(newEvent);

        //3.Gore
        newEvent = new Event{
            eId = 2,
            eGenre = 2,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.0f, 1.1f, 1.15f, 1.2f, 1.15f}
        };
        Ma.Gc.Events.Add(newEvent);

        //4.Porn
        newEvent = new Event{
            eId = 3,
            eGenre = 3,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.2f, 1.15f, 1.15f, 1.1f, 1.0f}
        };
        Ma.Gc.Events.Add(newEvent);

        //5.Cartoon
        newEvent = new Event{
            eId = 4,
            eGenre = 4,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.0f, 1.1f, 1.15f, 1.15f, 1.2f}
        };
        Ma.Gc.Events.Add(newEvent);

        //6.Cult
        newEvent = new Event{
            eId = 5,
            eGenre = 5,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.1f, 1.2f, 1.15f, 1.15f, 1.0f}
        };
        Ma.Gc.Events.Add(newEvent);

        //7.Artist
        newEvent = new Event{
            eId = 6,
            eGenre = 6,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.15f, 1.2f, 1.15f, 1.1f, 1.0f}
        };
        Ma.Gc.Events.Add(newEvent);

        //8.Documentary
        newEvent = new Event{
            eId = 7,
            eGenre = 7,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.0f, 1.15f, 1.2f, 1.15f, 1.0f}
        };
        Ma.Gc.Events.Add(newEvent);

        //9.Thriller
        newEvent = new Event{
            eId = 8,
            eGenre = 8,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.2f, 1.15f, 1.15f, 1.1f, 1.0f}
        };
        Ma.Gc.Events.Add(newEvent);

        //10.Action
        newEvent = new Event{
            eId = 9,
            eGenre = 9,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.1f, 1.15f, 1.2f, 1.15f, 1.0f}
        };
        Ma.Gc.Events.Add(newEvent);


        //11.Parody
        newEvent = new Event{
            eId = 10,
            eGenre = 10,
            eOpBonus = op_bonus,
            eHourBonus = new float[5]{1.0f, 1.1f, 1.2f, 1.15f, 1.15f}
        };
        Ma.Gc.Events.Add(newEvent);
    }

    //Create a list of events in a sorted random order with random reporter
    public void FillEvents(){
        Event e;
        int reporter;

        //Events list of random events
        int[] rnd_events = new int[MaxEvents];
        for(int i = 0; i < MaxEvents; i++){
            rnd_events[i] = i;
        } 

        //Shuffle the events
        bool sw = false;
        // Reshuffles until each of the first three slots holds a Drama, Gore, Porn, Action or
        // Parody event; five of eleven qualify, so several passes may be needed.
        while(!sw){
            sw = true;
            Ma.ShuffleArray(rnd_events);

            // Only the first three slots are checked; the rest of the order stays random.
            for(int i = 0; i < 3; i++){
                e = Ma.Gc.Events[rnd_events[i]];

                //First 3 events are default ones
                if(e.eGenre != 0 && //Drama
                   e.eGenre != 2 && //Gore
                   e.eGenre != 3 && //Porn
                   e.eGenre != 9 && //Action
                   e.eGenre != 10){ //Parody
                    sw = false;
                }
            }
        }

        //Create the events sorted
        Ma.Gc.EventsSorted.Clear();
        for(int i = 0; i < MaxEvents; i++){
            // The same Event objects in Gc.Events are changed here, so reporters and options are
            // overwritten on every refill.
            e = Ma.Gc.Events[rnd_events[i]];

            //Clear the state left from the previous cycle
            e.ReporterAssigned = -1;
            e.ActionTaken = false;
            e.FameAwarded = false;
            e.EventDelivered = false;

            //Random reporter
            reporter = UnityEngine.Random.Range(0, Ma.Gc.MaxReporters);
            e.Reporter1 = reporter;

            // Draws again until Reporter2 differs from Reporter1; with MaxReporters of 1 this
            // never exits.
            while(reporter == e.Reporter1){
                reporter = UnityEngine.Random.Range(0, Ma.Gc.MaxReporters);
            }
            e.Reporter2 = reporter;

            // Reporter3 must differ from both earlier picks, so MaxReporters must be at least 3 or
            // this loop never ends.
            while(reporter == e.Reporter1 || reporter == e.Reporter2){
                reporter = UnityEngine.Random.Range(0, Ma.Gc.MaxReporters);
            }
            e.Reporter3 = reporter;


            //Random option
            reporter = UnityEngine.Random.Range(0, 5);
            e.Option1 = reporter;

            // Options come from 0..4, so the three options are always distinct values among five.
            while(reporter == e.Option1){
                reporter = UnityEngine.Random.Range(0, 5);
            }
            e.Option2 = reporter;

            while(reporter == e.Option1 || reporter == e.Option2){
                reporter = UnityEngine.Random.Range(0, 5);
            }
            e.Option3 = reporter;

            //Add the event
            Ma.Gc.EventsSorted.Add(e);
        }
    }

    //Get an event from the list
    public Event GetEvent(){
        // Refilling when empty makes the events cycle: eleven event days, then a new shuffled
        // order.
        if(Ma.Gc.EventsSorted.Count == 0){
            //If the list is empty, fill it again
            FillEvents();
        }

        //Get and remove the first event from the list
        Event actEvent = Ma.Gc.EventsSorted[0];
        // Removing the head means each event comes up once per cycle.
        Ma.Gc.EventsSorted.RemoveAt(0);

        return actEvent;
    }
}
