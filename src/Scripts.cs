/*
 * Runs a film script from writing through to release. createScript builds a script from a worker's
 * genre skill and a random roll, and a worker has at most one in progress. The player names and
 * saves it, and produceScript starts production with a timer and up to three scheduled events.
 * UpdateScripts counts each running production down. At an event's time, SetProductionEmail sends
 * a decision email and pauses production until ScriptAction applies the answer. When time runs
 * out, finishScript flags the script, and finishProduction turns quality, actors, resources and
 * answers into the final rating and creates the movie.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Scripts {

    /// <summary>
    /// Every piece of game data used here (scripts, workers, players, movies, actors, texts) is
    /// reached through Ma, mostly Ma.Gc; this class keeps no other state.
    /// </summary>
    public MainClass Ma;
    
    public Scripts() {
    }

    public void initScripts() {

    }

    /// <summary>
    /// Returns a script id. The quality comes from MagicFormula, applied to the worker's category
    /// in the genre and the hero's random roll; both inputs are stored on the script next to the
    /// result.
    /// </summary>
    public int createScript(int idPlayer, int idWorker, int idGenre, int idPreSequel) {
        
        // A worker holds at most one script in progress: when wWorkingScriptId is already set,
        // nothing new is made and that existing id is returned.
        if (Ma.Gc.Workers[idWorker].wWorkingScriptId == -1) {
            
            //Crear Nuevo Script
            //Calcular Calidad del Guion
            //Calculamos Cat en Genero del Trabajador
            var catGenre = Ma.Gc.Workers[idWorker].skCat[idGenre];
            //Random del Guionista
            var randomGenre = Ma.HeroScript.GetRandom();
            // idPreSequel is an earlier movie's id, or -1 for none; a follow-up film raises the
            // writer's roll by ScriptBonusPreSequel before quality is computed.
            if (idPreSequel > -1) {
                randomGenre += Ma.Gc.ScriptBonusPreSequel;   
            }
            float qualityGenre = Ma.MagicFormula(catGenre, randomGenre);
               
            //Creamos Script
            Script newScript = new Script();
            // The id is the list count taken before the Add below, so sId equals the script's
            // index in Ma.Gc.Scripts, which every method here relies on when it indexes Scripts by
            // id.
            newScript.sId = Ma.Gc.Scripts.Count;
            newScript.sOwner = idPlayer;
            newScript.sName = string.Empty;
            newScript.sAuthor = Ma.Gc.Players[idPlayer].pName;
            newScript.sGenre = idGenre;
            newScript.sWorkerId = idWorker;
            newScript.sQuality = qualityGenre;
            newScript.sQualityWorkerDone = catGenre;
            newScript.sRandomDone = randomGenre;
            newScript.sPreSequelMovieId = idPreSequel;
            
            if (idPreSequel > -1) {
                newScript.sPreSequel = true;
                // Numbering continues from the earlier film: if that was numeral 1, this script is
                // 2 and takes the earlier film's own name as its original name; from numeral 3 on,
                // the earlier film's mNameOriginal is copied instead.
                var oldMovie = Ma.Gc.Movies[idPreSequel];
                if (oldMovie != null) {
                    newScript.sNumeral = oldMovie.mNumeral + 1;
                    if (newScript.sNumeral == 2) {
                        newScript.sNameOriginal = oldMovie.mName;
                    }
                    else {
                        newScript.sNameOriginal = oldMovie.mNameOriginal;
                    }
                }
            }
            else {
                newScript.sPreSequel = false;
                newScript.sNameOriginal = string.Empty;
            }
            
            // The generated text is read as a body followed by an [ADDENDUM] marker, and the part
            // after the marker carries the era and role numbers.
            string theScript = Scriptomatic.doMagic(idGenre, idPreSequel);
            string[] separator = new string[] {"[ADDENDUM]"};

            string[] scriptSplited = theScript.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (scriptSplited[1] != null) {
                string addendum = scriptSplited[1];
                string[] separator2 = new string[] {"[ERA]", "[ROLE1]", "[ROLE2]"};
                // RemoveEmptyEntries drops the empty piece before the first tag, so indexes 0, 1
                // and 2 take the values by position; e.g. "[ERA]3[ROLE1]1[ROLE2]2" splits to "3",
                // "1", "2".
                string[] addendumSplited = addendum.Split(separator2, StringSplitOptions.RemoveEmptyEntries);
                if (addendumSplited[0] != string.Empty) {
                    newScript.sEra = int.Parse(addendumSplited[0]);   
                }
                if (addendumSplited[1] != string.Empty)
                    newScript.sRole1 = int.Parse(addendumSplited[1]);
                if (addendumSplited[2] != string.Empty)
                    newScript.sRole2 = int.Parse(addendumSplited[2]);
                
                // Only the text before the marker is kept as the script body.
                theScript = theScript.Substring(0, theScript.IndexOf("[ADDENDUM]"));
            }
            
            
            newScript.sBody = theScript;
            
            
            // The script is added before the worker is linked to it, so the stored id already
            // resolves to this entry.
            Ma.Gc.Scripts.Add(newScript);
            Ma.Gc.Workers[idWorker].wWorkingScriptId = newScript.sId;            
            return newScript.sId;
        }
        else {
            return Ma.Gc.Workers[idWorker].wWorkingScriptId;
        }
    }
    
    /// <summary>
    /// Maps a rating to bands 0 to 5 at the limits 2, 4, 5.5, 7 and 9, each limit inclusive; e.g.
    /// 5.5 gives 2 and 5.6 gives 3. getQualityText and getQualityColor use the same limits.
    /// </summary>
    public int rangeFromRating(float rating) {
        if (rating <= 2f) {
            return 0;    
        }
        else if (rating <= 4f) {
            return 1;    
        }
        else if (rating <= 5.5f) {
            return 2;    
        }
        else if (rating <= 7f) {
            return 3;    
        }
        else if (rating <= 9f) {
            return 4;    
        }
        else {
            return 5;    
        }
    }

    /// <summary>
    /// A name can be set only once: the call succeeds while sName is empty and returns false
    /// afterwards, although passing an empty string leaves the script still unnamed.
    /// </summary>
    public bool nameScript(string name, int idScript) {
        var tScript = Ma.Gc.Scripts[idScript];
        if (tScript != null) {
            if (tScript.sName == string.Empty) {
                tScript.sName = name;
                return true;
            }
            else {
                return false;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Stores the player's own text in sBodyPlayer, separate from the generated sBody, and unlike
    /// nameScript overwrites any earlier value.
    /// </summary>
    public bool bodyScript(string name, int idScript) {
        var tScript = Ma.Gc.Scripts[idScript];
        if (tScript != null) {
                tScript.sBodyPlayer = name;
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only a named script is saved: it is flagged ready and its id is added to its owner's script
    /// list; with an empty name nothing changes.
    /// </summary>
    public void saveScript(int idScript) {
        var tScript = Ma.Gc.Scripts[idScript];
        if (tScript.sName != string.Empty) {
            tScript.sReady = true;    
            Ma.Gc.Players[tScript.sOwner].pScripts.Add(idScript);
        }
    }

    public void deleteScript(int idScript) {
        // An owner of -1 falls back to the hero's player index, so an unowned script is looked for
        // in the hero's list.
        int tOwner = Ma.Gc.Scripts[idScript].sOwner;
        if (tOwner == -1) {
            tOwner = Ma.HeroScript.pInt;
        }
        int max = Ma.Gc.Players[tOwner].pScripts.Count;
        Script tScript;
        // The owner's list holds script ids and is walked from the end. The first matching entry
        // is removed and the script is marked unowned, while it stays in Ma.Gc.Scripts so other
        // ids keep their indexes.
        for(int i = (max-1); i>=0; i--) {
            tScript = Ma.Gc.Scripts[Ma.Gc.Players[tOwner].pScripts[i]];
            if (tScript.sId == idScript) {
                Ma.Gc.Players[tOwner].pScripts.RemoveAt(i);
                tScript.sOwner = -1;
                break;
            }
        }
    }

    /// <summary>
    /// Starts production of a script for the hero: it sets the timer, schedules events and puts the
    /// hero's director picture to work.
    /// </summary>
    public void produceScript(int idScript) {
        var tScript = Ma.Gc.Scripts[idScript];
        if (Ma.DebugMode) Debug.Log("Produce script [" + idScript + "] => " + tScript.sName);
        // Production starts only once a production type has been chosen (above -1); otherwise the
        // call does nothing.
        if (tScript.sProductionType > -1) {
            tScript.sInProduction = true;
            
            int productionTimeEstimated = Ma.S_Production.finalEstimated;
            // Total and remaining time start equal; UpdateScripts lowers the remaining time by one
            // per call and takes elapsed time as total minus remaining.
            tScript.sProductionTimeLeft = tScript.sProductionTimeTotal = productionTimeEstimated;
            
            //LOGICA PARA PONER EN EL OBJETO DE SCRIPT LOS EVENTOS DE PRODUCCION
            int posEvent;
            int rand;
            
                // Event windows end at 30% and 65% of the total; e.g. a total of 100 gives event 1
                // in 10..29, event 2 in 40..64 and event 3 in 75..90.
                var timeEvent1 = Mathf.Round(tScript.sProductionTimeTotal * 0.3f);
                var timeEvent2 = Mathf.Round(tScript.sProductionTimeTotal * 0.65f);
            
            // Range(0, 10) gives 0 to 9, so rand > 3 means a 60% chance for event 1; event 2 uses
            // the same odds.
            rand = UnityEngine.Random.Range(0, 10);
            if (rand > 3) {
                tScript.sEvent1 = Ma.PEs.giveEventByType(1);
                posEvent = UnityEngine.Random.Range(10, (int) timeEvent1);
                tScript.sEvent1Time = posEvent;
                if (Ma.DebugMode) Debug.Log("Added event 1 (" + tScript.sEvent1 + ") at [" + posEvent + "] minutes");
            }
            
            rand = UnityEngine.Random.Range(0, 10);
            if (rand > 3) {
                tScript.sEvent2 = Ma.PEs.giveEventByType(2);
                posEvent = UnityEngine.Random.Range(10 + (int) timeEvent1, (int) timeEvent2);
                tScript.sEvent2Time = posEvent;
                if (Ma.DebugMode) Debug.Log("Added event 2 (" + tScript.sEvent2 + ") at [" + posEvent + "] minutes");
            }
            rand = UnityEngine.Random.Range(0, 11);
            rand = 10;
            // With rand set to 10 just above, this branch runs on every call and a third event is
            // scheduled each time.
            if (rand > 5) {
                tScript.sEvent3 = Ma.PEs.giveEventByType(3);
                // The upper bound is ten units short of the total, so event 3 comes before the
                // last ten units of production.
                posEvent = (int) UnityEngine.Random.Range((int) (10 + timeEvent2),  (tScript.sProductionTimeTotal -10));
                tScript.sEvent3Time = posEvent;
                if (Ma.DebugMode) Debug.Log("Added event 3 (" + tScript.sEvent3 + ") at [" + posEvent + "] minutes");
            }
            // DirectorPictureArray is indexed by player index; the hero's picture is pointed at
            // this script and switched to its working display.
            var tDirector = Ma.DirectorPictureArray[Ma.HeroScript.pInt];
            tDirector.idScript =  tScript.sId;
            tDirector.DoWorking();
            
        }
    }

    /// <summary>
    /// Rebuilds the three director pictures from per-player script ids: each is cleared, and only
    /// those with an id above -1 restart. The array needs at least three entries.
    /// </summary>
    public void RedoProductions(int []DirectorScripts) {
        for (int i = 0; i <= 2; i++) {
            var tDirectorPicture = Ma.DirectorPictureArray[i];
            tDirectorPicture.ClearWorking();
            if (DirectorScripts[i] > -1) {
                tDirectorPicture.idScript = DirectorScripts[i];
                tDirectorPicture.DoWorking();
            }
        }
    }
    
    /// <summary>
    /// Called by UpdateScripts when time runs out; it only flags the script, and the rating and
    /// movie come later from finishProduction. Only the hero's own scripts show the combat-log
    /// notice.
    /// </summary>
    public void finishScript(int idScript) {

        var tScript = Ma.Gc.Scripts[idScript];
        tScript.sProductionFinished = true;
        if (tScript.sOwner == Ma.HeroScript.pInt) {
            string theText = Ma.Gts.TheCombatlogTxt[15, Ma.Gc.Lang];
            Ma.GL.SetText(theText);
        }

    }

    public void finishProduction(int idScript) {

        var tScript = Ma.Gc.Scripts[idScript];

        // Nothing happens until finishScript has flagged the production as finished.
        if (tScript.sProductionFinished) {
            
            tScript.sInProduction = false;
            var tDirectorPicture = Ma.DirectorPictureArray[Ma.HeroScript.pInt];
            tDirectorPicture.ClearWorking();
            // Final rating = 0.3 × script quality + 0.35 × (0.6 × actor 1 + 0.4 × actor 2) + 0.35
            // × resources clamped to 0..10 + the event 3 bonus, then rounded up to one decimal and
            // clamped to 0..10. E.g. quality 8, actors 7 and 5, resources 6 and no bonus: 2.4 +
            // 2.17 + 2.1 = 6.67, which becomes 6.7.
            float totalRating = 0;

            //jugadas
            int thisRandom = 0;
            //Calculo de rating pelicula a partir de los diferentes factores
            
            //Guion
            float theRatingScript;
            //Actor 1
            float theRatingActor1;
            //Actor 2
            float theRatingActor2;
            //recursos
            float theRatingResources;
            float[] theBonusResources = new float[Ma.Gc.ResourcesGc.Length];
            //extra
            float theRatingExtraBonus;


            // acumTxt collects a readable step-by-step breakdown of the calculation below.
            string acumTxt = "Rating for " + tScript.sName;
            acumTxt += "\nGenre[" + tScript.sGenre + "] =>" + Ma.Gc.GenresGc[tScript.sGenre] + "\n";
            acumTxt += "\nScript Quality => " + tScript.sQuality;
            acumTxt += "\nActor 1 Quality in Genre => " + Ma.Gc.Actors[tScript.sActor1].skCat[tScript.sGenre];
            acumTxt += "\nActor 2 Quality in Genre => " + Ma.Gc.Actors[tScript.sActor2].skCat[tScript.sGenre];

            acumTxt += "\n--------";
            acumTxt += "\n\n[1st STEP - script]";
            
            theRatingScript = 0.3f * tScript.sQuality;
            totalRating += theRatingScript;
            
            acumTxt += "\n30% for script quality [" + tScript.sQuality + "] => " + 0.3f * tScript.sQuality;
            acumTxt += "\n\nSubtotal=>" + totalRating;
            
            acumTxt += "\n--------";

            //Actor 1
            
            acumTxt += "\n\n[2nd STEP - actors]";
            
            // Actor 1's roll gains ActorBonusPreSequel when they played either lead in the earlier
            // film. The owner's GetBonusPerformanceActor value adds 1 for 2 or 3, and 3 for value
            // 4.
            thisRandom = Ma.HeroScript.GetRandom();
            if (tScript.sPreSequel && Ma.Gc.Movies[tScript.sPreSequelMovieId] != null) {
                if (tScript.sActor1 == Ma.Gc.Movies[tScript.sPreSequelMovieId].sActor2 || 
                    tScript.sActor1 == Ma.Gc.Movies[tScript.sPreSequelMovieId].sActor1) {
                    thisRandom += Ma.Gc.ActorBonusPreSequel;
                }
            }
            var bonusActor = Ma.Wo.GetBonusPerformanceActor(tScript.sOwner);
            if (bonusActor == 2 || bonusActor == 3) {
                thisRandom++;
            }
            else if (bonusActor == 4) {
                thisRandom += 3;
            }

            // The roll is capped at 10 after all bonuses; e.g. a 9 plus the value-4 bonus still
            // ends at 10.
            if (thisRandom > 10) thisRandom = 10;
            theRatingActor1 = Ma.MagicFormula(Ma.Gc.Actors[tScript.sActor1].skCat[tScript.sGenre], thisRandom);
            acumTxt += "\nActor1 random => " + thisRandom;
            acumTxt += "\nActor1 lvl in genre[" + tScript.sGenre + "] => " +
                Ma.Gc.Actors[tScript.sActor1].skCat[tScript.sGenre];
            acumTxt += "\nActor1 rating (magic formula) =>" + theRatingActor1;

            acumTxt += "\n--------";
            acumTxt += "\n[Check for bonus event]";
            
            // Event 1 affects the actors. The stored answer picks the Yes or No direct bonus and,
            // when that array exists, the per-genre bonus at the script's genre.
            if (tScript.sEvent1 > -1) {
                var tPE = Ma.Gc.ProductionEvents[tScript.sEvent1];
                if (tScript.sEvent1Answer) {
                    theRatingActor1 += tPE.peBonusActor1Yes;
                    acumTxt += "\nBONUS DIRECTO [" + tPE.peBonusActor1Yes + "]";
                    if (tPE.peBonusGenre1Yes != null) {
                        acumTxt += "\nBONUS GENERO [" + tPE.peBonusGenre1Yes[tScript.sGenre] + "]";
                        theRatingActor1 += tPE.peBonusGenre1Yes[tScript.sGenre];
                    }
                }
                else {
                    theRatingActor1 += tPE.peBonusActor1No;
                    acumTxt += "\nBONUS [" + tPE.peBonusActor1No + "]";
                    if (tPE.peBonusGenre1No != null) {
                        acumTxt += "\nBONUS GENERO [" + tPE.peBonusGenre1No[tScript.sGenre] + "]";
                        theRatingActor1 += tPE.peBonusGenre1No[tScript.sGenre];
                    }
                }
            }
            else {
                acumTxt += "\nNO BONUS";
            }
            acumTxt += "\n--------";
            acumTxt += "\n rating for Actor 1 =>" + theRatingActor1;
            // The unweighted actor rating is stored before the 60% weight is applied.
            tScript.sActor1Rating = theRatingActor1;
            acumTxt += "\n 60% of rating for Actor 1 =>" + theRatingActor1 * 0.6f;
            theRatingActor1 = 0.6f * theRatingActor1;
            
            acumTxt += "\nFinal rating for Actor 1 =>" + theRatingActor1;

            acumTxt += "\n--------";

            //Actor 2
            
            thisRandom = Ma.HeroScript.GetRandom();
            // Actor 2 gets the same follow-up check, but the performance bonus adds 1 for values 1
            // or 3 instead of 2 or 3; value 4 still adds 3.
            if (tScript.sPreSequel && Ma.Gc.Movies[tScript.sPreSequelMovieId] != null) {
                if (tScript.sActor2 == Ma.Gc.Movies[tScript.sPreSequelMovieId].sActor2 || 
                    tScript.sActor2 == Ma.Gc.Movies[tScript.sPreSequelMovieId].sActor1) {
                    thisRandom += Ma.Gc.ActorBonusPreSequel;
                }
            }
            bonusActor = Ma.Wo.GetBonusPerformanceActor(tScript.sOwner);
            if (bonusActor == 1 || bonusActor == 3) {
                thisRandom++;
            }
            else if (bonusActor == 4) {
                thisRandom += 3;
            }
            if (thisRandom > 10) thisRandom = 10;
            theRatingActor2 = Ma.MagicFormula(Ma.Gc.Actors[tScript.sActor2].skCat[tScript.sGenre], thisRandom);
            acumTxt += "\nActor2 random => " + thisRandom;
            acumTxt += "\nActor2 lvl in genre[" + tScript.sGenre + "] => " +
                Ma.Gc.Actors[tScript.sActor2].skCat[tScript.sGenre];
            acumTxt += "\nActor2 rating (magic formula) =>" + theRatingActor2;

            acumTxt += "\n--------";
            acumTxt += "\n[Check for bonus event]";
            
            // Actor 2 also takes its bonus from event 1, through the Actor2 fields.
            if (tScript.sEvent1 > -1) {
                var tPE = Ma.Gc.ProductionEvents[tScript.sEvent1];
                if (tScript.sEvent1Answer) {
                    theRatingActor2 += tPE.peBonusActor2Yes;
                    acumTxt += "\nBONUS DIRECTO [" + tPE.peBonusActor2Yes + "]";
                    if (tPE.peBonusGenre2Yes != null) {
                        acumTxt += "\nBONUS GENERO [" + tPE.peBonusGenre2Yes[tScript.sGenre] + "]";
                        theRatingActor2 += tPE.peBonusGenre2Yes[tScript.sGenre];
                    }
                }
                else {
                    theRatingActor2 += tPE.peBonusActor2No;
                    acumTxt += "\nBONUS [" + tPE.peBonusActor2No + "]";
                    if (tPE.peBonusGenre2No != null) {
                        acumTxt += "\nBONUS GENERO [" + tPE.peBonusGenre2No[tScript.sGenre] + "]";
                        theRatingActor2 += tPE.peBonusGenre2No[tScript.sGenre];
                    }
                }
            }
            else {
                acumTxt += "\nNO BONUS";
            }
            acumTxt += "\n--------";
            acumTxt += "\n rating for Actor 2 =>" + theRatingActor2;
            tScript.sActor2Rating = theRatingActor2;
            acumTxt += "\n 40% of rating for Actor 2 =>" + theRatingActor2 * 0.4f;
            theRatingActor2 = 0.4f * theRatingActor2;
            
            acumTxt += "\n Final rating for Actor 2 =>" + theRatingActor2;
            
            //Subtotal final
            acumTxt += "\n--------";
            acumTxt += "\n Actors rating 1 + 2 => " + (theRatingActor1 + theRatingActor2);
            acumTxt += "\n Actors rating 35% => " + ((theRatingActor1 + theRatingActor2) * 0.35f);
            acumTxt += "\n--------";


            // The weighted actor sum counts 35%; e.g. 4.2 + 2 = 6.2 adds 2.17.
            var theActorsBonus = ((theRatingActor1 + theRatingActor2) * 0.35f);
            totalRating += theActorsBonus;
            
            acumTxt += "\n\nSubtotal (" + theRatingScript + "+" + theActorsBonus + ")=>" + totalRating;



            acumTxt += "\n\n[3nd STEP - resources spent]";
            
            //Resources
            theRatingResources = 0f;
            
            acumTxt += "\n--------";
            acumTxt += "\n[Check for bonus event]";
            
            // Event 2 gives one bonus per resource, chosen by the answer; with no event every
            // bonus is zero.
            if (tScript.sEvent2 > -1) {
                acumTxt += "\nTHERE IS BONUS";
                var tPE = Ma.Gc.ProductionEvents[tScript.sEvent2];
                if (tScript.sEvent2Answer) {
                    for (int i = 0; i < theBonusResources.Length; i++) {
                        theBonusResources[i] = tPE.peBonusProductionYes[i];
                    }
                }
                else {
                    for (int i = 0; i < theBonusResources.Length; i++) {
                        theBonusResources[i] = tPE.peBonusProductionNo[i];
                    }
                }
            }
            else {
                acumTxt += "\nNO BONUS";
                for (int i = 0; i < theBonusResources.Length; i++) {
                    theBonusResources[i] = 0f;
                }
            }
            
            for (int i = 0; i < Ma.Gc.ResourcesGc.Length; i++) {

                acumTxt += "\n" + i + ".- " + Ma.Gc.ResourcesGc[i];
                if (tScript.sEvent2 > -1) {
                    acumTxt += "\n(" + tScript.sProductionValues[i] + " puntos + BONUS [" + theBonusResources[i] + "]) * " + Ma.Gc.RVgGc[tScript.sGenre, i] + " valor por genero";
                }
                else {
                    acumTxt += "\n" + tScript.sProductionValues[i] + " puntos * " + Ma.Gc.RVgGc[tScript.sGenre, i] + " valor por genero";
                }
                // Each resource adds (points spent + bonus) × its weight for the genre from RVgGc;
                // e.g. 20 points at weight 0.15 adds 3.
                theRatingResources += ((float)(tScript.sProductionValues[i]) + theBonusResources[i]) * Ma.Gc.RVgGc[tScript.sGenre, i];
                acumTxt += "=" + theRatingResources;
            }
            acumTxt += "\n--------";
            acumTxt += "\n resource rating total =" + theRatingResources;
            // The resource sum is clamped to 0..10 and stored before its 35% weight is applied.
            if (theRatingResources > 10f) theRatingResources = 10f;
            else if (theRatingResources < 0) theRatingResources = 0;
            tScript.sResourcesRating = theRatingResources;
            theRatingResources *= 0.35f;
            
            acumTxt += "\n 35% resource rating =" + theRatingResources;
            
            //Subtotal final
            acumTxt += "\n--------";
            
            var theResourcesBonus = theRatingResources;
            totalRating += theResourcesBonus;

            acumTxt += "\n\nSubtotal (" + theRatingScript + "+" + theActorsBonus + "+" + theResourcesBonus + ")=>" + totalRating;

            acumTxt += "\n\n[4th STEP - special bonus]";
            

            acumTxt += "\n--------";
            acumTxt += "\n[Check for bonus event]";
            
            // Event 3's special bonus is added at full value, with no weighting.
            if (tScript.sEvent3 > -1) {
                var tPE = Ma.Gc.ProductionEvents[tScript.sEvent3];
                acumTxt += "\nTHERE IS BONUS";
                if (tScript.sEvent3Answer) {
                    theRatingExtraBonus = tPE.peBonusEspYes;
                }
                else {
                    theRatingExtraBonus = tPE.peBonusEspNo;
                }
            }
            else {
                acumTxt += "\nNO BONUS";
                theRatingExtraBonus = 0f;
            }
            
            //Subtotal final
            acumTxt += "\n--------";
            totalRating += theRatingExtraBonus;

            acumTxt += "\n\nSubtotal (" + theRatingScript + "+" + theActorsBonus + "+" + theResourcesBonus + "+" +
                       theRatingExtraBonus + ")=>" + totalRating;
            
            
            //Total final
            totalRating = Mathf.Ceil(totalRating * 10f) * 0.1f;
            // The total was rounded up to one decimal just above (6.61 becomes 6.7), and is now
            // clamped to 0..10.
            if (totalRating > 10f) totalRating = 10f;
            else if (totalRating < 0) totalRating = 0;
            
            acumTxt += "\n\n\nFINAL RATING (rounded) => " + totalRating;
            tScript.sFinalRating = totalRating;
            // The rating goes into the summary email and the premiere screen. The movie is then
            // created from the script id and the genre is recorded for the hero, before the
            // premiere is shown.
            Ma.Em.SendProductionResumeEmail(tScript);

            Ma.S_Premiere.theScript = tScript;

            Ma.Mo.createMovie(tScript.sId);
            
            Ma.HeroScript.SetProducedMovieGenre(tScript.sGenre);
            
            
            Ma.S_Premiere.ShowScreen();
            
            // The produced script is removed from the hero's pending script list.
            for (int i = 0; i < Ma.HeroScript.pScripts.Count; i++) {
                if (Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sId == idScript) {
                    Ma.HeroScript.pScripts.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Level 0 returns "F". Otherwise the resource's weight in the genre picks a row of
    /// ProductionResourceLetter (0.25 → 0, 0.2 → 1, 0.15 → 2, 0.1 → 3, 0.06 → 4), and val picks the
    /// column.
    /// </summary>
    public string getLetterFromResources(int genre, int num, int val) {
        
        if (val == 0) {
            return "F";    
        }

        int letterType;
        
        float f =  Ma.Gc.RVgGc[genre, num];
        // Weights are compared for exact equality, so any weight other than these five uses row 5.
        if (f == 0.25f) {
            letterType = 0;    
        }
        else if (f == 0.2f) {
            letterType = 1;    
        }
        else if (f == 0.15f) {
            letterType = 2;    
        }
        else if (f == 0.1f) {
            letterType = 3;    
        }
        else if (f == 0.06f) {
            letterType = 4;    
        }
        else {
            letterType = 5;    
        }
        return Ma.Gc.ProductionResourceLetter[letterType, val];
    }
    

    /// <summary>
    /// Advances every running, unpaused and unfinished production by one time unit per call.
    /// </summary>
    public void UpdateScripts() {
        
        int max = Ma.Gc.Scripts.Count;
        Script tScript;
        for (int i = 0; i < max; i++) {
            tScript = Ma.Gc.Scripts[i];
            if (tScript.sInProduction && !tScript.sProductionPaused && !tScript.sProductionFinished) {
                if (tScript.sProductionTimeLeft > 0) tScript.sProductionTimeLeft--;
                // The method returns after finishing one production, so scripts later in the list
                // skip this tick.
                if (tScript.sProductionTimeLeft == 0) {

                    finishScript(tScript.sId);
                    return;
                }
                else {
                    // Elapsed time is total minus remaining; e.g. total 100 and remaining 70 is
                    // elapsed 30, which matches an event placed at 30. Because of the else-if
                    // chain, at most one event email goes out per script per tick.
                    if (tScript.sEvent1Time == (tScript.sProductionTimeTotal - tScript.sProductionTimeLeft)) {
                        SetProductionEmail(tScript, 1);
                    }
                    else if (tScript.sEvent2Time == (tScript.sProductionTimeTotal - tScript.sProductionTimeLeft)) {
                        SetProductionEmail(tScript, 2);
                    }
                    else if (tScript.sEvent3Time == (tScript.sProductionTimeTotal - tScript.sProductionTimeLeft)) {
                        SetProductionEmail(tScript, 3);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Builds the decision email for event 1, 2 or 3 and sends it to the hero; production stays
    /// paused until ScriptAction clears the pause.
    /// </summary>
    public void SetProductionEmail(Script theScript, int theType) {
        Email thisMail = new Email();
        ProductionEvent thisEvent = null;
        Actor thisActor1 = null; Actor thisActor2 = null;
        
        // Only event 1 texts get actor names and pronouns filled in; events 2 and 3 use their
        // texts as stored.
        if (theType == 1) {
            thisActor1 = Ma.Gc.Actors[theScript.sActor1];
            thisActor2 = Ma.Gc.Actors[theScript.sActor2];
            thisEvent = Ma.Gc.ProductionEvents[theScript.sEvent1];
            
            thisMail.eBody = NormalizeTextWithActors(thisEvent.peText, thisActor1, thisActor2);
            thisMail.eAnswerYes = NormalizeTextWithActors(thisEvent.peTextYes, thisActor1, thisActor2);
            thisMail.eAnswerNo = NormalizeTextWithActors(thisEvent.peTextNo, thisActor1, thisActor2);
        }
        else if (theType == 2) {
            thisEvent = Ma.Gc.ProductionEvents[theScript.sEvent2];            
            thisMail.eBody = thisEvent.peText;
            thisMail.eAnswerYes = thisEvent.peTextYes;
            thisMail.eAnswerNo = thisEvent.peTextNo;
        }
        else if (theType == 3) {
            thisEvent = Ma.Gc.ProductionEvents[theScript.sEvent3];
            thisMail.eBody = thisEvent.peText;
            thisMail.eAnswerYes = thisEvent.peTextYes;
            thisMail.eAnswerNo = thisEvent.peTextNo;
        }

        // peSender 0 sends from sender id 4 with type 0, while 1 and 2 send from the first or
        // second actor with type 1.
        if (thisEvent.peSender == 0) {
            thisMail.eSenderId = 4;
            thisMail.eSenderType = 0;
        }
        else if (thisEvent.peSender == 1) {
            thisMail.eSender = thisActor1.aTotalName;
            thisMail.eSenderId = theScript.sActor1;
            thisMail.eSenderType = 1;
        }
        else if (thisEvent.peSender == 2) {
            thisMail.eSender = thisActor2.aTotalName;
            thisMail.eSenderId = theScript.sActor2;
            thisMail.eSenderType = 1;
        }


        thisMail.eSubject = theScript.sName;
        
        // For the sender-0 case, the sender name is taken from text row 149 in each language and
        // the texts are saved per language before the email's texts are set.
        if (thisEvent.peSender == 0) {
            for (int i = 0; i < Ma.Gts.MaxLangs; i++) {
                string name = Ma.Gts.TheTxt[149, i];
                thisMail.eSender = name;
                Ma.Em.SaveEmailTexts(thisMail, i);
            }
            Ma.Em.SetEmailTexts(thisMail);
        }
        
        // These fields record which script and event the email concerns, and mark it as an action
        // not yet answered.
        thisMail.eActionProduction = theScript.sId;
        thisMail.eActionType = theType;
        thisMail.eAction = true;
        thisMail.eActionAnswered = false;
        
        thisMail.eDay = Ma.Gt.tDay;
        thisMail.eHour = Ma.Gt.tHours;
        thisMail.eMinute = Ma.Gt.tMinutes;
        thisMail.eSent = false;
        thisMail.eOpened = false;

        Ma.Em.SendEmail(thisMail, Ma.HeroScript.pInt);

        // The pause makes UpdateScripts skip this production until ScriptAction succeeds.
        theScript.sProductionPaused = true;
    }
    
    /// <summary>
    /// Applies an answer to an event; any type other than 1 or 2 is treated as event 3. It returns
    /// false and changes nothing else when a cost cannot be paid, which leaves the production
    /// paused.
    /// </summary>
    public bool ScriptAction(int id, int type, bool answer) {
        var theScript = Ma.Gc.Scripts[id];
        ProductionEvent thisEvent;
        int thisMoney = 0;
        float thisTimeTotal = 0;
        bool theResult = true;
        
        if (type == 1) {
            thisEvent = Ma.Gc.ProductionEvents[theScript.sEvent1];
        }
        else if (type == 2) {
            thisEvent = Ma.Gc.ProductionEvents[theScript.sEvent2];
        }
        else {
            thisEvent = Ma.Gc.ProductionEvents[theScript.sEvent3];
        }

        if (answer) {
            thisMoney = thisEvent.peMoneyYes;
            thisTimeTotal = thisEvent.peTimeYes;
        }
        else {
            thisMoney = thisEvent.peMoneyNo;
            thisTimeTotal = thisEvent.peTimeNo;
        }

        // A cost (negative amount) counts only if modifyMoney accepts it; a gain is passed to
        // modifyMoney without checking the result.
        if (thisMoney != 0) {
            if (thisMoney < 0) {
                if(!Ma.HeroScript.modifyMoney(thisMoney, false)) {
                    theResult = false;    
                }    
            }
            else {
                Ma.HeroScript.modifyMoney(thisMoney, false);
            }
        }    
        if (theResult) {
            if (thisTimeTotal != 0) {
                // Extra time goes to both total and remaining, so elapsed time is unchanged and
                // later event times still match; e.g. 100/60 plus 20 gives 120/80, still 40
                // elapsed.
                Ma.Gc.Scripts[theScript.sId].sProductionTimeTotal += thisTimeTotal;
                Ma.Gc.Scripts[theScript.sId].sProductionTimeLeft += thisTimeTotal;
            }
            
            // The stored answer decides which Yes or No bonuses finishProduction applies.
            if (type == 1) {
                theScript.sEvent1Answer = answer;
            }
            else if (type == 2) {
                theScript.sEvent2Answer = answer;
            }
            else {
                theScript.sEvent3Answer = answer;
            }
                
            
            if (thisMoney != 0) {
                if (thisMoney > 0) {
                    // The money change is recorded for the hero on the current day, with code 22
                    // for gains and 11 for costs.
                    Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 22, thisMoney);
                }
                else {
                    Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 11, thisMoney);
                }
            }

            // Production resumes only when the answer was applied.
            theScript.sProductionPaused = false;
        }
        return theResult;
    }
     
    /// <summary>
    /// Fills in actor names and pronoun placeholders. aSex 0 gives he/him/his and any other value
    /// she/her; e.g. "%HESHE1% left" with actor 1 of aSex 1 becomes "she left".
    /// </summary>
    public string NormalizeTextWithActors(string theText, Actor Ac1, Actor Ac2) {
        
        theText = theText.Replace("%ACTOR1%", Ac1.aTotalName);
        theText = theText.Replace("%ACTOR2%", Ac2.aTotalName);
        
        if (Ac1.aSex == 0) {
            theText = theText.Replace("%HISHER1%", "his");
            theText = theText.Replace("%HIMHER1%", "him");
            theText = theText.Replace("%HESHE1%", "he");
        }
        else {
            theText = theText.Replace("%HISHER1%", "her");
            theText = theText.Replace("%HIMHER1%", "her");
            theText = theText.Replace("%HESHE1%", "she");    
        }
        
        if (Ac2.aSex == 0) {
            theText = theText.Replace("%HISHER2%", "his");
            theText = theText.Replace("%HIMHER2%", "him");
            theText = theText.Replace("%HESHE2%", "he");
        }
        else {
            theText = theText.Replace("%HISHER2%", "her");
            theText = theText.Replace("%HIMHER2%", "her");
            theText = theText.Replace("%HESHE2%", "she");    
        }
        
        
        return theText;
    }

    /// <summary>
    /// Picks one of text rows 77 to 82 in the given language by the rangeFromRating limits; e.g.
    /// 5.5 gives row 79 and 5.6 gives row 80.
    /// </summary>
    public string getQualityText(float quality, int lang) {
        string qualText;
        if (quality <= 2f) {
            qualText = Ma.Gts.TheTxt[77, lang];
        }
        else if (quality <= 4f) {
            qualText = Ma.Gts.TheTxt[78, lang];
        }
        else if (quality <= 5.5) {
            qualText = Ma.Gts.TheTxt[79, lang];
        }
        else if (quality <= 7f) {
            qualText = Ma.Gts.TheTxt[80, lang];
        }
        else if (quality <= 9f) {
            qualText = Ma.Gts.TheTxt[81, lang];
        }
        else {
            qualText = Ma.Gts.TheTxt[82, lang];
        }
        return qualText;
    }

    
    /// <summary>
    /// The same limits map to colours, from red for 2 or less up to purple above 9.
    /// </summary>
    public Color32 getQualityColor(float quality) {
        if (quality <= 2f) {
            return Ma.Gc.Cred;
        }
        else if (quality <= 4f) {
            return Ma.Gc.Corange;
        }
        else if (quality <= 5.5) {
            return Ma.Gc.Cyellow;
        }
        else if (quality <= 7f) {
            return Ma.Gc.Cgreen;
        }
        else if (quality <= 9f) {
            return Ma.Gc.Cblue;
        }
        else { 
            return Ma.Gc.Cpurple;            
        }
    }

}
