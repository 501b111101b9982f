/*
 * On each enable, runs the Animator at a random speed for 0.2 seconds, then restores speed 1, so
 * instances land at different animation points.
 */
using UnityEngine;
using System.Collections;

public class AnimationRandom : MonoBehaviour 
{
    private Animator animator;
    // Use this for initialization
    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Start()
    {
    }

    void OnEnable ()
    {
        StartCoroutine( setSpeed() );
    }

    IEnumerator setSpeed()
    {
        // The integer overload excludes the maximum, giving 0 to 1999; 0 leaves the animation
        // paused for that interval.
        animator.speed = Random.Range(0, 2000); 
        yield return new WaitForSeconds(0.2f);
        animator.speed = 1;
    }
 }
