/*
 * Shows a countdown bomb: Start finds its child sprites by name and hides the object, and SetBomb
 * arms it with the full 100 minutes and shows it. CheckBomb reads minutesLeft, which nothing in
 * this class decreases, to swap the bomb sprite and move the fire as time runs down. At zero it
 * plays the explosion, shakes the camera unless the hero is blocked, and hides itself 0.7 seconds
 * later. posBomb remembers the current stage, so a sprite is loaded only when the stage changes.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {

    public MainClass Ma;

    SpriteRenderer BombSpr;
    SpriteRenderer ExplosionSpr;
    Transform Fire;
    TextMesh Left;

    public int minutesLeft;
    int minutesTotal = 100;

    public int target = -1;
    public int posBomb;

    Shake Shake;

	void Awake(){
		Shake = Camera.main.transform.GetComponent<Shake>();
	}
    // Use this for initialization
    void Start() {
        // Only children with a Renderer are matched. Fire also needs one, even though only its
        // Transform is kept.
        foreach (Transform child in transform){
            if (child.GetComponent<Renderer>() != null){
                if (child.name == "Bomba"){
                    BombSpr = child.GetComponent<SpriteRenderer>();
                }
                else if (child.name == "Fire"){
                    Fire = child;
                }
                else if (child.name == "Left"){
                    Left = child.GetComponent<TextMesh>();
                    child.GetComponent<Renderer>().sortingLayerName = "Building";
                    child.GetComponent<Renderer>().sortingOrder = 6;
                }
                else if (child.name == "Explosion"){
                    ExplosionSpr = child.GetComponent<SpriteRenderer>();
                }
            }
        }

        // Start runs only once, so after this the bomb stays hidden until SetBomb reactivates it.
        this.gameObject.SetActive(false);
	}

    void SetBomb(){
        target = 0;
        minutesLeft = minutesTotal;

        setText();

        ExplosionSpr.gameObject.SetActive(false);
        this.BombSpr.gameObject.SetActive(true);
        Fire.gameObject.SetActive(true);
        Left.gameObject.SetActive(true);

        this.gameObject.SetActive(true);
    }

    public void CheckBomb(){
        // With minutesTotal 100: below 16 (integer 100/6) is stage 6, below 33 stage 5, below 50
        // stage 4, below 66.67 stage 3, below 83.33 stage 2, otherwise stage 1. For example, 40
        // minutes fails the first two tests and lands in stage 4.
        if (minutesLeft < minutesTotal / 6){
            if (posBomb != 6){
                BombSpr.sprite = Ma.resourcesClass.GetItemByName("bomb6");
                Fire.localPosition = new Vector3(-1, 6, 0);
                posBomb = 6;
            }
        }
        else if (minutesLeft < minutesTotal / 3){
            if (posBomb != 5){
                BombSpr.sprite = Ma.resourcesClass.GetItemByName("bomb5");
                Fire.localPosition = new Vector3(-1, 8, 0);
                posBomb = 5;
            }
        }
        else if (minutesLeft < minutesTotal / 2){
            if (posBomb != 4){
                BombSpr.sprite = Ma.resourcesClass.GetItemByName("bomb4");
                Fire.localPosition = new Vector3(2, 8, 0);
                posBomb = 4;
            }
        }
        else if (minutesLeft < minutesTotal / 1.5){
            if (posBomb != 3){
                BombSpr.sprite = Ma.resourcesClass.GetItemByName("bomb3");
                Fire.localPosition = new Vector3(5, 9, 0);
                posBomb = 3;
            }
        }
        else if (minutesLeft < minutesTotal / 1.2){
            if (posBomb != 2){
                BombSpr.sprite = Ma.resourcesClass.GetItemByName("bomb2");
                Fire.localPosition = new Vector3(8, 8, 0);
                posBomb = 2;
            }
        }
        else {
            if (posBomb != 1){
                BombSpr.sprite = Ma.resourcesClass.GetItemByName("bomb1");
                Fire.localPosition = new Vector3(11,9,0);
                posBomb = 1;
            }
        }

        setText();

        // Resetting posBomb to 0 makes the next CheckBomb reload a sprite whatever stage it falls
        // in.
        if (minutesLeft == 0){
            posBomb = 0;
            Explosion();
        }

    }

    /// <summary>
    /// Formats minutes as h:mm. Under 10 gives 0:0m, 10 to 59 gives 0:mm, and 60 or more splits
    /// into hours and zero-padded minutes, so 75 becomes 1:15 and 65 becomes 1:05.
    /// </summary>
    void setText(){
        if (minutesLeft < 10){
            Left.text = "0:0" + minutesLeft.ToString();
        }
        else if (minutesLeft > 59){
            Left.text = (minutesLeft / 60).ToString() + ":";
            if (minutesLeft % 60 > 9){
                Left.text += (minutesLeft % 60).ToString();
            }
            else{
                Left.text += "0" + (minutesLeft % 60).ToString();
            }
            }
        else{
            Left.text = "0:" + minutesLeft.ToString();
        }
    }

    void Explosion(){
        if (!Ma.HeroScript.pBlocked){
            Shake.shakeDist = 5f;
            Shake.shakeTime = 10f;
            Shake.shakeNow = true;
        }

        Ma.Sounds.SndBomb.Play();

        ExplosionSpr.gameObject.SetActive(true);
        BombSpr.gameObject.SetActive(false);
        Fire.gameObject.SetActive(false);
        Left.gameObject.SetActive(false);

        StartCoroutine(disableThis());
    }

    /// <summary>
    /// The wait keeps the explosion sprite visible briefly before the whole object is deactivated.
    /// </summary>
    IEnumerator disableThis(){
        yield return new WaitForSeconds(0.7f);
        this.gameObject.SetActive(false);
    }


}
