/*
 * Loads every localized game string at startup into in-memory string tables, one column per
 * language, and hands them out through properties. Awake loads six bundled text resources and
 * allocates each table with maxLangs as its last dimension. It then fills theLangs and the id
 * prefixes in TranslationArrays and calls ParseLangs. ParseLangs first fills column 6 from
 * English, then parses columns 0 through 6, so a custom file overrides only the ids it contains.
 * ParseTranslationXML routes each line's value to a table by its id prefix, and FormatTxtInput
 * turns escapes and size attributes into display text that the getters read by Ma.Gc.Lang.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GeneralTexts : MonoBehaviour {
    /// <summary>
    /// Must be assigned before Awake runs, since Awake reads Ma.Gc for the theNews sizes and the
    /// custom translation folder.
    /// </summary>
    public MainClass Ma;

    // UI TEXTS
    private string TranslationCUSTOM = "Translation_custom.xml"; // custom translations
    /// <summary>
    /// Set by Resources.Load in Awake; the as-cast leaves a field null if the loaded asset is not a
    /// TextAsset.
    /// </summary>
    private TextAsset TranslationEN, TranslationES, TranslationDE, TranslationRU, TranslationFR, TranslationPT;
    /// <summary>
    /// Holds the id prefixes; each prefix's position must match the branch in ParseTranslationXML
    /// that writes its table, e.g. index 1 GameTips goes to TheTips.
    /// </summary>
    private string[] translationArrays;
    /// <summary>
    /// Two-dimensional tables are indexed [entry, language], with the language column from 0 to
    /// maxLangs-1.
    /// </summary>
    private string[,] theTxt, theTips, theMenuTxt, theCombatlogTxt;
    private string[,,] theQuotes;
	private string[,] theTalks, theHelp, theQuests, theQuestsSender, theUpgrades, theUpgradesMO, theMarketings, theMarketingsDesc,
    theEmails, theEmailsSubject;
    private string[,,] theFansOpinion, theProductEvents;
    private string[,] theMovieNames;
    private string[,,] theEstreno;
    private string[,] theCritics;
    private string[,,] theEvents;
    private string[,] theReporters;
    private string[,,] theTutorials;
    private string[,] typeWorker;
    private string[,,] desWorker;

    /// <summary>
    /// Row counts used when Awake allocates the tables; an id index equal to or above a count has
    /// no slot in its table.
    /// </summary>
    private int maxWords = 700;
    private int maxTips = 8;
    private int maxUpgrades = 20;
    private int maxQuotes = 50;
    private int maxMenu = 50;
    private int maxCombatlog = 30;
    private int maxTalks = 30;
    private int maxHelp = 10;
    private int maxQuests = 30;
    private int maxCritics = 14;
    private int maxEstrenos = 20;
    private int maxEvents = 11;
    private int maxEmails = 30;

    // SCRIPTS
    private string[,,] theNews;
    /// <summary>
    /// Indexed [12, 3, 10, language] and filled from ids with three numeric parts, such as
    /// ScriptTexts_2_1_4.
    /// </summary>
    private string[,,,] theSK;
	/// <summary>
	/// Script tables are indexed [first id number 0 to 11, entry, language].
	/// </summary>
	private string[,,] theChars, theBads, theBadPlans, theRelations, theInfo, theObjects, theVehicles, thePlaces, theSports;
    private int maxChars = 70;
    private int maxBads = 30;
    private int maxBadPlans = 30;
    private int maxRelations = 20;
    private int maxInfo = 20;
    private int maxObjects = 60;
    private int maxVehicles = 30;
    private int maxPlaces = 50;
    private int maxSports = 10;


    private string[] theLangs;
    /// <summary>
    /// Columns 0 to 5 are the bundled languages in theLangs order, and column 6 is the custom slot.
    /// </summary>
    private int maxLangs = 7; // max number of languages

    /// <summary>
    /// Fills one language column from one source text; lang picks both the source and the column,
    /// except -1, which reads English into column 6. For lang 6, if the custom file does not exist,
    /// docText keeps its English default, so column 6 is filled with English again. Any value not
    /// listed keeps English and writes to the column given.
    /// </summary>
    public void ParseTranslationXML(int lang) {
        string docText = TranslationEN.text;
        if(lang == 1)
            docText = TranslationES.text;
        else if (lang == 2)
            docText = TranslationDE.text;
        else if (lang == 3)
            docText = TranslationRU.text;
        else if (lang == 4)
            docText = TranslationFR.text;
        else if (lang == 5)
            docText = TranslationPT.text;
        else if (lang == 6) {
            // The path is the per-user data folder, then the folder name from Ma.Gc, then the
            // fixed custom file name.
            string folderTranslations = Application.persistentDataPath + "/" + Ma.Gc.FolderTranslations;
            string pathTranslationCustom = folderTranslations + "/" + TranslationCUSTOM;
            if (File.Exists(pathTranslationCustom)) {
                StreamReader reader = new StreamReader(pathTranslationCustom);
                docText = reader.ReadToEnd();
                reader.Close();
            }
        } else if (lang == -1) {
            docText = TranslationEN.text;
            // Redirecting -1 to column 6 seeds the custom column with English, so ids missing from
            // a custom file still show English after the later lang 6 pass.
            lang = 6;
        }

        // Each element must sit on one line, because matching is done line by line; attributes
        // split across lines are not found.
        string[] txtLines = docText.Split("\n"[0]);
        // The lazy groups capture up to the next double quote, so each attribute value is whatever
        // lies between its quotes.
        Regex regexId = new Regex("id=\"(.*?)\"");
        // A value ends at its first double quote, and XML escapes such as &amp; are not decoded.
        // Only a literal \n is turned into a line break, in FormatTxtInput.
        Regex regexVal = new Regex("value=\"(.*?)\"");
        // size is optional; when absent, the failed match's group value is an empty string, which
        // FormatTxtInput treats as no size.
        Regex regexSize = new Regex("size=\"(.*?)\"");
        for (int i = 0; i < txtLines.Length; i++) {
            Match matchId = regexId.Match(txtLines[i]);

            // Lines without an id, such as headers and closing tags, are skipped, as are id lines
            // without a value.
            if (matchId.Success) {
                Match matchVal = regexVal.Match(txtLines[i]);
                Match matchSize = regexSize.Match(txtLines[i]);

                if (matchVal.Success) {
                    // The first part of the id selects the table and each later part is an integer
                    // index: id="GameTips_3" writes TheTips[3, lang], and id="MovieQuotes_4_2"
                    // writes TheQuotes[4, 2, lang]. A prefix matching none of the branches is
                    // ignored, and a repeated id overwrites the earlier value. Index parts must be
                    // integers inside the table bounds, or int.Parse or the array write throws and
                    // the rest of the file is not parsed.
                    string[] gIdParts = matchId.Groups[1].Value.Split("_"[0]);
                    // Prefixes are compared by position in TranslationArrays, so a new table needs
                    // a prefix in Awake and a branch here with the same index.
                    if (gIdParts[0] == TranslationArrays[0])
                        TheTxt[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[1])
                        TheTips[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[2])
                        TheMenuTxt[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[3])
                        TheCombatlogTxt[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[4])
                        TheQuotes[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[5])
                        TheTalks[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[6])
                        TheHelp[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[7])
                        TheQuests[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[8])
                        TheQuestsSender[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[9])
                        TheUpgrades[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[10])
                        TheUpgradesMO[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[11])
                        TheMarketings[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[12])
                        TheMarketingsDesc[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[13])
                        theEmails[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[14])
                        theEmailsSubject[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[15])
                        TheFansOpinion[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[16])
                        TheProductEvents[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[17])
                        TheMovieNames[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[18])
                        TheEstreno[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[19])
                        TheCritics[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[20])
                        TheEvents[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[21])
                        TheReporters[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[22])
                        TheTutorials[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[23])
                        typeWorker[int.Parse(gIdParts[1]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[24])
                        desWorker[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[25])
                        TheSK[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), int.Parse(gIdParts[3]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[26])
                        TheChars[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[27])
                        TheBads[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[28])
                        TheBadPlans[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[29])
                        TheRelations[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[30])
                        TheInfo[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[31])
                        TheObjects[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[32])
                        TheVehicles[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[33])
                        ThePlaces[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                    else if (gIdParts[0] == TranslationArrays[34])
                        TheSports[int.Parse(gIdParts[1]), int.Parse(gIdParts[2]), lang] = FormatTxtInput(matchVal.Groups[1].Value, matchSize.Groups[1].Value);
                }
            }
        }
    }

    /// <summary>
    /// Literal backslash-n pairs become real line breaks. A size other than empty or "1" is read
    /// with either a comma or a dot as decimal separator, multiplied by 100, rounded up, and
    /// wrapped as a SIZE tag: size="0,75" becomes "0.75", then 75, then
    /// "&lt;SIZE=75&gt;text&lt;/SIZE&gt;". Because "1.0" is not the string "1", it yields
    /// &lt;SIZE=100&gt;.
    /// </summary>
    private string FormatTxtInput(string txt, string txtSize) {
        txt = txt.Replace(@"\n", "\n");
        if (txtSize != string.Empty &&  txtSize != "1") {
            txtSize = txtSize.Replace(",", ".");
            // InvariantCulture makes the parse independent of the device locale; a non-numeric
            // size makes float.Parse throw FormatException.
            float fTxtSize = float.Parse(txtSize, CultureInfo.InvariantCulture.NumberFormat);
            fTxtSize = fTxtSize * 100;
            int cTxtSize = Mathf.CeilToInt(fTxtSize);
            txt = "<SIZE=" + cTxtSize + ">" + txt + "</SIZE>";
        }
        return txt;
    }

    /// <summary>
    /// Parses every language once. The -1 pass must come first, writing English into column 6
    /// before the lang 6 pass applies the custom file on top.
    /// </summary>
    public void ParseLangs() {
        // parse 'normal' translation xmls
        ParseTranslationXML(-1);
        // MaxLangs is 7, so these passes cover columns 0 to 6.
        for (int c = 0; c < MaxLangs; c++) {
            ParseTranslationXML(c);
        }
    }

    /// <summary>
    /// unity init
    /// </summary>
    void Awake() {
        // Resources.Load paths are relative to a Resources folder and leave out the file
        // extension.
        TranslationEN = Resources.Load("translations/Texts_en") as TextAsset;
        TranslationES = Resources.Load("translations/Texts_es") as TextAsset;
        TranslationDE = Resources.Load("translations/Texts_de") as TextAsset;
        TranslationRU = Resources.Load("translations/Texts_ru") as TextAsset;
        TranslationFR = Resources.Load("translations/Texts_fr") as TextAsset;
        TranslationPT = Resources.Load("translations/Texts_pt") as TextAsset;

        // Each table's last dimension is maxLangs, matching the lang column the parser writes; the
        // other dimensions bound the indices an id may carry.
        TheTxt = new string[maxWords, maxLangs];
        TheTips = new string[maxTips, maxLangs];
        TheMenuTxt = new string[maxMenu, maxLangs];
        TheCombatlogTxt = new string[maxCombatlog, maxLangs];
        TheQuotes = new string[maxQuotes, 3, maxLangs];
        TheTalks = new string[maxTalks, maxLangs];
        TheHelp = new string[maxHelp, maxLangs];
        TheQuests = new string[maxQuests, maxLangs];
        TheQuestsSender = new string[maxQuests, maxLangs];
        TheUpgrades = new string[maxUpgrades, maxLangs];
        TheUpgradesMO = new string[maxUpgrades, maxLangs];
        TheMarketings = new string[5, maxLangs];
        TheMarketingsDesc = new string[1, maxLangs];
        // TheEmails and TheEmailsSubject have no setters, so these two are assigned through the
        // fields directly.
        theEmails = new string[maxEmails, maxLangs];
        theEmailsSubject = new string[maxEmails, maxLangs];
        theFansOpinion = new string[2, 10, maxLangs];
        theProductEvents = new string[40, 3, maxLangs];
        TheMovieNames = new string[170, maxLangs];
        theEstreno = new string[16, maxEstrenos, maxLangs];
        theCritics = new string[maxCritics, maxLangs];
        theEvents = new string[maxEvents, 8, maxLangs];
        TheReporters = new string[19, maxLangs];
        theTutorials = new string[20, 5, maxLangs];
        typeWorker = new string[10, maxLangs];
        desWorker = new string[10, 10, maxLangs];

        // Sized from Ma.Gc, so Ma must already be set when Awake runs.
        theNews = new string[Ma.Gc.MaxGenres, Ma.Gc.MaxNews, maxLangs];
        // The leading 12 matches the range of the first index in Script ids.
        theSK = new string[12, 3, 10, maxLangs];
        theChars = new string[12, maxChars, maxLangs];
        theBads = new string[12, maxBads, maxLangs];
        theBadPlans = new string[12, maxBadPlans, maxLangs];
        theRelations = new string[12, maxRelations, maxLangs];
        theInfo = new string[12, maxInfo, maxLangs];
        theObjects = new string[12, maxObjects, maxLangs];
        theVehicles = new string[12, maxVehicles, maxLangs];
        thePlaces = new string[12, maxPlaces, maxLangs];
        theSports = new string[12, maxSports, maxLangs];

        // Display names, one per language column in column order.
        this.theLangs = new string[maxLangs];
        this.theLangs[0] = "English";
        this.theLangs[1] = "Español";
        this.theLangs[2] = "Deutsch";
        this.theLangs[3] = "русский";
        this.theLangs[4] = "Français";
        this.theLangs[5] = "Português";
        this.theLangs[6] = "Custom";

        // Each prefix is compared exactly and case-sensitively with the part of an id before its
        // first underscore.
        TranslationArrays = new string[40];
        TranslationArrays[0] = "GlobalTexts"; 
        TranslationArrays[1] = "GameTips"; 
        TranslationArrays[2] = "GameMenu";
        TranslationArrays[3] = "GameLog";
        TranslationArrays[4] = "MovieQuotes";
        TranslationArrays[5] = "NPCTalks"; 
        TranslationArrays[6] = "Help"; 
        TranslationArrays[7] = "DailyQuests"; 
        TranslationArrays[8] = "DailyQuestsNPC"; 
        TranslationArrays[9] = "Upgrades"; 
        TranslationArrays[10] = "UpgradesDescription"; 
        TranslationArrays[11] = "Marketing"; 
        TranslationArrays[12] = "MarketingDescription"; 
        TranslationArrays[13] = "Emails"; 
        TranslationArrays[14] = "EmailsSubject"; 
        TranslationArrays[15] = "FansOpinion";
        TranslationArrays[16] = "ProductionEvents"; 
        TranslationArrays[17] = "FakeMovieNames"; 
        TranslationArrays[18] = "MoviePremiere"; 
        TranslationArrays[19] = "MovieCritics"; 
        TranslationArrays[20] = "LiveEvents"; 
        TranslationArrays[21] = "Reporters"; 
        TranslationArrays[22] = "GameTutorials";
        TranslationArrays[23] = "Workers";
        TranslationArrays[24] = "WorkersDescription";
        TranslationArrays[25] = "ScriptTexts";
        TranslationArrays[26] = "ScriptChars";
        TranslationArrays[27] = "ScriptBads";
        TranslationArrays[28] = "ScriptBadplans";
        TranslationArrays[29] = "ScriptRelations";
        TranslationArrays[30] = "ScriptInfo";
        TranslationArrays[31] = "ScriptObjects";
        TranslationArrays[32] = "ScriptVehicles";
        TranslationArrays[33] = "ScriptPlaces";
        TranslationArrays[34] = "ScriptSports";

        // Parsing runs last, after the tables and prefixes it writes through exist.
        ParseLangs();
    }

	// GETTERS
    public string Text4Audience(int audience) {
        // Audience values 0 to 7 map to TheTxt rows 53 to 60 in the current language, so audience
        // 2 reads row 55; any other value returns an empty string.
        if (audience < 8 && audience > -1)
            return TheTxt[53 + audience, Ma.Gc.Lang];
        else
            return string.Empty;
    }
    /// <summary>
    /// Copies genre names from TheTxt rows starting at 61 into Ma.Gc.GenresGc, always from column 0
    /// and lowercased, so the stored values do not change with the chosen language. Each of those
    /// English rows must be filled, since calling ToLower on a null entry throws.
    /// </summary>
    public void NormalizeTextVariables() {
        for (int n = 0; n < Ma.Gc.MaxGenres; n++) {
            Ma.Gc.GenresGc[n] = theTxt[61 + n, 0].ToLower();
        }
    }
    #region getters and setters
    /// <summary>
    /// The properties return the arrays themselves, so writing into one changes the shared table
    /// for every caller.
    /// </summary>
    public string[,] TheTxt {
        get { return theTxt; }
        set { theTxt = value; }
    }
    public string[,] TheTips {
        get { return theTips; }
        set { theTips = value; }
    }
    public string[,] TheMenuTxt {
        get { return theMenuTxt; }
        set { theMenuTxt = value; }
    }
    public string[,,] TheQuotes {
        get { return theQuotes; }
        set { theQuotes = value; }
    }
    public string[,,] TheNews {
        get { return theNews; }
        set { theNews = value; }
    }
    public string[,] TheCombatlogTxt {
        get { return theCombatlogTxt; }
        set { theCombatlogTxt = value; }
    }
    public string[,] TheTalks {
        get { return theTalks; }
        set { theTalks = value; }
    }
    public string[,] TheHelp {
        get { return theHelp; }
        set { theHelp = value; }
    }
    public string[,] TheMovieNames {
        get { return theMovieNames; }
        set { theMovieNames = value; }
    }
    public string[,] TheQuests {
        get { return theQuests; }
        set { theQuests = value; }
    }
    public string[,] TheReporters {
        get { return theReporters; }
        set { theReporters = value; }
    }
    public string[,] TheQuestsSender {
        get { return theQuestsSender; }
        set { theQuestsSender = value; }
    }
    public string[,] TheUpgrades {
        get { return theUpgrades; }
        set { theUpgrades = value; }
    }
    public string[,] TheMarketings {
        get { return theMarketings; }
        set { theMarketings = value; }
    }
    public string[,] TheMarketingsDesc {
        get { return theMarketingsDesc; }
        set { theMarketingsDesc = value; }
    }
    public string[,] TheUpgradesMO {
        get { return theUpgradesMO; }
        set { theUpgradesMO = value; }
    }
    public string[,] TheEmails {
        get { return theEmails; }
    }
    public string[,] TheEmailsSubject {
        get { return theEmailsSubject; }
    }
    public string[,,] TheFansOpinion {
        get { return theFansOpinion; }
    }
    public string[,,] TheEvents {
        get { return theEvents; }
    }
    public string[,,] TheProductEvents {
        get { return theProductEvents; }
    }
    public string[,,] TheEstreno {
        get { return theEstreno; }
    }
    public string[,,] TheTutorials {
        get { return theTutorials; }
    }
    public string[,] TheCritics {
        get { return theCritics; }
    }
    public string[,] TypeWorker {
        get { return typeWorker; }
        set { typeWorker = value; }
    }
    public string[,,] DesWorker {
        get { return desWorker; }
        set { desWorker = value; }
    }
    /// <summary>
    /// Setting MaxQuotes does not resize TheQuotes, which Awake has already allocated with the
    /// earlier count.
    /// </summary>
    public int MaxQuotes {
        get { return maxQuotes; }
        set { maxQuotes = value; }
    }
    public int MaxEstrenos {
        get { return maxEstrenos; }
    }
    public int MaxCritics {
        get { return maxCritics; }
    }
    public string[,,] TheChars {
        get { return theChars; }
    }
    public string[,,] TheBads {
        get { return theBads; }
    }
    public string[,,] TheBadPlans {
        get { return theBadPlans; }
    }
    public string[,,] TheRelations {
        get { return theRelations; }
    }
    public string[,,] TheInfo {
        get { return theInfo; }
    }
    public string[,,] TheObjects {
        get { return theObjects; }
    }
    public string[,,] TheVehicles {
        get { return theVehicles; }
    }
    public string[,,] ThePlaces {
        get { return thePlaces; }
    }
    public string[,,] TheSports {
        get { return theSports; }
    }
    public string[,,,] TheSK {
        get { return theSK; }
    }
    public string[] TheLangs {
        get { return theLangs; }
    }
    public int MaxChars {
        get { return maxChars; }
    }
    public int MaxBads {
        get { return maxBads; }
    }
    public int MaxBadPlans {
        get { return maxBadPlans; }
    }
    public int MaxRelations {
        get { return maxRelations; }
    }
    public int MaxInfo {
        get { return maxInfo; }
    }
    public int MaxObjects {
        get { return maxObjects; }
    }
    public int MaxVehicles {
        get { return maxVehicles; }
    }
    public int MaxPlaces {
        get { return maxPlaces; }
    }
    public int MaxSports {
        get { return maxSports; }
    }
    public int MaxTips {
        get { return maxTips; }
    }
    /// <summary>
    /// Column count of every table and the loop bound in ParseLangs.
    /// </summary>
    public int MaxLangs {
        get { return maxLangs; }
    }
    public string[] TranslationArrays {
        get { return translationArrays; }
        set { translationArrays = value; }
    }

    /// <summary>
    /// Reads the same genre rows as NormalizeTextVariables, but in the current language and
    /// uppercased; genre 0 reads row 61.
    /// </summary>
    public string GetGenreTxt(int genre) {
        return TheTxt[61 + genre, Ma.Gc.Lang].ToUpper();
    }
    #endregion
}
