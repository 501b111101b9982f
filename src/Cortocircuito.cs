/*
 * Toggles a warning object. Start hides it, ShowWarning activates it only when it is inactive, and
 * HideWarning always deactivates it.
 */
using UnityEngine;

public class Cortocircuito : MonoBehaviour {

    public Transform Warning;

    // Use this for initialization
    void Start() {
        HideWarning();
    }

    public void HideWarning(){
        Warning.gameObject.SetActive(false);
    }
    public void ShowWarning(){
        if(!Warning.gameObject.activeSelf){
            Warning.gameObject.SetActive(true);
        }
    }
}
