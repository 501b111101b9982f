/*
 * Moves this object upward in local space each frame while Ma.Gt.tSpeed is positive. Once its
 * height passes 100 plus half the screen width, SetPosition places it again at a random height in
 * a band on the left or right side of the screen.
 */
using UnityEngine;

public class GloboCorazon : MonoBehaviour
{

    public MainClass Ma;
    private float newX;
    private float newY;
    public float tSpeed = .8f;

    void Start()
    {
        this.SetPosition();
    }

    void Update()
    {
		if (Ma.Gt.tSpeed > 0){
        // Scales each step by frame time; with tSpeed 0.8 and deltaTime 0.016 the step is 1.024.
        newY += tSpeed * .8f * (Time.deltaTime * 100);
		
        transform.localPosition = new Vector3(newX, newY,0);
        if (newY > 100 + Screen.width * .5f)
        {
            this.SetPosition();
        }
		}
    }

    void SetPosition()
    {
        int rND;
        rND = Random.Range(0, 2);
        if (rND == 0)
        {
            newX = Mathf.Floor(Random.Range(-Screen.width * .4f, -Screen.width * .2f)) + .5f;

        }
        else
        {
            newX = Mathf.Floor(Random.Range(Screen.width * .2f, Screen.width * .4f)) + .5f;
        }
        // Restarts between -300 and 99, because the integer form of Random.Range leaves out its
        // upper bound.
        newY = Random.Range(-300, 100);
    }
}
