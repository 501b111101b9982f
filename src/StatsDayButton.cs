/*
 * Holding the button pages the stats screen a day back when isIzq is set, otherwise forward,
 * repeating every 0.25 seconds until release.
 */
using UnityEngine;
using System.Collections;

public class StatsDayButton : MonoBehaviour {
    private ScreenStats SS;
    private Color32 COn;
    private Color32 COff;
    public bool isIzq;
    Coroutine pageCoroutine;
  
	// Use this for initialization
	void Awake () {
        SS = transform.parent.parent.GetComponent<ScreenStats>();
	}

    void OnMouseDown () {
        pageCoroutine = StartCoroutine (SSPage ());
    }

    void OnMouseUp () {
        StopCoroutine(pageCoroutine);
    }

    /// <summary>
    /// Each run steps once, waits, then starts a fresh run and stores it, so OnMouseUp stops the
    /// latest one.
    /// </summary>
    IEnumerator SSPage () {
        if(isIzq) {
            SS.PrevDay();
        } else {
            SS.NextDay();
        }
        yield return new WaitForSeconds(0.25f);
        StopCoroutine (pageCoroutine);
        pageCoroutine = StartCoroutine (SSPage());
    }
}
