/*
 * Releasing a click shows the movies help screen and blocks hero ray input.
 */
using UnityEngine;

public class MoviesHelpButton : MonoBehaviour {

    public MainClass Ma;

    void OnMouseUp()
    {
        Ma.S_HMovies.ShowScreen();
        Ma.HeroMove.BlockRay();
    }
}
