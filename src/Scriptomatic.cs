/*
 * Generates the text of a new movie script for a genre, optionally continuing an earlier movie.
 * doMagic picks an era, either the sequel's or a random one allowed by GenreVSEra, and joins three
 * randomly chosen story parts from Ma.Gts.TheSK. It then fills the %...% markers with distinct
 * random era-specific entries from the localized tables, adding articles through insertAAN and
 * insertTHE. doMays capitalizes sentence starts, and a tagged addendum records the era and role
 * indices. Ma is found lazily and GenreVSEra is built on first use, so both public entry points
 * call initMa and check init before reading them.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Scriptomatic. Makes a script for a new movie.
/// </summary>
public static class Scriptomatic
{

    /// <summary>
    /// Forces the era table to be rebuilt; doMagic and CharByRole build it themselves on first use
    /// if this was not called.
    /// </summary>
    public static void startScriptomaticAux()
    {
        initArray();
    }

    #region Eras Control

    /// <summary>
    /// Max number of eras.
    /// </summary>
    private const int maxEras = 9;

    /// <summary>
    /// The array when 0..maxEra are eras of the movies
    /// </summary>
    private static int[] theEra;

    /// <summary>
    /// <c>GenreVSEra</c>if true it means this era can show this genre
    /// </summary>
    static bool[,] GenreVSEra;

    /// <summary>
    /// The initilize flag
    /// </summary>
    static bool init;

    /// <summary>
    /// the ma.
    /// </summary>
    private static MainClass Ma;

    /// <summary>
    /// <c>initArray</c> Method that init the array controlling
    /// genres vs eras.
    /// </summary>
    private static void initArray()
    {
        // Builds a 12 by maxEras table in which genre rows 0 to 11 each get exactly one true era.
        // The era search in doMagic therefore always ends for those genres, while a genre of 12 or
        // more throws IndexOutOfRangeException.
        int i;
        GenreVSEra = new bool[12, maxEras];
        // Clears every cell first, so a rebuild always starts from all false.
        for (i = 0; i < 12; i++)
        {
            for (int j = 0; j < maxEras; j++)
            {
                GenreVSEra[i, j] = false;
            }
        }
        // One era per genre: genres 0, 8, 9 and 10 map to era 0, genres 1 and 11 to era 6, and
        // each remaining genre to its own era.
        GenreVSEra[0, 0] = true;
        GenreVSEra[1, 6] = true;
        GenreVSEra[2, 1] = true;
        GenreVSEra[3, 7] = true;
        GenreVSEra[4, 3] = true;
        GenreVSEra[5, 4] = true;
        GenreVSEra[6, 8] = true;
        GenreVSEra[7, 2] = true;
        GenreVSEra[8, 0] = true;
        GenreVSEra[9, 0] = true;
        GenreVSEra[10, 0] = true;
        GenreVSEra[11, 6] = true;

        // Set last so callers skip initArray afterwards; the table is then rebuilt only through
        // startScriptomaticAux.
        init = true;
    }

    /// <summary>
    /// Inits the ma.
    /// </summary>
    private static void initMa()
    {
        // Looks up the "_Main" scene object once and caches its MainClass for every static method
        // here.
        if (Ma == null)
        {
            Ma = GameObject.Find("_Main").GetComponent<MainClass>();
        }
    }

    #endregion

    #region The Script

    /// <summary>
    /// Script Generator, given a genre and
    /// possible sequel it creates internally
    /// a script and give it as a string.
    /// </summary>
    /// <returns>
    /// The magic.
    /// </returns>
    /// <param name="theGenre">
    /// The genre.
    /// </param>
    /// <param name="idPreSequel">
    /// Index of the movie this one is a sequel of, or -1.
    /// </param>
    public static string doMagic(int theGenre, int idPreSequel)
    {
        // Stays null unless idPreSequel is 0 or greater, in which case Ma.Gc.Movies must hold that
        // index.
        Movie PreSequel = null;
        initMa();
        // initMa must run first, because the sequel lookup and every table below go through Ma.
        if (!init)
            initArray();
        if (idPreSequel > -1)
        {
            PreSequel = Ma.Gc.Movies[idPreSequel];
        }

        // z and i default to 1 and 0; when the era has characters, they end up holding the two
        // role indices written into the addendum. x is the working role index.
        int era, i = 0, z = 1, x = -1;
        string ttm, a, b, c, d, e, f, g, h, i2, j, k, l, m, n, o, p, q, r;
        bool found;
        string res = string.Empty;
        //Validate era
        if (PreSequel != null)
        {
            // A sequel keeps its predecessor's era, so the role indices it reuses below point into
            // the same character table.
            era = PreSequel.sEra;
        }
        else
        {
            // A genre with no story text in the current language gets era 0 without consulting
            // GenreVSEra.
            if (Ma.Gts.TheSK[theGenre, 0, 0, Ma.Gc.Lang] == null)
            {
                era = 0;
            }
            else
            {

                found = false;
                while (!found)
                {
                    // Draws eras 0 to 8 until the allowed one is hit. Since each genre row has a
                    // single true cell, this takes about nine tries on average.
                    i = Random.Range(0, maxEras);
                    if (GenreVSEra[theGenre, i])
                    { //Era found for this genre
                        found = true;
                    }
                }
                era = i;
            }
        }

        // Generate Timeline
        int tyr, tys, tyw;
        // Each of the three story parts is one of five variants, 0 to 4, drawn independently. For
        // example, tyr = 3, tys = 0 and tyw = 4 join variant 3 of part 0, variant 0 of part 1 and
        // variant 4 of part 2, separated by blank lines.
        tyr = Random.Range(0, 5);
        ttm = Ma.Gts.TheSK[theGenre, 0, tyr, Ma.Gc.Lang];
        tys = Random.Range(0, 5);
        ttm += "\n\n" + Ma.Gts.TheSK[theGenre, 1, tys, Ma.Gc.Lang];
        tyw = Random.Range(0, 5);
        ttm += "\n\n" + Ma.Gts.TheSK[theGenre, 2, tyw, Ma.Gc.Lang];
        // When the genre has no text, everything built so far is replaced by a not-available
        // message, and the end marker is still appended.
        if (Ma.Gts.TheSK[theGenre, 0, 0, Ma.Gc.Lang] == null)
        {
            ttm = "\n<NOT AVAILABLE ON THIS VERSION>";
        }
        ttm += "\n\n- THE END -";
        // Every replacement below works on res, which from here holds the story with its markers.
        res = ttm;

        //Character select
        if (Ma.Gts.TheChars[era, 0, Ma.Gc.Lang] != null)
        {
            if (PreSequel != null)
            {
                // A sequel reuses both role indices from the earlier movie instead of drawing new
                // ones.
                x = PreSequel.sRole1;
            }
            else
            {
                found = false;
                int y = 0;
                while (!found)
                {
                    // Draws from 0 to MaxChars − 1 until a non-null character name is hit.
                    y = Random.Range(0, Ma.Gts.MaxChars);
                    if (Ma.Gts.TheChars[era, y, Ma.Gc.Lang] != null)
                    {
                        found = true;
                    }
                }
                x = y;
            }
            a = Ma.Gts.TheChars[era, x, Ma.Gc.Lang];
            // The % forms take an indefinite article and the %T forms a definite one. Marker names
            // differ right after their stem, as in %CHAR% against %CHAR_RELATION% or %TCHAR%, so
            // replacing one never rewrites part of another.
            res = res.Replace("%CHAR%", insertAAN(a, 0));
            res = res.Replace("%TCHAR%", insertTHE(a, 0));
            // z keeps the first role index, because x is reused for the second role.
            z = x;
            if (PreSequel != null)
            {
                x = PreSequel.sRole2;
            }
            else
            {
                found = false;
                int y = 0;
                while (!found)
                {
                    y = Random.Range(0, Ma.Gts.MaxChars);
                    // The second role must differ from the first by text, not only by index. An
                    // era with a single distinct character name would keep this loop running.
                    if (Ma.Gts.TheChars[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheChars[era, y, Ma.Gc.Lang] != a)
                    {
                        found = true;
                    }
                }
                x = y;
            }
            b = Ma.Gts.TheChars[era, x, Ma.Gc.Lang];
            res = res.Replace("%SEP%", insertAAN(b, 0));
            res = res.Replace("%TSEP%", insertTHE(b, 0));
            // i takes the second role index; until here it may still hold the era drawn above.
            i = x;
        }

        //Bads select
        if (Ma.Gts.TheBads[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxBads);
                if (Ma.Gts.TheBads[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            // Two villains are drawn, and the second must differ by text from the first.
            c = Ma.Gts.TheBads[era, y, Ma.Gc.Lang];
            res = res.Replace("%BADS%", insertAAN(c, 0));
            res = res.Replace("%TBADS%", insertTHE(c, 0));
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxBads);
                if (Ma.Gts.TheBads[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheBads[era, y, Ma.Gc.Lang] != c)
                {
                    found = true;
                }
            }
            d = Ma.Gts.TheBads[era, y, Ma.Gc.Lang];
            res = res.Replace("%BADS2%", insertAAN(d, 0));
            res = res.Replace("%TBADS2%", insertTHE(d, 0));
        }

        //Bad Plans select
        if (Ma.Gts.TheBadPlans[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxBadPlans);
                if (Ma.Gts.TheBadPlans[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            e = Ma.Gts.TheBadPlans[era, y, Ma.Gc.Lang];
            // Plans are inserted bare, without an article.
            res = res.Replace("%BAD_PLAN%", e);
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxBadPlans);
                if (Ma.Gts.TheBadPlans[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheBadPlans[era, y, Ma.Gc.Lang] != e)
                {
                    found = true;
                }
            }
            f = Ma.Gts.TheBadPlans[era, y, Ma.Gc.Lang];
            res = res.Replace("%BAD_PLAN2%", f);
        }

        //Relations
        if (Ma.Gts.TheRelations[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxRelations);
                if (Ma.Gts.TheRelations[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            g = Ma.Gts.TheRelations[era, y, Ma.Gc.Lang];
            res = res.Replace("%CHAR_RELATION%", g);
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxRelations);
                if (Ma.Gts.TheRelations[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheRelations[era, y, Ma.Gc.Lang] != g)
                {
                    found = true;
                }
            }
            h = Ma.Gts.TheRelations[era, y, Ma.Gc.Lang];
            res = res.Replace("%CHAR_RELATION2%", h);
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxRelations);
                // The third relation must differ from both earlier ones, so the era needs at least
                // three distinct relation entries.
                if (Ma.Gts.TheRelations[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheRelations[era, y, Ma.Gc.Lang] != g && Ma.Gts.TheRelations[era, y, Ma.Gc.Lang] != h)
                {
                    found = true;
                }
            }
            i2 = Ma.Gts.TheRelations[era, y, Ma.Gc.Lang];
            res = res.Replace("%CHAR_RELATION3%", i2);
        }

        //Info
        if (Ma.Gts.TheInfo[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxInfo);
                if (Ma.Gts.TheInfo[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            j = Ma.Gts.TheInfo[era, y, Ma.Gc.Lang];
            res = res.Replace("%INFO%", j);
        }

        //Objects
        if (Ma.Gts.TheObjects[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxObjects);
                if (Ma.Gts.TheObjects[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            k = Ma.Gts.TheObjects[era, y, Ma.Gc.Lang];
            // special 1 marks objects, which in Spanish take an article chosen from the word's
            // last letter.
            res = res.Replace("%OBJECT%", insertAAN(k, 1));
            res = res.Replace("%TOBJECT%", insertTHE(k, 1));
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxObjects);
                if (Ma.Gts.TheObjects[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheObjects[era, y, Ma.Gc.Lang] != k)
                {
                    found = true;
                }
            }
            l = Ma.Gts.TheObjects[era, y, Ma.Gc.Lang];
            res = res.Replace("%OBJECT2%", insertAAN(l, 1));
            res = res.Replace("%TOBJECT2%", insertTHE(l, 1));
        }

        //Vehicles
        if (Ma.Gts.TheVehicles[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxVehicles);
                if (Ma.Gts.TheVehicles[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            m = Ma.Gts.TheVehicles[era, y, Ma.Gc.Lang];
            // Vehicles, places, relations, info and sports are inserted without articles.
            res = res.Replace("%VEHICLE%", m);
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxVehicles);
                if (Ma.Gts.TheVehicles[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheVehicles[era, y, Ma.Gc.Lang] != m)
                {
                    found = true;
                }
            }
            n = Ma.Gts.TheVehicles[era, y, Ma.Gc.Lang];
            res = res.Replace("%VEHICLE2%", n);
        }

        //Places
        if (Ma.Gts.ThePlaces[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxPlaces);
                if (Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            o = Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang];
            res = res.Replace("%PLACE%", o);
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxPlaces);
                if (Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang] != null && Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang] != o)
                {
                    found = true;
                }
            }
            p = Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang];
            res = res.Replace("%PLACE2%", p);
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxPlaces);
                if (Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang] != null && Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang] != o && Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang] != p)
                {
                    found = true;
                }
            }
            q = Ma.Gts.ThePlaces[era, y, Ma.Gc.Lang];
            res = res.Replace("%PLACE3%", q);
        }
        // Logs the chosen era only when debug mode is on.
        if (Ma.DebugMode)
        {
            Debug.Log("era->" + era);
        }

        //Sports
        if (Ma.Gts.TheSports[era, 0, Ma.Gc.Lang] != null)
        {
            found = false;
            int y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxSports);
                if (Ma.Gts.TheSports[era, y, Ma.Gc.Lang] != null)
                {
                    found = true;
                }
            }
            r = Ma.Gts.TheSports[era, y, Ma.Gc.Lang];
            res = res.Replace("%SPORT%", r);
            found = false;
            y = 0;
            while (!found)
            {
                y = Random.Range(0, Ma.Gts.MaxSports);
                if (Ma.Gts.TheSports[era, y, Ma.Gc.Lang] != null && Ma.Gts.TheSports[era, y, Ma.Gc.Lang] != r)
                {
                    found = true;
                }
            }
            // r is reused; %SPORT% was already replaced, so overwriting r does not affect it.
            r = Ma.Gts.TheSports[era, y, Ma.Gc.Lang];
            res = res.Replace("%SPORT2%", r);
        }

        // Capitalization runs before the addendum is appended, so only the story text is scanned.
        res = doMays(res);
        // For example, era 3 with roles 5 and 2 appends
        // "[ADDENDUM][ERA]3[ERA][ROLE1]5[ROLE1][ROLE2]2[ROLE2][ADDENDUM]", with each value between
        // a pair of identical tags.
        res = res + "[ADDENDUM][ERA]" + era + "[ERA][ROLE1]" + z + "[ROLE1][ROLE2]" + i + "[ROLE2][ADDENDUM]";
        return res;
    }

    /// <summary>
    /// Does the sentence oneliners.
    /// </summary>
    /// <returns>
    /// The mays.
    /// </returns>
    /// <param name='text'>
    /// The text to make Oneliner.
    /// </param>
    static string doMays(string text)
    {
        // Upper-cases the first character that is not a newline, space or period within five
        // positions of the text start and of each period.
        int i;
        string aux;
        for (i = 0; i < text.Length; i++)
        {
            if (text.Substring(i, 1) == "." || i == 0)
            {
                // A trigger with five or fewer characters left is skipped, so a text such as "ok."
                // stays unchanged.
                if (i + 5 < text.Length)
                {
                    int j;
                    for (j = i; j < i + 5; j++)
                    {
                        aux = text.Substring(j, 1);
                        if (aux != "\n" && aux != " " && aux != ".")
                        {
                            // Replaces one character and breaks, so each trigger changes at most
                            // one letter.
                            text = text.Substring(0, j) + aux.ToUpper() + text.Substring(j + 1);
                            break;
                        }
                    }
                }
            }
        }
        return text;
    }

    #endregion

    #region AAN_THE

    /// <summary>
    /// <c>insertTHE</c> Makes the sentence English-Spanish compatible
    /// </summary>
    /// <returns>
    /// The String with the article.
    /// </returns>
    /// <param name='str'>
    /// The String itself.
    /// </param>
    static string insertTHE(string str, int special)
    {
        // Lang 0 is English and always takes "the "; Lang 1 is Spanish; any other language returns
        // the word unchanged.
        if (Ma.Gc.Lang == 0)
        {//English
            return "the " + str;
        }
        else if (Ma.Gc.Lang == 1)
        {//Spanish
            // Only objects pick gender from the last letter: a word ending in lowercase 'a' gets
            // "la ", everything else gets "el ". An empty word throws here.
            if (special == 1)
            {//objeto
                if (str[str.Length - 1].ToString() == "a")
                {
                    return "la " + str;
                }
                else
                {
                    return "el " + str;
                }
            }
            else
            {
                // Characters and villains always take the masculine article.
                return "el " + str;
            }

        }
        else
        {
            return str;
        }
    }

    /// <summary>
    /// <c>insertAAN</c> Makes the sentence English-Spanish compatible
    /// </summary>
    /// <returns>
    /// The String with the article.
    /// </returns>
    /// <param name='str'>
    /// String itself.
    /// </param>
    static string insertAAN(string str, int special)
    {
        if (Ma.Gc.Lang == 0)
        {//English
            // Only the first character is tested, so "apple" becomes "an apple" and "sword"
            // becomes "a sword"; an empty string throws IndexOutOfRangeException.
            if (isVocal(str[0].ToString()))
            {
                return "an " + str;
            }
            else
            {
                return "a " + str;
            }
        }
        else if (Ma.Gc.Lang == 1)
        {//Spanish
            if (special == 1)
            {//objeto
                // Same last-letter rule as insertTHE, choosing "una " or "un ".
                if (str[str.Length - 1].ToString() == "a")
                {
                    return "una " + str;
                }
                else
                {
                    return "un " + str;
                }
            }
            else
            {
                return "un " + str;
            }
        }
        else
        {
            return str;
        }
    }

    /// <summary>
    /// <c>isVocal</c> Checks whether the string is a vowel.
    /// </summary>
    /// <returns>
    /// The vocal.
    /// </returns>
    /// <param name='xx'>
    /// The string
    /// </param>
    static bool isVocal(string xx)
    {
        // Lower-cases first so 'E' and 'e' both count; only the five plain vowels match, so
        // accented letters return false.
        string aux = xx.ToLower();
        if (aux == "a" || aux == "e" || aux == "i" || aux == "o" || aux == "u")
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region CharByRole

    /// <summary>
    /// <c>CharByRole</c> Given a role and movie era,
    /// returns the corresponding char
    /// </summary>
    /// <param name="era">
    /// era.
    /// </param>
    /// <param name="role">
    /// role.
    /// </param>
    /// <returns>
    /// The by role.
    /// </returns>
    public static string CharByRole(int era, int role)
    {
        // Needs Ma and the era table just as doMagic does.
        initMa();
        if (!init)
            initArray();
        int Lang = Ma.Gc.Lang;
        // A negative role or era returns an empty string before any table access.
        if (role < 0 || era < 0)
        {
            return string.Empty;
        }
        // Returns null when the slot has no name for the current language; indices past the table
        // bounds throw.
        return Ma.Gts.TheChars[era, role, Lang];
    }

    #endregion
}
