/*
 * A clickable spot for a worker: clicking opens the working screen for workerId or, when workerId
 * is -1, the worker list for this spot's index. The hover text is set in Start and again by
 * RemoveWorker.
 */
using UnityEngine;

public class WorkerScript : MonoBehaviour
{
	public MainClass Ma;
	
	public int owner;
	
	public int index;
	public int floor;
	public int workerId = -1;
	
	ItemMouseOver IMO;
	
	// Use this for initialization
	void Start ()
	{
		IMO = GetComponent<ItemMouseOver>();
		DoTip();
	}
	
	public void DoWorker()
	{
		if (workerId > -1)
		{
			Ma.S_WorkerWorking.ShowScreen(workerId);
		}
		else
		{
			if (Ma.DebugMode) Debug.Log("INDEX->" + index);
			Ma.S_Workers.ShowScreen(index);
		}
	}
	
	public void RemoveWorker()
	{
		workerId = -1;
		DoTip();
	}

	public void DoTip()
	{
		if (workerId == -1)
		{
			IMO.description = Ma.Gts.TheTxt[28, Ma.Gc.Lang];
		}
		else
		{
			Worker auxWorker = Ma.Gc.Workers[workerId];
			IMO.description = (auxWorker.wTotalName + "\n" + Ma.Gts.TypeWorker[auxWorker.wType, Ma.Gc.Lang].ToUpper() + " " + Ma.Gts.TheTxt[29, Ma.Gc.Lang] + " " + auxWorker.wLevel);
		}
	}
}
