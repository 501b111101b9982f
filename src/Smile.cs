/*
 * Shows an audience member's smile icon that floats up and fades out at a per-smile interval, with
 * a face chosen by how much this audience type likes the current movie. Reset picks the face or
 * hides it, and Update counts frames and starts the Animation coroutine. locked keeps a new
 * animation from starting while one runs or while the smile is off, and StopAnim ends a running
 * animation and hides the sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Smile : MonoBehaviour {
    public MainClass Ma;
    public int AudienceType;
    
    private int SmileType = -1;

    private SpriteRenderer Spr;
    
    private int distance = 100;

    private Vector3 posOri;
    private Vector3 posDest;


    private Coroutine co;

    private int interval;
    private float range;

    private int genre = -2;

    private bool locked;
    
    void Awake() {
        posOri = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        // The float target is 100 units above the start position.
        posDest = new Vector3(transform.localPosition.x, transform.localPosition.y + distance, 0);
        Spr = this.GetComponent<SpriteRenderer>();
        // The int overload returns 150 to 159, so smiles get different intervals and fall out of
        // step.
        range = Random.Range(150, 160);
        locked = false;
    }

    // Use this for initialization
    void Start() {
        interval = 0;
        Spr.color = new Color(1f, 1f, 1f, 0f);
    }

    // Update is called once per frame
    void Update() {
        // Frames are counted only while smiles are enabled in the settings, no animation runs and
        // a face has been chosen.
        if (Ma.ConfigSmiles && !locked && SmileType > -1) {
            interval++;
            if (interval > range) {
                DoAnim();
                interval = 0;
            }
        }
    }

    public void DoAnim() {
        co = StartCoroutine(Animation());
    }

    public IEnumerator Animation() {


        int times = 0;

        float alphaA = 1f;
        locked = true;
        
        transform.localPosition = posOri;
        Spr.color = new Color(1f, 1f, 1f, 1f);
        
        // Each step moves 10% of the remaining way toward posDest. After 60 steps the alpha drops
        // 0.01 per step, so the fade takes about 100 more steps.
        while (alphaA > 0) {
            times++;
            if (times > 60) {
                alphaA -= 0.01f;
                Spr.color = new Color(1f, 1f, 1f, alphaA);
            }

            transform.localPosition = Vector3.Lerp(transform.localPosition, posDest, 0.1f);
            yield return new WaitForSeconds(0.3f * Time.fixedDeltaTime);
        }
        Spr.color = new Color(1f, 1f, 1f, 0f);
        
        StopAnim();
        locked = false;
    }

    /// <summary>
    /// idgenre -2 hides and locks the smile, -1 picks face 4 with no score, and any other genre is
    /// scored.
    /// </summary>
    public void Reset(int idgenre, int idMovie) {
       
        StopAnim();
        
        if (idgenre == -2) {
            locked = true;
            SmileType = -1;
            genre = -2;
        }
        else {
            locked = false;

            // The face is recomputed only when the genre changes, so a new movie of the same genre
            // keeps the previous face.
            if (idgenre != genre) { 
                if (idgenre == -1) {
                    SmileType = 4;              
                        
                }
                else {
                    // The score is the audience's genre preference plus the movie bonus; e.g. 6 is
                    // below 7 and gives face 1, while anything below 3 gives face 4.
                    var score = Ma.Gc.AVgGc[AudienceType, idgenre] + Ma.Au.BonusAudienceLikeMovie(idMovie, AudienceType);
                    if (score < 3) {
                        SmileType = 4;   
                    }
                    else if (score < 5) {
                        SmileType = 0;    
                    }
                    else if (score < 7) {
                        SmileType = 1;    
                    }
                    else if (score < 9) {
                        SmileType = 2;    
                    }
                    else {
                        SmileType = 3;    
                    }
            
                }
                genre = idgenre;
            }
        }
        if(SmileType > -1) Spr.sprite = Ma.resourcesClass.GetAudienceByName("audienceSmile" + SmileType);
    }

    /// <summary>
    /// Hides the sprite and restarts the frame count; locked is left as it is, so callers set it
    /// themselves.
    /// </summary>
    public void StopAnim() {
        if (co != null) StopCoroutine(co);
        Spr.color = new Color(1f, 1f, 1f, 0f);
        interval = 0;
    }
}
