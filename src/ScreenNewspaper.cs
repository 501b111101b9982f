/*
 * Shows a modal daily newspaper with the day number, a headline and body, weather icons, the
 * previous day's top audience and a tip that changes each day, all read from shared text tables.
 * The backgrounds are then resized to fit the laid-out text. Awake finds the child text meshes and
 * sprites by name and wraps each text in a TextSize used to fit it to a width, so it must run
 * before SetData. ShowScreen and HideScreen set the modal flags, block or free the hero and call
 * Ma.SetPause, and screenEnabled guards against repeated calls.
 */
using UnityEngine;

public class ScreenNewspaper : MonoBehaviour
{
    public MainClass Ma;

    private TextMesh audienceText;
    private TextMesh newsHeadline;
    private TextMesh newsBody;
    private TextMesh numText;
    private TextMesh newsTipBody;
    private TextSize TsB;
    private TextSize TsS;

    private SpriteRenderer wToday;
    private SpriteRenderer wTomorrow;

    private SpriteRenderer audienceBg;
    private SpriteRenderer newsBg;
    private ItemMouseOver wTodayIMO;
    private ItemMouseOver wTomorrowIMO;

    /// <summary>
    /// Starts true so that the HideScreen call from Start gets past its guard; ShowScreen only
    /// proceeds while this is false.
    /// </summary>
    public bool screenEnabled = true;

    private TextSize TSAudience;
    private TextSize TSHeadline;
    private TextSize TSBody;
    private TextSize TSTip;

    /// <summary>
    /// Headlines taller than 40 units have this amount taken off their height before the body is
    /// placed below them.
    /// </summary>
    private float newsAdjust = 20;
    private float newsAdjustSmall = 10; //In case headline takes only one line


    void Awake()
    {
        // Every rendered child goes to FloatLayout at order 41, and the text children are raised
        // to 42 so they draw over the background sprites.
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Renderer>() != null)
            {
                child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                child.GetComponent<Renderer>().sortingOrder = 41;

                if (child.name == "newsHeadline")
                {
                    newsHeadline = child.GetComponent<TextMesh>();
                    child.GetComponent<Renderer>().sortingOrder = 42;
                }
                else if (child.name == "newsBody")
                {
                    newsBody = child.GetComponent<TextMesh>();
                    child.GetComponent<Renderer>().sortingOrder = 42;
                } else if (child.name == "numText")
                {
                    numText = child.GetComponent<TextMesh>();
                    child.GetComponent<Renderer>().sortingOrder = 42;
                }
                else if (child.name == "newsBg")
                {
                    newsBg = child.GetComponent<SpriteRenderer>();
                }
                else if (child.name == "weatherToday")
                {
                    wToday = child.GetComponent<SpriteRenderer>();
                    wTodayIMO = child.GetComponent<ItemMouseOver>();
                }
                else if (child.name == "weatherTomorrow")
                {
                    wTomorrow = child.GetComponent<SpriteRenderer>();
                    wTomorrowIMO = child.GetComponent<ItemMouseOver>();
                }
                else if (child.name == "audienceText")
                {
                    audienceText = child.GetComponent<TextMesh>();
                    child.GetComponent<Renderer>().sortingOrder = 42;
                }
                else if (child.name == "audienceBg")
                {
                    audienceBg = child.GetComponent<SpriteRenderer>();
                }
                else if (child.name == "newsTipBody")
                {
                    newsTipBody = child.GetComponent<TextMesh>();
                }
            }//END if null        
        }//END For each child	

        // The wrappers are made after the loop because they need the text meshes it found.
        this.TSAudience = new TextSize(audienceText);
        this.TSHeadline = new TextSize(newsHeadline);
        this.TSBody = new TextSize(newsBody);
        this.TSTip = new TextSize(newsTipBody);

    }//END Awake

    void Start()
    {
        this.HideScreen();
    }//END Start


    private void SetData()
    {
        numText.text = Ma.Gts.TheTxt[253, Ma.Gc.Lang].Replace("%NUM%", Ma.Gt.tDay.ToString());

        string tto;

        // Headline priority: the day-1 intro with the hero's upper-cased name and max days, then
        // an active event, then an award day, otherwise both texts are blank.
        if (Ma.Gt.tDay == 1)
        {
            this.newsHeadline.text = Ma.Gts.TheTxt[255, Ma.Gc.Lang];
            tto = Ma.Gts.TheTxt[256, Ma.Gc.Lang].Replace("%NAME%", Ma.HeroScript.pName.ToUpper());
            tto = tto.Replace("%MAXDAYS%", Ma.Gc.MaxDaysTxt.ToString());
            this.newsBody.text = tto;
        }
        else if (Ma.Gc.ActEvent != null)
        {
            this.newsHeadline.text = Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId, 0, Ma.Gc.Lang].ToUpper();
            this.newsBody.text = Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId, 1, Ma.Gc.Lang].ToUpper();
        }
        else if (Ma.Aw.IsDayAward(Ma.Gt.tDay))
        {
            Award aT = Ma.Gc.Awards[Ma.Gt.tDay];
            this.newsHeadline.text = Ma.Gts.TheTxt[257, Ma.Gc.Lang].Replace("%PRIZE%", Ma.Aw.AwardNameFromStatus(aT.aStatus, Ma.Gc.Lang)).ToUpper();
            this.newsBody.text = Ma.Gts.TheTxt[258, Ma.Gc.Lang].Replace("%GENRE%", Ma.Gc.GenresGc[aT.aGenre]).ToUpper();
        }
        else
        {
            this.newsHeadline.text = this.newsBody.text = string.Empty;
        }

        // Texts are fitted to width before their rendered heights are read below.
        this.TSHeadline.FitToWidth(310);
        this.TSBody.FitToWidth(290);

        // Gap example: a 60-unit headline gives a 40-unit gap (60 - 20) and a 30-unit headline
        // gives 40 (30 + 10); the body is placed that far below the headline's y.
        float headlineY = this.newsHeadline.GetComponent<Renderer>().bounds.size.y;
        if (headlineY > 40)
        {
            headlineY -= this.newsAdjust;
        }
        else
        {
            headlineY += this.newsAdjustSmall;
        }

        float bodyY = this.newsBody.GetComponent<Renderer>().bounds.size.y;


        this.newsBody.transform.localPosition = new Vector3(this.newsBody.transform.localPosition.x, (this.newsHeadline.transform.localPosition.y - headlineY), 0);

        // The background is 290 wide and as tall as the gap plus the body plus 4, e.g. 40 + 80 + 4
        // = 124.
        this.newsBg.transform.localScale = new Vector3(290, headlineY + bodyY + 4, 1);

        // Weather and its graphs are indexed from 0, so tDay - 1 is today and tDay is tomorrow;
        // each description is the text at 295 plus that day's weather value.
        wToday.sprite = Ma.Wt.GetGraph(Ma.Gt.tDay - 1);
        wTomorrow.sprite = Ma.Wt.GetGraph(Ma.Gt.tDay);
        wTodayIMO.description = Ma.Gts.TheTxt[295 + Ma.Gc.Weather[Ma.Gt.tDay - 1], Ma.Gc.Lang];
        wTomorrowIMO.description = Ma.Gts.TheTxt[295 + Ma.Gc.Weather[Ma.Gt.tDay], Ma.Gc.Lang];

        if (Ma.Gt.tDay > 1)
        {
            int maxAudience = 0;
            int maxMovie = -1;
            int maxToday = 0;
            // The previous day as a 0-based index, e.g. day 5 reads index 3.
            int today = Ma.Gt.tDay - 2;

            // Scans indexes 0 to 2 of the second dimension and every block of the previous day for
            // the highest audience in element 0, where element 1 holds the movie id. The strict >
            // keeps the first of equal maxima.
            for (int i = 0; i <= 2; i++)
            {
                for (int j = 0; j < Ma.Gc.TotBlocks; j++)
                {
                    // When the previous day (today + 1 in 1-based numbering) was an award day, its
                    // award block is left out of the record.
                    if (Ma.Aw.IsDayAward(today + 1) && j == Ma.Gc.BlockAwards)
                    {
                        continue;
                    }

                    if (Ma.Gc.DayPlayerAudience[today, i, j, 0] > maxAudience)
                    {
                        maxAudience = Ma.Gc.DayPlayerAudience[today, i, j, 0];
                        maxMovie = Ma.Gc.DayPlayerAudience[today, i, j, 1];
                        maxToday = maxAudience;
                    }
                }//Channels
            }//Days

            // maxMovie stays -1 when every audience is 0; the day-1 audience text is shown then.
            if (maxMovie >= 0)
            {
                // Fills the movie's name, genre and rating, then the audience count formatted by
                // FormatGold.
                string aText = Ma.Gts.TheTxt[251, Ma.Gc.Lang].Replace("%MOVIE%", Ma.Gc.Movies[maxMovie].mName + " (" + Ma.Gc.GenresGc[Ma.Gc.Movies[maxMovie].mGenre] + " " + Ma.Gc.Movies[maxMovie].mRating + ")");
                aText = aText.Replace("%NUM%", Ma.FormatGold(maxToday));
                this.audienceText.text = aText.ToUpper();
            }
            else
            {
                this.audienceText.text = Ma.Gts.TheTxt[254, Ma.Gc.Lang].ToUpper();
            }

        }
        else
        {
            // Day 1 has no previous day, so the no-audience text is shown.
            this.audienceText.text = Ma.Gts.TheTxt[254, Ma.Gc.Lang].ToUpper();
        }
        this.TSAudience.FitToWidth(230);

        // Tips cycle by day, e.g. with 10 tips, day 12 shows tip 1.
        this.newsTipBody.text = Ma.Gts.TheTips[(Ma.Gt.tDay - 1) % Ma.Gts.MaxTips, Ma.Gc.Lang].ToUpper();
        this.TSTip.FitToWidth(210);
        // The audience background is 250 wide and 6 units shorter than the fitted audience text.
        this.audienceBg.transform.localScale = new Vector3(250, this.audienceText.GetComponent<Renderer>().bounds.size.y - 6, 1);

    }

    /// <summary>
    /// Activates the object before SetData fills and measures the texts, then calls SetPause.
    /// </summary>
    public void ShowScreen()
    {
        if (screenEnabled)
        {
            return;
        }
        Ma.HeroScript.pBlocked = true;
        Ma.HeroAnimator.SetInteger("Direction", 0);


        Ma.IsModalScreen = true;
        this.gameObject.SetActive(true);
        screenEnabled = true;
        Ma.ShowMask();

        SetData();
        Ma.SetPause(true, true, false);

    }//END ShowScreen

    /// <summary>
    /// Undoes ShowScreen: clears the flags and mask, deactivates the object, frees the hero and
    /// calls SetPause with all false.
    /// </summary>
    public void HideScreen()
    {
        if (!screenEnabled)
        {
            return;
        }
        screenEnabled = false;
        Ma.HideMask();
        Ma.IsModalScreen = false;
        this.gameObject.SetActive(false);
        if (Ma.HeroScript != null)
        {
            if (Ma.HeroScript.pBlocked) { Ma.HeroScript.pBlocked = false; }   
        }
        Ma.SetPause(false, false, false);
    }//END HideScreen


}//END ScreenNewspaper
