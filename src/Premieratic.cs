/*
 * Turns a script's numeric ratings into random review lines for a finished movie. doMagic stores
 * the MainClass it is given and maps the rating chosen by theType to one of four tiers. getPhrase
 * then draws a non-null line from that tier's row of the localized TheEstreno table. For the
 * comparison type, the %MOVIE% marker is filled with a quoted movie name, and the result is
 * upper-cased. giveMedia draws five distinct critic names. Ma is the only link to the game data,
 * so getPhrase and giveMedia rely on doMagic having set it first.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Premieratic. Interpret directors' valorations and turns them into something useful to the user.
/// </summary>
public static class Premieratic
{
    /// <summary>
    /// Sixteen rows of phrases, four tiers each for actor, resources, comparison and critic lines,
    /// with maxIndex columns. Cells that are never filled stay null, so any reader has to skip
    /// nulls.
    /// </summary>
    static string[,] fEstreno;

    /// <summary>
    /// Movie names; only the first 22 of the maxMovies slots get values and the rest stay null.
    /// </summary>
    static string[] fMovies;

    /// <summary>
    /// Critic names sampled by giveMedia; only indices 0 to 8 are filled, and the draw skips the
    /// null tail by redrawing.
    /// </summary>
    static string[] fCritics;

    /// <summary>
    /// Column count of fEstreno and the exclusive upper bound that getPhrase passes to
    /// Random.Range; it holds its default of 0 until initArray2 sets it to 20.
    /// </summary>
    static int maxIndex;

    /// <summary>
    /// Length of fMovies, set to 30 by initArray2.
    /// </summary>
    private static int maxMovies;

    /// <summary>
    /// Length of fCritics and the exclusive bound below which giveMedia draws; 20 once initArray2
    /// has run.
    /// </summary>
    private static int maxCritics;

    /// <summary>
    /// Hub for the current language, the localized tables and the movie list; reassigned on every
    /// doMagic call.
    /// </summary>
    private static MainClass Ma;

    /// <summary>
    /// Initializes the array.
    /// </summary>
    private static void initArray()
    {
    }
    /// <summary>
    /// Fills the local phrase, critic and movie tables with fixed cells, so running it again
    /// rebuilds identical arrays. Rows 0–3, 4–7, 8–11 and 12–15 hold the awful, bad, good and
    /// awesome lines for actors, resources, comparisons and critics, matching the row groups
    /// doMagic selects.
    /// </summary>
    private static void initArray2()
    {

        maxIndex = 20;
        // Sixteen rows are four tiers times four kinds; a row index of 16 or more throws
        // IndexOutOfRangeException.
        fEstreno = new string[16, maxIndex];
        //Awful
        fEstreno[0, 0] = "Can't believe that the %CHAR% was %ACTOR%, really awful";
        fEstreno[0, 1] = "The worst performance of %ACTOR% I've ever seen";
        fEstreno[0, 2] = "What the hell was doing %ACTOR% in this movie.";
        fEstreno[0, 3] = "Watching the performance by %ACTOR% made me want to puke";
        fEstreno[0, 4] = "A rock would have done better than %ACTOR% as the %CHAR%";
        fEstreno[0, 5] = "From now on %ACTOR% is dead to me";
        fEstreno[0, 6] = "The worst performance of %ACTOR% in %HISHER% career";
        fEstreno[0, 7] = "I fell asleep after watching %ACTOR% for 10 minutes";
        fEstreno[0, 8] = "A cat dies in real life every time %ACTOR% appears in scene";
        fEstreno[0, 9] = "%ACTOR% deserves a shot in the knee after %HISHER% performance";
        fEstreno[0, 10] = "Something was really wrong with the %CHAR% face";
        fEstreno[0, 11] = "After seeing the performance of %ACTOR% I lost faith in humanity";
        fEstreno[0, 12] = "The performance of %ACTOR% was worse than a kick in the balls";
        fEstreno[0, 13] = "Awful, I really want to hit %ACTOR% in the face";
        fEstreno[0, 14] = "After the performance that %ACTOR% did, %HISHER% career is doomed";

        //Bad
        fEstreno[1, 0] = "the %CHAR% was over actuated a bit";
        fEstreno[1, 1] = "%ACTOR% did nothing remarkable but was okay";
        fEstreno[1, 2] = "%ACTOR% got the job done";
        fEstreno[1, 3] = "I expected more from %ACTOR%";
        fEstreno[1, 4] = "%ACTOR% wasn’t really immersed in the %CHAR% role";
        fEstreno[1, 5] = "The performance of %ACTOR% was decent";
        fEstreno[1, 6] = "the %CHAR% role wasn't that good";
        fEstreno[1, 7] = "The performance of %ACTOR% was lackluster";
        fEstreno[1, 8] = "%ACTOR% wasn't credible enough in the role of the %CHAR%";
        fEstreno[1, 9] = "I didn't buy the %CHAR% role, something was missing";
        fEstreno[1, 10] = "%ACTOR% was not memorable";
        fEstreno[1, 11] = "The performance of %ACTOR% wasn't bad";

        //Good
        fEstreno[2, 0] = "the %CHAR% was adorable";
        fEstreno[2, 1] = "%ACTOR% was fantastic";
        fEstreno[2, 2] = "the %CHAR% was really hot";
        fEstreno[2, 3] = "As expected, a job well done by %ACTOR%";
        fEstreno[2, 4] = "%ACTOR% was surprisingly well";
        fEstreno[2, 5] = "One of the best performances of %ACTOR%";
        fEstreno[2, 6] = "A big step in the %ACTOR% career";
        fEstreno[2, 7] = "the %CHAR% has conquered our hearts forever";
        fEstreno[2, 8] = "%ACTOR% has nailed the %CHAR% role";
        fEstreno[2, 9] = "%ACTOR% was really immersed in the %CHAR% role";
        fEstreno[2, 10] = "%ACTOR% was memorable";
        fEstreno[2, 11] = "I am totally sold on the %CHAR% history";

        //Awesome
        fEstreno[3, 0] = "With this performance, %ACTOR% culminated %HISHER% career";
        fEstreno[3, 1] = "%ACTOR% was born to play the role of the %CHAR%";
        fEstreno[3, 2] = "From now on, %ACTOR% is a god to me";
        fEstreno[3, 3] = "I want to have kids with %ACTOR%, right now";
        fEstreno[3, 4] = "After %HISHER% performance, %ACTOR% can have my unborn son";
        fEstreno[3, 5] = "I will have wet dreams remembering the performance of %ACTOR%";
        fEstreno[3, 6] = "the %CHAR% role was mind blowing";
        fEstreno[3, 7] = "My next child will be named after %ACTOR%";
        fEstreno[3, 8] = "%ACTOR% deserves a place among the stars";
        fEstreno[3, 9] = "The performance of %ACTOR% will be remembered for generations";
        fEstreno[3, 10] = "%ACTOR% did so well that made me question my sexuality";
        fEstreno[3, 11] = "%ACTOR% deserves a blank check";

        //AwfulR
        fEstreno[4, 0] = "A fine example of how to waste resources";
        fEstreno[4, 1] = "The producer spent more money on catering than in the right resources";
        fEstreno[4, 2] = "What was the resource director thinking when he was signing checks?";
        fEstreno[4, 3] = "Somebody should teach them how to split resources for a better income";
        fEstreno[4, 4] = "The resource distribution reminds me when I spent my savings on a comb. I'm bald";

        //Bad
        fEstreno[5, 0] = "Well spent resources for the low budge";
        fEstreno[5, 1] = "Not bad but next time you should split your resources a bit more";
        fEstreno[5, 2] = "Really? you should know what resources have higher priority";
        fEstreno[5, 3] = "Learn to distribute your resources, practice is key";

        //Good
        fEstreno[6, 0] = "Well spent resources for the budge";
        fEstreno[6, 1] = "The director did a great job at distributing his resources";
        fEstreno[6, 2] = "Almost perfect, a bit more effort using your resources and would have been a masterwork";
        fEstreno[6, 3] = "The key to a good movie is a good distribution of resources, like this one";

        //Awesome
        fEstreno[7, 0] = "Every point spent in resources was well worth";
        fEstreno[7, 1] = "The distribution of resources that the director did was perfect";
        fEstreno[7, 2] = "The director did an excellent job at distributing his resources";

        //FutureAwful
        fEstreno[8, 0] = "I did not think it was possible but it is worse than %MOVIE%";
        fEstreno[8, 1] = "The worst movie I've seen since %MOVIE%";
        fEstreno[8, 2] = "If %MOVIE% was bad, this is even worse ";
        fEstreno[8, 3] = "Like %MOVIE% but worse";
        fEstreno[8, 4] = "And somebody said that %MOVIE% was bad...";
        fEstreno[8, 5] = "This movie is like the twin of %MOVIE%, as ugly, as bad";
        fEstreno[8, 6] = "This movie is like the second part of %MOVIE% but worse";
        fEstreno[8, 7] = "Now I feel that %MOVIE% was a masterpiece";

        //FutureBad
        fEstreno[9, 0] = "Wasn't as bad as %MOVIE%";
        fEstreno[9, 1] = "I've seen better movies, %MOVIE% for example";

        //FutureGood
        fEstreno[10, 0] = "I did not think it was possible but it is way better than %MOVIE%";
        fEstreno[10, 1] = "I didn't expect it would be better than %MOVIE%";

        //FutureAwesome
        fEstreno[11, 0] = "The best movie I've seen since %MOVIE% ";
        fEstreno[11, 1] = "Awesome it's like %MOVIE% but even better";

        //CriticsAwful
        fEstreno[12, 0] = "Worst movie ever";
        fEstreno[12, 1] = "Nothing here is remotely salvageable";
        fEstreno[12, 2] = "I wouldn't see it again even if you pay me";
        fEstreno[12, 3] = "feels like a movie that was ripped straight off of a pastor's VCR";
        fEstreno[12, 4] = "Will I get a refund?";
        fEstreno[12, 5] = "Not even the catering was good";
        fEstreno[12, 6] = "Who is going to pay my psychoanalyst after what I've just seen";
        fEstreno[12, 7] = "I wanted to rip off my eyeballs";
        fEstreno[12, 8] = "I don't even bother to download it";
        fEstreno[12, 9] = "I'm going to Metacritic with my popcorns, this is going to be insane!";
        fEstreno[12, 10] = "I've heard the goat from Goat Simulator makes better movies";
        fEstreno[12, 11] = "This movie comes with the new Plague Inc. update, omg, worst than Ebola";

        //CriticsBad
        fEstreno[13, 0] = "I really can't explain what I've just seen";
        fEstreno[13, 1] = "Not bad for a novel director";
        fEstreno[13, 2] = "Wasn't that bad but I have to admit that I fell asleep";
        fEstreno[13, 3] = "Has its share of touching moments but is far from perfect";
        fEstreno[13, 4] = "If I were you I would wait for the DVD";
        fEstreno[13, 5] = "Great story, cliche script";
        fEstreno[13, 6] = "A great movie? Probably not";
        fEstreno[13, 7] = "Sometimes intelligent, often cuddlesome and ultimately bland";

        //CriticsGood
        fEstreno[14, 0] = "I would watch again, and again but not three times";
        fEstreno[14, 1] = "I just reserved a spot in my collection";
        fEstreno[14, 2] = "Somebody should write a book with this story";
        fEstreno[14, 3] = "You know a movie is going to work in about the first three scenes. This one works";
        fEstreno[14, 4] = "What we get here is a film that understands that context matters";
        fEstreno[14, 5] = "Can’t wait to tell my wife about this movie";

        //CriticsAwesome
        fEstreno[15, 0] = "Masterwork";
        fEstreno[15, 1] = "Instant classic";
        fEstreno[15, 2] = "Will be a cult production for sure";
        fEstreno[15, 3] = "Gloriously shot, finely acted";
        fEstreno[15, 4] = "The director was touched by the gods";
        fEstreno[15, 5] = "If I have to reincarnate on a movie and have to choose one, this will be it";
        fEstreno[15, 6] = "The Seventh Art was created for movies like this";
        // Only nine of the twenty slots get names. giveMedia skips the null ones, so it needs at
        // least five distinct filled names to finish.
        maxCritics = 20;
        fCritics = new string[maxCritics];
        fCritics[0] = "Desperate Wives Association";
        fCritics[1] = "Cinema World Blog";
        fCritics[2] = "The Cynical Critic";
        fCritics[3] = "Angry John";
        fCritics[4] = "The Canterbury Singer";
        fCritics[5] = "Animal Avengers";
        fCritics[6] = "Movie Record";
        fCritics[7] = "A Classic Moron";
        fCritics[8] = "Jay Sherman";
        // Thirty slots hold 22 names, so indices 22 to 29 stay null.
        maxMovies = 30;
        fMovies = new string[maxMovies];
        fMovies[0] = "The lost goat";
        fMovies[1] = "Gone with the dog";
        fMovies[2] = "The cat's piano";
        fMovies[3] = "Cry me a river";
        fMovies[4] = "Bald and proud";
        fMovies[5] = "The redheads";
        fMovies[6] = "My zombie neighbour";
        fMovies[7] = "The lefties massacre 2";
        fMovies[8] = "Ackbar's Trap Trip";
        fMovies[9] = "Dr. Zaius Mussical Extravaganza";
        fMovies[10] = "Dude, where are my pants?";
        fMovies[11] = "The ballet brothers";
        fMovies[12] = "The purple tentacle revenge";
        fMovies[13] = "The fabulous mutant samurai frogs";
        fMovies[14] = "Hug group";
        fMovies[15] = "The square table";
        fMovies[16] = "They came from Uranus";
        fMovies[17] = "Aussie killer beasts";
        fMovies[18] = "The legend of zerda";
        fMovies[19] = "A clockwork banana";
        fMovies[20] = "Your mother ate my tarantula";
        fMovies[21] = "Zoo animals on wheels";
    }

    /// <summary>
    /// Gives an string of 5 different critics.
    /// </summary>
    /// <returns>The critics.</returns>
    public static string[] giveMedia()
    {
        // i is the result slot being filled, j scans earlier slots for a repeat, and o is the
        // drawn critic index.
        int i, j, o;
        bool found;
        string[] result = new string[5];
        // Each of the five slots is filled by rejection sampling: draw an index, skip nulls, and
        // redraw if the name matches one already chosen. With fewer than five usable names the
        // loop would not end.
        for (i = 0; i < 5; i++)
        {
            o = 0;
            found = false;
            while (!found)
            {
                // Random.Range with int bounds excludes the maximum, so o runs from 0 to
                // maxCritics − 1.
                o = Random.Range(0, maxCritics);
                if (fCritics[o] != null)
                {
                    found = true;
                    for (j = 0; j < i; j++)
                    {
                        // The repeat check compares earlier results with the upper-cased localized
                        // name from Ma.Gts.TheCritics at the same index, so Ma must already have
                        // been set by doMagic.
                        if (result[j] == Ma.Gts.TheCritics[o, Ma.Gc.Lang].ToUpper())
                        {
                            found = false;
                        }
                    }

                }
            }
            // The stored name is upper-cased to match the style of doMagic's output.
            result[i] = fCritics[o].ToUpper();
        }
        return result;
    }

    /// <summary>
    /// Gives a new but the same format string.
    /// </summary>
    /// <returns>The magic.</returns>
    /// <param name="theScript">The script that was used to make the movie.</param>
    /// <param name="theType">The result array type.</param>
    public static string doMagic(Script theScript, int theType, MainClass MA)
    {
        // Caches MA in the static field so getPhrase, and any later giveMedia call, can read the
        // language and the tables.
        Ma = MA;
        initArray();
        float values;
        string aux;

        // theType picks both the rating and the row group. Types 1 and 2 read the two actor
        // ratings with rows 0–3, and 3 reads resources with rows 4–7. Type 4 reads the final
        // rating with rows 8–11, and any other value reads the final rating with critic rows
        // 12–15.
        if (theType == 1)
        {//Actor 1
            values = theScript.sActor1Rating;
            // Every branch uses the same cut points: below 4 is awful, 4 up to below 6.5 is bad,
            // 6.5 up to below 9 is good, and 9 or more is awesome. For example, 6.5 fails the
            // first two tests and lands on row 2.
            if (values < 4f)
            {
                aux = getPhrase(0);
            }
            else if (values < 6.5f)
            {
                aux = getPhrase(1);
            }
            else if (values < 9f)
            {
                aux = getPhrase(2);
            }
            else
            {
                aux = getPhrase(3);
            }
        }
        else if (theType == 2)
        {//Actor 2
            values = theScript.sActor2Rating;
            if (values < 4f)
            {
                aux = getPhrase(0);
            }
            else if (values < 6.5f)
            {
                aux = getPhrase(1);
            }
            else if (values < 9f)
            {
                aux = getPhrase(2);
            }
            else
            {
                aux = getPhrase(3);
            }
        }
        else if (theType == 3)
        {//Resources
            // Same cut points shifted to the resources rows 4 to 7; a rating of 9.0 selects row 7.
            values = theScript.sResourcesRating;
            if (values < 4f)
            {
                aux = getPhrase(4);
            }
            else if (values < 6.5f)
            {
                aux = getPhrase(5);
            }
            else if (values < 9f)
            {
                aux = getPhrase(6);
            }
            else
            {
                aux = getPhrase(7);
            }
        }
        else if (theType == 4)
        {//Comparative(aux)
            // The comparison uses the overall rating, so a final rating of 3.2 draws from row 8,
            // the worst comparison lines.
            values = theScript.sFinalRating;
            if (values < 4f)
            {
                aux = getPhrase(8);
            }
            else if (values < 6.5f)
            {
                aux = getPhrase(9);
            }
            else if (values < 9f)
            {
                aux = getPhrase(10);
            }
            else
            {
                aux = getPhrase(11);
            }
            // The value from Ma.Mo.getFictionalMovies() is the first index into the localized
            // movie names. The name is wrapped in single quotes before it replaces %MOVIE%.
            aux = aux.Replace("%MOVIE%", "'" + Ma.Gts.TheMovieNames[Ma.Mo.getFictionalMovies(), Ma.Gc.Lang] + "'");
        }
        else
        {//Critics
            // Critic lines serve any theType outside 1 to 4, including 0 and negative values.
            values = theScript.sFinalRating;
            if (values < 4f)
            {
                aux = getPhrase(12);
            }
            else if (values < 6.5f)
            {
                aux = getPhrase(13);
            }
            else if (values < 9f)
            {
                aux = getPhrase(14);
            }
            else
            {
                aux = getPhrase(15);
            }
        }
        // Upper-casing comes last, so the inserted movie name is upper-cased too; the remaining
        // markers are already upper-case and pass through unchanged.
        return aux.ToUpper();
    }

    /// <summary>
    /// Gets the actor phrase at random from de array.
    /// </summary>
    /// <returns>The actor phrase.</returns>
    /// <param name="index">The row select from an array.</param>
    static string getPhrase(int index)
    {
        // Starts empty only for definite assignment; the loop always overwrites it before
        // returning.
        string aux = string.Empty;
        int i;
        bool found = false;
        // Redraws a column until the chosen localized cell is non-null. If a row has no non-null
        // cell below maxIndex for the current language, this loop does not end.
        while (!found)
        {
            // Columns 0 to maxIndex − 1 are equally likely, so each filled cell in a row has the
            // same chance, and rows with more filled cells need fewer redraws.
            i = Random.Range(0, maxIndex);
            // TheEstreno is indexed by row, column and Ma.Gc.Lang, so the same column can hold
            // different text per language.
            if (Ma.Gts.TheEstreno[index, i, Ma.Gc.Lang] != null)
            {
                aux = Ma.Gts.TheEstreno[index, i, Ma.Gc.Lang];
                found = true;
            }
        }
        return aux;
    }

    /// <summary>
    /// Does the sentence oneliners (See Scriptomatic).
    /// </summary>
    /// <returns>The mays.</returns>
    /// <param name="text">The text to make Oneliner.</param>
    static string doMays(string text)
    {
        // Capitalizes sentence starts. At index 0 and after each period, it upper-cases the first
        // character within five positions that is not a newline, space or period.
        int i;
        string aux;
        for (i = 0; i < text.Length; i++)
        {
            // A trigger happens at the start of the text and at each '.'. The inner window starts
            // at i itself, which is why '.' is in the skip list.
            if (text.Substring(i, 1) == "." || i == 0)
            {
                // Needs more than five characters from i onward. A period nearer the end, or text
                // of five characters or fewer, is left as is. For "hello. world" (12 characters),
                // i = 5 passes since 10 < 12.
                if (i + 5 < text.Length)
                {
                    int j;
                    // The window covers positions i to i + 4. In "hello. world" from i = 5, it
                    // skips '.' and ' ' and upper-cases 'w', giving "Hello. World" together with
                    // the 'H' from i = 0.
                    for (j = i; j < i + 5; j++)
                    {
                        aux = text.Substring(j, 1);
                        if (aux != "\n" && aux != " " && aux != ".")
                        {
                            // Rebuilds the string around the one upper-cased character; break then
                            // stops the window, so each trigger changes at most one letter.
                            text = text.Substring(0, j) + aux.ToUpper() + text.Substring(j + 1);
                            break;
                        }
                    }
                }
            }
        }
        return text;
    }
}
