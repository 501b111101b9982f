/*
 * Holding a press on this sprite repeatedly scrolls one of three movie lists until the press is
 * released. The press picks the list from whichever panel is active. It then starts a coroutine
 * that moves the list, waits 0.14 s and restarts itself, giving about seven steps a second.
 */
using UnityEngine;
using System.Collections;

public class MoviesBot : MonoBehaviour
{
    public MainClass Ma;
    public bool isUp;
    int window;
    SpriteRenderer SR;

    void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
    }

    void OnMouseDown()
    {

        // The target list is fixed when the press starts, so switching panels mid-hold keeps
        // scrolling the list chosen here.
        if (Ma.S_Movies.gameObject.activeSelf)
            window = 0;
        else if (Ma.Pa.gameObject.activeSelf)
           window = 1;
        else
            window = 2;

        if (isUp)
            StartCoroutine("goDown");
        else
            StartCoroutine("goUp");
    }
    void OnMouseUp()
    {
        StopCoroutine("goDown");
        StopCoroutine("goUp");
    }

    IEnumerator goDown()
    {
        if (window == 0)
            Ma.S_Movies.moveDown();
        else if (window == 1)
            Ma.Pa.moveDown();
        else
            Ma.S_AwardsMovies.moveDown();
        yield return new WaitForSeconds(0.14f);
        StartCoroutine("goDown");
    }

    IEnumerator goUp()
    {
        if (window == 0)
            Ma.S_Movies.moveUp();
        else if (window == 1)
            Ma.Pa.moveUp();
        else
            Ma.S_AwardsMovies.moveUp();
        yield return new WaitForSeconds(0.14f);
        StartCoroutine("goUp");
    }
}
