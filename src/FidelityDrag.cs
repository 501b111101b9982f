/*
 * Shows a grid-snapped marker that follows the mouse while a fidelity item is dragged. Awake binds
 * the sprite and two text children by name, Show fills them from Ma.Gc.Fidelitys and turns the
 * marker on, Update moves it every frame while enabled, and Hide turns it off. Show and Hide also
 * set and clear the dragging flag that FidelityTip reads.
 */
using UnityEngine;

public class FidelityDrag : MonoBehaviour {
    public MainClass Ma;

    public bool isEnabled;
    public int idF;

    private TextMesh text;
    private TextMesh textS;
    private SpriteRenderer spr;

    private Vector3 screenPoint;
    private Vector3 dragPos;

    void Awake(){
        foreach(Transform t in transform){
            t.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";

            if(t.name == "parrillaSpr"){
                t.GetComponent<Renderer>().sortingOrder = 100;
                spr = t.GetComponent<SpriteRenderer>();
            }
            else if(t.name == "parrillaTxt"){
                text = t.GetComponent<TextMesh>();
                t.GetComponent<Renderer>().sortingOrder = 101;
            }
            else if(t.name == "parrillaTxtS"){
                textS = t.GetComponent<TextMesh>();
                t.GetComponent<Renderer>().sortingOrder = 101;
            }
        }
    }

    void Start(){
        Hide();

        // The screen depth captured here, before the object is deactivated, is the z that Update
        // uses to map the mouse back to world space.
        screenPoint = Ma.UICamera.WorldToScreenPoint(transform.position);
        gameObject.SetActive(false);
    }

    void Update(){
        if(isEnabled){
            //Mouse pos
            dragPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y - 10.5f, screenPoint.z);
            transform.position = Ma.UICamera.ScreenToWorldPoint(dragPos);

            //Locked on the grid
            transform.position = new Vector3(Mathf.FloorToInt(transform.position.x) + 0.5f, Mathf.FloorToInt(transform.position.y) + 0.5f, Mathf.FloorToInt(transform.position.z));
        }
    }

    public void Show(int id){
        if(id < 0){
            return;
        }

        // While enabled, further calls are ignored, so the marker keeps the first id until Hide
        // runs.
        if(!isEnabled){
            idF = id;

            if(Ma.Gc.Fidelitys[idF] != null){
                Fidelity newF = Ma.Gc.Fidelitys[idF];
                string newTxt = Ma.Gts.GetGenreTxt(newF.fTarget) + "\n<" + Ma.Gts.TheTxt[444, Ma.Gc.Lang] + ">";

                text.text = textS.text = newTxt;
                spr.sprite = Ma.resourcesClass.GetParrillaByName("pItems_S_On");

                gameObject.SetActive(true);
                isEnabled =  true;

                Ma.FidelityTip.dragging = true;
            }
        }
    }

    public void Hide(){
        if(isEnabled){
            gameObject.SetActive(false);
            isEnabled = false;

            Ma.FidelityTip.dragging = false;
        }
    }
}
