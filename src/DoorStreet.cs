/*
 * Opens and closes a street-level door sprite as characters pass. A coroutine restarts itself
 * every 0.3 seconds and checks whether the hero or either NPC is on floor 0 within DoorDistance
 * horizontally. It opens the door if so and closes it otherwise, and each change plays a two-step
 * sprite sequence. When Ma.DayType is 2 and the hero stands on the side chosen by IsIzq, opening
 * calls FadeRain(1) and closing calls FadeRain(0).
 */
using UnityEngine;
using System.Collections;

public class DoorStreet : MonoBehaviour {

    public MainClass Ma;
    /// <summary>
    /// Starts true, but Start's InitCloseDoor sets it false with no sprite, so the first approach
    /// plays the opening sequence.
    /// </summary>
    bool IsOpen = true;
    float DoorDistance = 45;
    float timeOpen = 0.05f;
    public bool IsIzq;

    SpriteRenderer Spr;
    Transform myTransform;
    int i = 0;
    bool MovOpen = false;

    void Awake()
    {
        Spr = gameObject.GetComponent<SpriteRenderer>();
        myTransform = transform;
    }

    // Use this for initialization
    void Start()
    {
        InitCloseDoor();
    }

    /// <summary>
    /// Unity stops this object's coroutines when it is deactivated, so the check loop is started
    /// again on each enable.
    /// </summary>
    void OnEnable()
    {
        DoCoroutine();
    }

    void DoCoroutine()
    {
        StartCoroutine(DistanceCoroutine());
    }

    IEnumerator DistanceCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        // When the game is not playing or there is no hero, the door is left as it is, but the
        // loop still reschedules itself below.
        if (Ma.IsPlaying && Ma.Hero)
        {
            MovOpen = false;
            if (Ma.NPC1Script.pFloor == 0)
            {
                if (Mathf.Abs(Ma.NPC1.transform.position.x - myTransform.position.x) < DoorDistance)
                {
                    MovOpen = true;
                }
            }
            if (Ma.NPC2Script.pFloor == 0)
            {
                if (Mathf.Abs(Ma.NPC2.transform.position.x - myTransform.position.x) < DoorDistance)
                {
                    MovOpen = true;
                }
            }
            if (Ma.HeroScript.pFloor == 0)
            {
                if (Mathf.Abs(Ma.Hero.transform.position.x - myTransform.position.x) < DoorDistance)
                {
                    MovOpen = true;
                }
            }

            // OpenDoor and CloseDoor both return early when the door is already in that state, so
            // a character standing nearby keeps it open without replaying frames.
            if (IsOpen && !MovOpen)
            {
                CloseDoor();
            }
            else if (MovOpen)
            {
                OpenDoor();
            }
        }

        DoCoroutine();
    }

    void OpenDoor()
    {
        if (IsOpen) return;
        IsOpen = true;

        StartCoroutine(OpenSprite());

        if (Ma.DayType == 2)
        {
            if (IsIzq)
            {
                // With IsIzq set, the hero must be to the right of the door; otherwise the hero
                // must be to the left of it.
                if (Ma.Hero.transform.position.x > myTransform.position.x)
                {
                    Ma.Sounds.FadeRain(1);
                }
            }
            else
            {
                if (Ma.Hero.transform.position.x < myTransform.position.x)
                {
                    Ma.Sounds.FadeRain(1);
                }
            }
        }
    }

    IEnumerator OpenSprite()
    {
        Spr.sprite = Ma.resourcesClass.GetItemByName("puertaBajoIni");
        yield return new WaitForSeconds(timeOpen);
        Spr.sprite = Ma.resourcesClass.GetItemByName("puertaBajoMed");
        yield return new WaitForSeconds(timeOpen);
        Spr.sprite = Ma.resourcesClass.GetItemByName("puertaBajo");
    }



    void InitCloseDoor()
    {
        IsOpen = false;
        Spr.sprite = null;
    }

    void CloseDoor()
    {
        if (!IsOpen) return;
        IsOpen = false;

        StartCoroutine(CloseSprite());

        if (Ma.DayType == 2)
        {
            if (IsIzq)
            {
                if (Ma.Hero.transform.position.x > myTransform.position.x)
                {
                    Ma.Sounds.FadeRain(0);
                }
            }
            else
            {
                if (Ma.Hero.transform.position.x < myTransform.position.x)
                {
                    Ma.Sounds.FadeRain(0);
                }
            }
        }

    }

    IEnumerator CloseSprite()
    {
        Spr.sprite = Ma.resourcesClass.GetItemByName("puertaBajoMed");
        yield return new WaitForSeconds(timeOpen);
        Spr.sprite = Ma.resourcesClass.GetItemByName("puertaBajoIni");
        yield return new WaitForSeconds(timeOpen);
        // A closed door ends with no sprite at all, the same state InitCloseDoor sets.
        Spr.sprite = null;
    }
}
