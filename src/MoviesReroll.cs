/*
 * A clickable reroll button that prices a reroll, shows that price, and on purchase pays it and
 * rebuilds the movie purchase list. SetText must run before a click, since the click charges the
 * cost it last computed.
 */
using UnityEngine;

public class MoviesReroll : MonoBehaviour {

    public MainClass Ma;
    int costReroll;
    TextMesh Text;
    SpriteRenderer Bg;
    Color cAct;

    void Awake()
    {
        foreach (Transform i in transform) //we search and order
        {
            // Text is drawn at order 24 above Bg at 23, and Bg's starting colour is kept so it can
            // be restored after hover.
            i.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
            if (i.name == "Text")
            {
                i.GetComponent<Renderer>().sortingOrder = 24;
                Text = i.GetComponent<TextMesh>();
            }
            else if (i.name == "Bg")
            {
                i.GetComponent<Renderer>().sortingOrder = 23;
                Bg = i.GetComponent<SpriteRenderer>();
                cAct = Bg.color;
            }
        }
    }
    public void SetText()
    {
        costReroll = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, Ma.HeroScript.pStatus, 10];
        // The percentage discount is rounded up: a base of 1000 with a bonus of 15 gives 1000 -
        // ceil(150) = 850.
        costReroll = costReroll - Mathf.CeilToInt(costReroll * 0.01f * Ma.Wo.GetBonusReroll(Ma.HeroScript.pInt));
        Text.text = Ma.Gts.TheTxt[216, Ma.Gc.Lang].Replace("%MONEY%", Ma.FormatGold(costReroll));
    }

    void OnMouseEnter()
    {
        Bg.color = Ma.Gc.Corange;
    }
    void OnMouseExit()
    {
        Bg.color = cAct;
    }
    void OnMouseDown()
    {
        if (Ma.HeroScript.modifyMoney(-costReroll,false))
        {
            Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 15, costReroll);
            Ma.La.RefreshMoney();
            // Clearing and then reinitialising the list forces a freshly rolled set of movies.
            Ma.S_Movies.arrMovies = null;
            Ma.S_Movies.initArrMovies();
            Ma.S_Movies.reversedNot = true;
            Ma.S_Movies.redoBuyMovies();
        }
        else
        {
            Ma.La.NoGold();
        }
    }
}
