/*
 * Handles one clickable audience marker with two child sprites, ban and fidelity. Awake finds and
 * hides both. ShowBan and ShowFidelity set their visibility and color. Hovering previews a ban at
 * half alpha, and clicking passes the block and audience type to Ma.Au.setBan.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class parrillaAudienceFace : MonoBehaviour {
    public MainClass Ma;
    public int blocks;
    private Color cAlpha = new Color(1f, 1f, 1f, 0.5f);
    private Transform  banTransform, fidelityTransform;
    private SpriteRenderer banSPR, fidelitySPR;
    private bool isFidelity, banActive;
    public int audienceType = -1;
    public int audienceBlock = -1;
    public int blockNum = -1;

    void Awake() {
        foreach (Transform child in transform) {
            // Every child needs a Renderer, and children named ban and fidelity must exist, or
            // Awake throws when it uses them.
            child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
            child.GetComponent<Renderer>().sortingOrder = 25 ;
            if (child.name == "ban") {
                banTransform = child;
                banSPR = child.GetComponent<SpriteRenderer>();
            } else if (child.name == "fidelity") {
                fidelityTransform = child;
                fidelitySPR = child.GetComponent<SpriteRenderer>();
            }
        }
        banTransform.gameObject.SetActive(false);
        fidelityTransform.gameObject.SetActive(false);
    }

    public void ShowBan(bool state, Color32 color) {
        if (state) {
            banTransform.gameObject.SetActive(true);
            banSPR.color = Ma.Gc.Cwhite;
        } else {
            banTransform.gameObject.SetActive(false);
        }
        banActive = state;
        // The color argument is applied last, so it is the color shown in either state.
        banSPR.color = color;
    }

    public void ShowFidelity(bool state, Color32 color) {
        if (state) {
            fidelityTransform.gameObject.SetActive(true);
        } else {
            fidelityTransform.gameObject.SetActive(false);
        }
        isFidelity = state;
        fidelitySPR.color = color;
    }

    void OnMouseOver() {
        if (Ma.Gc.IsTablet)
            return;
        // The preview shows only off tablet, with no ban set, the current block before blockNum,
        // bans remaining, blocks above 1, an audience type set and fidelity off.
        if (!banActive && Ma.Gc.ActBlock < blockNum && Ma.HeroScript.bansLeft > 0 && blocks > 1 && audienceType > -1 && !isFidelity) {
            banSPR.color = cAlpha;
            banTransform.gameObject.SetActive(true);
        }
    }

    void OnMouseExit() {
        if (!banActive) {
            banTransform.gameObject.SetActive(false);
        }
    }

    void OnMouseDown() {
        // Only these two conditions are checked here, fewer than the hover preview uses.
        if (audienceType > -1 && !isFidelity) {
            Debug.Log("CLICKED " + Ma.Gc.AudienceGc[audienceType] + " ON BLOCK " + audienceBlock);
            Ma.Au.setBan(audienceBlock, audienceType);
        }
    }
}
