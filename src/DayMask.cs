/*
 * Shows a day card with the day number, a quoted title line and two attribution lines, taken from
 * a shuffled copy of the shared quote table. Awake finds the four TextMesh children by name and
 * sets their draw order. setText builds the shuffled copy on its first call, picks an entry from
 * the current day, stacks the texts downward from a height tied to the camera's orthographic size,
 * and starts the fade-in. removeText hides the texts again after a short wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;

public class DayMask : MonoBehaviour
{
    public MainClass Ma;

    TextMesh titTxt;
    TextMesh actorTxt;
    TextMesh moveyTxt;
    TextMesh dayTxt;

    Transform titT;
    Transform actorT;
    Transform movieT;
    Transform dayT;

    TextSize Ts;
    Renderer titTxtRenderer;

    /// <summary>
    /// Shuffled quotes indexed [entry, field, language]: field 0 is the title line, and fields 1
    /// and 2 are the lines shown in actorTxt and moveyTxt.
    /// </summary>
    public string[,,] ArrayQuotes;
    int maxLen;

    // Use this for initialization
    void Awake()
    {
        foreach (Transform T in gameObject.transform)
        {
            if (T.GetComponent<Renderer>() != null)
            {
                // Every child with a renderer is first put on FloatLayout at order 41, and the
                // DayMaskMask branch below then overrides this with its own layer and order.
                T.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                T.GetComponent<Renderer>().sortingOrder = 41;

                if (T.name == "titTxt")
                {
                    titTxtRenderer = T.GetComponent<Renderer>();
                    titTxt = titTxtRenderer.GetComponent<TextMesh>();
                    titT = T.transform;
                }
                else if (T.name == "actorTxt")
                {
                    actorTxt = T.GetComponent<TextMesh>();
                    actorT = T.transform;
                }
                else if (T.name == "moveyTxt")
                {
                    moveyTxt = T.GetComponent<TextMesh>();
                    movieT = T.transform;
                }
                else if (T.name == "dayTxt")
                {
                    dayTxt = T.GetComponent<TextMesh>();
                    dayT = T.transform;
                }
                else if (T.name == "DayMaskMask")
                {
                    T.GetComponent<Renderer>().sortingLayerName = "default";
                    T.GetComponent<Renderer>().sortingOrder = 9;

                }
            }
        }

        Ts = new TextSize(titTxt);
    }

    public void Reposition()
    {
        // The offset is measured from a reference orthographic size of 360. The move is relative
        // to the current position, so each call shifts the object again.
        float camDist = Camera.main.orthographicSize - 360;
        transform.position = new Vector3(transform.position.x, transform.position.y - 40 + camDist, transform.position.z);
    }

    void initArray()
    {
        // The count is the index of the first quote whose title in language 0 is null. For
        // example, entries 0 to 11 filled and 12 null give maxLen 12.
        for (int i = 0; i <= Ma.Gts.MaxQuotes; i++)
        {
            if (Ma.Gts.TheQuotes[i, 0, 0] == null)
            {
                maxLen = i;
                break;
            }
        }

        // Every language slice is filled below, so changing language after the first call still
        // finds quotes.
        ArrayQuotes = new string[maxLen, 3, Ma.Gts.MaxLangs];

        for (int i = 0; i < maxLen; i++)
        {
            int newR;
            bool IsEnd = false;
            while (!IsEnd)
            {
                // Retries random slots until it finds one still empty in the current language,
                // then copies every language of source quote i into that slot.
                newR = UnityEngine.Random.Range(0, maxLen);
                if (ArrayQuotes[newR, 0, Ma.Gc.Lang] == null)
                {
                    for (int l = 0; l < Ma.Gts.MaxLangs; l++)
                    {
                        ArrayQuotes[newR, 0, l] = Ma.Gts.TheQuotes[i, 0, l];
                        ArrayQuotes[newR, 1, l] = Ma.Gts.TheQuotes[i, 1, l];
                        ArrayQuotes[newR, 2, l] = Ma.Gts.TheQuotes[i, 2, l];
                    }
                    IsEnd = true;
                }
            }
        }
    }


    public void setText(bool dayChange)
    {
        if (maxLen == 0)
        {
            initArray();
        }

        if (maxLen == 0)
            return;

        int r;
        if (dayChange)
        {
            r = Ma.Gt.tDay + 1;
        }
        else
        {
            r = Ma.Gt.tDay;
        }

        int rText = r;
        // Wraps the day onto the quote list, while rText keeps the real day for the label. With
        // maxLen 10 and tDay 24 on a day change, r goes 25, 15, 5, and the label shows 25.
        while (r >= maxLen)
        {
            r = r - maxLen;
        }

        dayTxt.gameObject.SetActive(true);
        titTxt.gameObject.SetActive(true);
        actorTxt.gameObject.SetActive(true);
        moveyTxt.gameObject.SetActive(true);
        dayTxt.text = Ma.Gts.TheTxt[178, Ma.Gc.Lang].Replace("%NUM%", rText.ToString());
        titTxt.text = '"' + ArrayQuotes[r, 0, Ma.Gc.Lang].ToUpper() + '"';

        // Fitted before layout because the title's rendered height decides where the attribution
        // lines go below it.
        Ts.FitToWidth(720);

        if (r < 0) r = 0;
        // The title above was already set from the unchanged r, so when this entry has no
        // attribution, the title and the attribution come from different entries.
        if (ArrayQuotes[r, 1, Ma.Gc.Lang] == null)
        {
            r = 0;
        }
        actorTxt.text = ArrayQuotes[r, 1, Ma.Gc.Lang].ToUpper();
        moveyTxt.text = ArrayQuotes[r, 2, Ma.Gc.Lang].ToUpper();

        float camDist = Camera.main.orthographicSize - 360;
        float movieY;


        // Ceil then minus 0.5 lands each line on a half unit. At orthographic size 360 the day
        // line sits at 239.5 and the title at 189.5.
        dayT.position = new Vector3(dayT.position.x, Mathf.Ceil(240 + camDist) - 0.5f, dayT.position.z);
        titT.position = new Vector3(titT.position.x, Mathf.Ceil((dayT.position.y) - 50) - 0.5f, titT.position.z);

        movieY = (titT.position.y - titTxtRenderer.bounds.size.y) - 30;
        actorT.position = new Vector3(actorT.position.x, Mathf.Ceil(movieY + 20) - 0.5f, actorT.position.z);
        movieT.position = new Vector3(movieT.position.x, Mathf.Ceil(movieY) - 0.5f, movieT.position.z);

        dayTxt.color = titTxt.color = actorTxt.color = moveyTxt.color = new Color(0f, 0f, 0f, 0f);
        StartCoroutine("FadeInText");
    }

    IEnumerator FadeInText()
    {
        StartCoroutine(Ma.FadeInTxt(dayTxt, 0.5f, 0.6f, 0.85f, 0.05f, 1));
        StartCoroutine(Ma.FadeInTxt(titTxt, 1, 1, 1, 0.05f, 1));
        StartCoroutine(Ma.FadeInTxt(actorTxt, 0.6f, 0.6f, 0.6f, 0.05f, 1f));
        StartCoroutine(Ma.FadeInTxt(moveyTxt, 0.6f, 0.6f, 0.6f, 0.05f, 1f));
        yield return true;
    }

    public void removeText()
    {
        StartCoroutine("FadeOutText");
    }
    IEnumerator FadeOutText()
    {
        // Waits half of the last frame's duration, then deactivates the four texts without
        // changing their colour.
        yield return new WaitForSeconds(0.5f * Time.deltaTime);

        dayTxt.gameObject.SetActive(false);
        titTxt.gameObject.SetActive(false);
        actorTxt.gameObject.SetActive(false);
        moveyTxt.gameObject.SetActive(false);
        yield return false;
    }
}
