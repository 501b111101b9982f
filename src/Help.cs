/*
 * Builds a hover tooltip out of this object's own TextMesh label and its two children, Bg and
 * Text. Awake sets the sorting layer and order on all three. On the first Update in which Ma is
 * set, the label text and the help entry at index are written in, and the background is sized
 * once. After that, OnMouseOver and OnMouseExit only show and hide the ready-made panel.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
    public MainClass Ma;
    SpriteRenderer Bg;
    TextMesh Text;
    TextSize Ts;
    TextMesh THelp;
    public float TSize;
    bool helpActive;
    bool helpDim;
    Vector3 oriPos;
    public int index;
    public float offsetW;

    Renderer TextRenderer;
    TextMesh TM;
    void Awake()
    {
        TM = this.transform.GetComponent<TextMesh>();

        // Orders 99, 100 and 101 put the background above the label and the help text above the
        // background.
        this.transform.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
        this.transform.GetComponent<Renderer>().sortingOrder = 99;
        foreach (Transform child in transform)
        {
            child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
            if (child.name == "Bg")
            {
                child.GetComponent<Renderer>().sortingOrder = 100;
                Bg = child.GetComponent<SpriteRenderer>();

            }
            else if (child.name == "Text")
            {
                child.GetComponent<Renderer>().sortingOrder = 101;
                Text = child.GetComponent<TextMesh>();
                TextRenderer = child.transform.GetComponent<Renderer>();
            }
        }
        THelp = GetComponent<TextMesh>();
    }

    void Update()
    {
        // helpDim makes this set-up run only once. It runs on the first frame where Ma is
        // assigned, and later Updates return at once.
        if (helpDim)
        {
            return;
        }
        if (Ma != null)
        {
            THelp.text = Ma.Gts.TheTxt[18, Ma.Gc.Lang];
            if (index > -1)
            {
                MakeHelpText(Ma.Gts.TheHelp[index, Ma.Gc.Lang].ToUpper());

            }
            helpDim = true;
        }
    }

    public void MakeHelpText(string text)
    {
        string nText = text;
        // Bracketed words turn into orange, parenthesised rich text. For example, "[F1] KEY"
        // becomes <color='#FFCC00'>(F1)</color> KEY.
        nText = nText.Replace("[", "<color='#FFCC00'>(");
        nText = nText.Replace("]", ")</color>");
        Text.text = nText;
        Ts = new TextSize(Text);
        Ts.FitToWidth(TSize);
        oriPos = this.transform.localPosition;
        // Show makes the children active so that Redimension can read the text renderer's bounds.
        // Parking the object far below the view first keeps that brief display from being seen,
        // and the stored position is put back afterwards.
        transform.localPosition = new Vector2(0, -10000);
        this.Show();
        this.Redimension();
        this.Hide();
        this.transform.localPosition = oriPos;
    }

    void OnMouseOver()
    {
        // helpActive stops Show from running again on every frame while the pointer stays over the
        // object.
        if (helpActive == false)
        {

            this.Show();
            helpActive = true;
        }
    }

    void OnMouseExit()
    {
        this.Hide();
        helpActive = false;
    }

    void OnDisable()
    {
        this.Hide();
        helpActive = false;
    }

    void Show()
    {
        Bg.gameObject.SetActive(true);
        Text.gameObject.SetActive(true);
        TM.color = Ma.Gc.Corange;
    }

    void Redimension()
    {
        Ts.FitToWidth(TSize);

        float wW;
        float wH;
        // The background is made 40 units wider and 20 units taller than the rendered text.
        wW = TextRenderer.bounds.size.x + 40;
        wH = TextRenderer.bounds.size.y + 20;
        Bg.transform.localScale = new Vector2(wW, wH);
        Text.transform.position = new Vector3(this.transform.position.x - 104 + offsetW, this.transform.position.y - 44, 0);
        // This centres Bg at (wW/2 - 20, 20 - wH/2) from the text position. With wW 140 and wH 60,
        // that is 50 to the right and 10 below.
        Bg.transform.position = Text.transform.position - new Vector3((20 - wW * .5f), (-20 + wH * .5f), 0);
    }

    public void Hide()
    {
        Bg.gameObject.SetActive(false);
        Text.gameObject.SetActive(false);
        TM.color = Ma.Gc.Cwhite;
    }

}
