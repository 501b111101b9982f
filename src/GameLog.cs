/*
 * Keeps a scrolling log of timestamped messages and shows up to five of them in a text mesh,
 * fading the text and its background in and out. SetText appends lines, and mouse hover and the
 * scroll wheel choose which part of the list is visible. Coroutines fade the text out again after
 * the pointer leaves, or after a few seconds without hover. textIndex marks the newest line shown,
 * and WriteText lists from it back to older lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameLog : MonoBehaviour {

    public MainClass Ma;
    public int listCount;
    public int textIndex;
    public List<string> theList = new List<string>();

    private TextMesh theText;    
    private BoxCollider2D BC2;
    private bool show;
    private bool textOn;
    private SpriteRenderer Bg;
    private Transform BgT;
    /// <summary>
    /// Hex alpha suffixes ordered from opaque to faint. A fade walks through them one per step, and
    /// alphaAct keeps the current one.
    /// </summary>
    private string[] alphaRange;
    private string alphaAct;
    
    private const int maxIte = 8;
    
    void Awake() {
        BC2 = base.GetComponent<BoxCollider2D>();
        foreach( Transform child in transform ) {
            child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
            child.GetComponent<Renderer>().sortingOrder = 80;
            if( child.name == "Bg") {
                BgT = child;
                Bg = child.GetComponent<SpriteRenderer>();
            }else if( child.name == "Text" ) {
                theText = child.GetComponent<TextMesh>();
                child.GetComponent<Renderer>().sortingOrder = 81;
            }
        }
        
        alphaRange = new string[maxIte] { "FF", "E0", "CC", "AA", "88", "66", "44", "22" };
    }

    // Use this for initialization
    void Start () {
        alphaAct = alphaRange[0];
    }
	
	// Update is called once per frame
	void Update () {
        if( show ) {
            if( Input.GetAxis("Mouse ScrollWheel") < 0 ) {
                textIndex--;
                // Scrolling down stops at index 4 so that five lines fill the view. The upper
                // clamp runs after it, so a list of three lines ends up at index 2.
                if( textIndex < 4 ) { textIndex = 4; }
                if( textIndex >= listCount ) { textIndex = listCount-1; }
                ShowText();
            }else if( Input.GetAxis("Mouse ScrollWheel") > 0 ) {
                textIndex++;
                if( textIndex >= listCount ) { textIndex = listCount-1; }
                ShowText();
            }
        }
	}
	
	public void ReposCombatLog() {
        float theX, theY, theZ;
        theX = transform.position.x;
        theY = transform.position.y;
        theZ = transform.position.z;
        
        // A width of 2048 is handled as 1024. The x position becomes half the width to the left
        // plus 50, so a width of 1920 gives -910.
        int scrW = (int)Ma.scrW;
        if( scrW == 2048 ) {
            scrW = 1024;
        }
        
        theX = Mathf.Ceil( (scrW*(-0.5f))) + 50;
        
        transform.position = new Vector3( theX, theY, theZ );
        
        // At width 1024 the background and the collider are turned off, and without the collider
        // the hover handlers receive no mouse events.
        if( scrW == 1024 ) {
            BgT.gameObject.SetActive( false );
            BC2.enabled = false;
        }else{
            BgT.gameObject.SetActive( true );
            BC2.enabled = true;
        }
	}
    
    public void ResetCombatLog() {
        theList = new List<string>();
        listCount = 0;
        textIndex = 0;
        theText.text = string.Empty;
    }
    
    public void SetText(string text) {
        // The colored asterisk is removed before the line is stored. Each line is then prefixed
        // with the current game time in angle brackets and uppercased.
        text = text.Replace( " <color='#ffd552'>*</color>", string.Empty);
        theList.Add( '<' + Ma.Gt.normalizedTime + "> " + text.ToUpper());
        listCount = theList.Count;
        // Without hover, the view jumps to the newest line. While the pointer hovers, the reader's
        // scroll position is kept.
        if( !show ) {
            textIndex = listCount-1;            
        }
        ShowText();
    }
    
    void OnMouseExit() {
        if( listCount == 0 ) { return; }
        show = false;
        // The short delay lets a quick re-entry set show again, so the text is not hidden.
        StartCoroutine(TimeoutHide());
    }
    
    void OnMouseEnter() {
        if( listCount == 0 ) { return; }
        show = true;
        ShowText();
    }

    IEnumerator TimeoutShow() {
        yield return new WaitForSeconds(0.01f);
        if( show ) {
            ShowText();
        }
    }
    
    IEnumerator TimeoutHide() {
        yield return new WaitForSeconds(0.2f);
        if( !show ) {
            HideText();
        }
    }
    
    IEnumerator HideTextDelayed() {
        yield return new WaitForSeconds(5f);
        if( !show ) {
            HideText();
        }
    }
    
    public void ShowText() {
        // If a fade has left the text below full alpha, it fades back in; otherwise it is
        // rewritten at full alpha.
        if( alphaAct != "FF" ) {
            StartCoroutine(FadeIn());            
        }else {
            WriteText("FF");
        }
        // The delayed hide is scheduled only when the text turns on without hover, so a new
        // message fades out after 5 seconds.
        if( textOn ) { return; }
        textOn = true;
        if( !show ) {
            StopCoroutine(HideTextDelayed());
            StartCoroutine( HideTextDelayed() ); 
        }
    }
    
    void HideText() {
        if( !textOn ) { return; }
        StartCoroutine(FadeOut());
        textOn = false;
    }
    
    void WriteText( string alpha ) {
        string theText; int i;
        int k=0;
        // %% is replaced with the alpha suffix, giving a color such as #BBBBBB88.
        theText = "<color='#BBBBBB%%'>";
        for( i=textIndex ; i>=0 ; i-- ) {
            theText = theText + "\n" + theList[i];
            k++;
            // The break after the fifth line caps the view at five entries, newest first.
            if( k > 4 ) { break; }
        }
        theText += "</color>\n";
        this.theText.text = theText.Replace( "%%", alpha );
    }
    
    public void LoadFadeOut() {
        alphaAct = "22";
        WriteText("22");
        Bg.color = new Color( 1f, 1f, 1f, 0.1f );
    }
    
    IEnumerator FadeOut() {
        int ite=0;
		
		while( ite < maxIte ) {
            WriteText( alphaRange[ite] );
            alphaAct = alphaRange[ite];
            // The background alpha goes from 0.8 down to 0.1 over the eight steps, and each step
            // waits half a fixed timestep.
            Bg.color = new Color( 1f, 1f, 1f, 0.8f-(ite*0.1f) );            
            yield return new WaitForSeconds(0.5f*Time.fixedDeltaTime);
            ite++;
		}
    }
    
    IEnumerator FadeIn() {
        int ite=maxIte-1;
        
        while( ite >= 0 ) {
            WriteText( alphaRange[ite] );
            alphaAct = alphaRange[ite];
            Bg.color = new Color( 1f, 1f, 1f, 0.8f-(ite*0.1f) );
            yield return new WaitForSeconds(0.5f*Time.fixedDeltaTime);
            ite--;
        }
    }
}
