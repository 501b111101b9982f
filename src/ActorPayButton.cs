/*
 * On mouse click, runs S_Actors.SavePayActors, then HeroMove.BlockRay.
 */
using UnityEngine;

public class ActorPayButton : MonoBehaviour
{
	public MainClass Ma;

	void OnMouseDown()
	{
		Ma.S_Actors.SavePayActors();
		Ma.HeroMove.BlockRay();
	}
}
