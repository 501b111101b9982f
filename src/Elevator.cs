using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The building's single lift. A player who reaches a door calls it (CallElevator) and waits,
/// blocked; callers are served one at a time. When the cabin reaches the caller's floor, a rival
/// picks its floor through IA.SelectFloor, and the hero rides to HeroSelectedFloor or, when none is
/// set, picks a floor on the ElevatorMap. Floors run -1..12 (the cave, -2, is reached by stairs);
/// a player on floor f stands at y = -65.5 + f * floorHeight.
/// </summary>
public class Elevator : MonoBehaviour {

	public MainClass Ma;

	public int floorElevator;
	public bool HeroInElevator;
	public int HeroSelectedFloor = NoFloor;
	/// <summary>
	/// The door objects "Elevator_&lt;floor&gt;", indexed by floor + 1.
	/// </summary>
	public GameObject[] ElevatorGO;

	const int NoFloor = -99;
	const int MinFloor = -1;
	const int MaxFloor = 12;
	float floorSeconds = 0.2f;

	Player rider;
	List<Player> waiting = new List<Player>();
	bool moving;

	/// <summary>
	/// The menu background: -1 keeps the empty cabin wandering between random floors until a game
	/// is playing; another value sends it to that floor once.
	/// </summary>
	public IEnumerator SetDemo(int floor){
		while (!Ma.IsPlaying) {
			int dest = floor > -1 ? floor : Random.Range(MinFloor, MaxFloor + 1);
			while (floorElevator != dest) {
				yield return new WaitForSeconds(floorSeconds);
				if (Ma.IsPlaying)
					yield break;
				floorElevator += dest > floorElevator ? 1 : -1;
			}
			if (floor > -1)
				yield break;
			yield return new WaitForSeconds(2f);
		}
	}

	/// <summary>
	/// A player at the door of its floor asks for the cabin; it waits blocked until served.
	/// </summary>
	public void CallElevator(GameObject playerGO){
		Player p = playerGO.GetComponent<Player>();
		if (p == rider || waiting.Contains(p))
			return;
		p.PausePlayer();
		if (p.isHuman)
			HeroInElevator = true;
		waiting.Add(p);
		NextRider();
	}

	void NextRider(){
		if (rider != null || waiting.Count == 0)
			return;
		rider = waiting[0];
		waiting.RemoveAt(0);
		StartCoroutine(Ride(rider.pFloor, false));
	}

	/// <summary>
	/// Moves the cabin floor by floor to floor; with carry the rider goes along, and on arrival it
	/// gets out, otherwise it gets in. Only the hero's rides are heard.
	/// </summary>
	IEnumerator Ride(int floor, bool carry){
		moving = true;
		bool sound = rider.isHuman && floorElevator != floor;
		if (sound)
			Ma.Sounds.ElevatorStart();
		while (floorElevator != floor) {
			yield return new WaitForSeconds(floorSeconds);
			floorElevator += floor > floorElevator ? 1 : -1;
			if (carry) {
				rider.pFloor = floorElevator;
				Vector3 pos = rider.transform.position;
				rider.transform.position = new Vector3(pos.x, -65.5f + floorElevator * Ma.floorHeight, pos.z);
				if (rider.isHuman)
					ReposCamera();
			}
		}
		if (sound)
			Ma.Sounds.ElevatorStop(true);
		moving = false;
		if (carry) {
			Leave();
		} else if (!rider.isHuman) {
			// Started here rather than on the IA, so that ResetElevator also stops it.
			Player p = rider;
			StartCoroutine(p.Ia.SelectFloor());
			// SelectFloor drops the request at minute 0 of the first and last hour; the rival then
			// gets out instead of holding the cabin.
			yield return new WaitForSeconds(1f);
			if (rider == p && !moving)
				Leave();
		} else if (HeroSelectedFloor != NoFloor) {
			GoElevator(HeroSelectedFloor);
		} else {
			Ma.ElevatorMapScript.Show();
		}
	}

	/// <summary>
	/// Takes the player in the cabin to floor. Reached by SendMessage with an int (ElevatorFloor)
	/// or a float (IA.destFloor), both converted to this float parameter.
	/// </summary>
	public void GoElevator(float floor){
		if (rider == null || moving)
			return;
		Ma.ElevatorMapScript.Hide();
		rider.PausePlayer();
		StartCoroutine(Ride(Mathf.Clamp((int)floor, MinFloor, MaxFloor), true));
	}

	/// <summary>
	/// The hero leaves the cabin without riding: the map closes and the hero stays at the door.
	/// </summary>
	public IEnumerator ExitElevator(){
		Ma.ElevatorMapScript.Hide();
		if (rider != null && rider.isHuman && !moving)
			Leave();
		yield break;
	}

	void Leave(){
		Player p = rider;
		rider = null;
		p.MoveScript.ResetY();
		p.UnpausePlayer();
		if (p.isHuman) {
			HeroInElevator = false;
			ResetHeroSelectedFloor();
			// Resumes the walk parked before the ride, if any.
			p.MoveScript.ResetTarget(false);
			p.MoveScript.DoDelayed();
		} else {
			p.Ia.StartCoroutine("ExitElevator");
		}
		NextRider();
	}

	public void ResetHeroSelectedFloor(){
		HeroSelectedFloor = NoFloor;
	}

	/// <summary>
	/// New day: everyone waiting or riding is let go and the cabin returns to the ground floor.
	/// </summary>
	public void ResetElevator(){
		if (rider != null)
			rider.UnpausePlayer();
		foreach (Player p in waiting) {
			p.UnpausePlayer();
		}
		ReposElevator(0);
	}

	/// <summary>
	/// Puts the empty cabin on floor, dropping any ride in progress (used after a load).
	/// </summary>
	public void ReposElevator(int floor){
		StopAllCoroutines();
		rider = null;
		moving = false;
		waiting.Clear();
		HeroInElevator = false;
		ResetHeroSelectedFloor();
		floorElevator = floor;
	}

	/// <summary>
	/// Puts the main and background cameras on the hero's floor (at floor 0 they sit at local
	/// heights -87 and 3, as ResetInitialPositions sets them).
	/// </summary>
	public void ReposCamera(){
		float y = Ma.HeroScript.pFloor * Ma.floorHeight;
		Transform cam = Camera.main.transform;
		cam.localPosition = new Vector3(cam.localPosition.x, -87 + y, cam.localPosition.z);
		Transform bgCam = GameObject.Find("BackgroundCamera").transform;
		bgCam.localPosition = new Vector3(bgCam.localPosition.x, 3 + y, bgCam.localPosition.z);
	}

	/// <summary>
	/// One step of the cameras along with the hero on the cave stairs: up when direction is not 0,
	/// down otherwise, 3 units like the hero.
	/// </summary>
	public void CameraMove(int direction){
		float step = direction != 0 ? 3f : -3f;
		Transform cam = Camera.main.transform;
		cam.localPosition = new Vector3(cam.localPosition.x, cam.localPosition.y + step, cam.localPosition.z);
		Transform bgCam = GameObject.Find("BackgroundCamera").transform;
		bgCam.localPosition = new Vector3(bgCam.localPosition.x, bgCam.localPosition.y + step, bgCam.localPosition.z);
	}
}
