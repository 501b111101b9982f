/*
 * On mouse release, restores actors through Ma.S_Actors and blocks the hero's movement ray.
 */
using UnityEngine;

public class ActorsRestoreButton : MonoBehaviour {
	public MainClass Ma;

	private void OnMouseUp () {
		Ma.S_Actors.RestoreActors();
		Ma.HeroMove.BlockRay();
	}
}
