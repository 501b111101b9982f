/*
 * Shows a small panel with the current tutorial's featured text and icon. ShowScreen fills it and
 * enables it. Update then sets its position from the camera size, using z -100 while any modal,
 * menu, day, tutorial, map or win/lose view is up and z -1 otherwise. Each move happens once per
 * change of that state.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class ScreenMiniTutorial : MonoBehaviour
{
    public MainClass Ma;
    
    public TextMesh textFeatured;
    private TextSize TSFeatured;
    /// <summary>
    /// False until ShowScreen; while false, Update leaves the position alone.
    /// </summary>
    private bool isEnabled;
    public SpriteRenderer iconFeatured;

    private float posX;
    private float posY;

    /// <summary>
    /// Each branch sets its own flag and clears the other, so the panel moves once per state change
    /// and not every frame. The flags survive hide and show, so after a re-show it moves only when
    /// the state differs from the last one handled.
    /// </summary>
    bool calcPos1, calcPos2;

    void Awake()
    {
        foreach (Transform item in transform)
        {
            if (item.GetComponent<Renderer>() != null)
            {
                // Children use order 90 and Bg 85, so the background sits behind the text and
                // icon.
                item.GetComponent<Renderer>().sortingOrder = 90;
                item.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
                if (item.name == "TxtFeatured")
                {
                    textFeatured = item.GetComponent<TextMesh>();
                    TSFeatured = new TextSize(textFeatured);
                }
                else if (item.name == "IconFeatured")
                    iconFeatured = item.GetComponent<SpriteRenderer>();
                else if (item.name == "Bg")
                    item.GetComponent<Renderer>().sortingOrder = 85;

            }
        }

        posX = transform.localPosition.x;
        CalcPosY();
    }

    void Start()
    {
        HideScreen();
    }

    void Update()
    {
        if (isEnabled == true)
        {
            if (Ma.IsModalScreen == true || Ma.IsMenu == true || Ma.IsDayScreen == true || Ma.IsTutorialScreen == true || Ma.ElevatorMapScript.MapEnabled == true || Ma.IsWinLoseScreen == true)
            {
                if (calcPos1 == false)
                {
                    calcPos1 = true;
                    calcPos2 = false;
                    CalcPosY();
                    transform.position = new Vector3(posX, posY, -100);
                }
            }
            else
            {
                if (calcPos2 == false)
                {
                    calcPos2 = true;
                    calcPos1 = false;
                    CalcPosY();
                    transform.position = new Vector3(posX, posY, -1);
                }
            }
        }
    }

    void CalcPosY()
    {    
        // An orthographic size of 360 gives 264; a size of 400 gives 264 + 80 = 344.
        posY = 264f + (Camera.main.orthographicSize - 360f) * 2f;
    }

    void SetTexts()
    {
        int tut;
        // A TutorialActive value of 3 selects index 2; values of 0 or less fall back to index 0.
        if (Ma.Gc.TutorialActive > 0)
        {
            tut = Ma.Gc.TutorialActive - 1;
        }
        else
        {
            tut = 0;
        }

        string featured = Ma.Gts.TheTutorials[tut, 4, Ma.Gc.Lang];
        // With pInt 2 the placeholder becomes 9.
        featured = featured.Replace("[%MANFLOOR%]", (Ma.HeroScript.pInt * 4 + 1).ToString());
        textFeatured.text = featured;
        TSFeatured.FitToWidth(290);

        // The icon uses the same tutorial index as the text.
        iconFeatured.sprite = Ma.S_Tutorial.GetSprite(tut);
    }
    public void ShowScreen(int num)
    {
        // The text is filled before the object becomes visible.
        SetTexts();
        gameObject.SetActive(true);
        isEnabled = true;
    }
    public void HideScreen()
    {      
        // Clearing isEnabled stops Update from repositioning the panel.
        isEnabled = false;     
        gameObject.SetActive(false);
    }
}
