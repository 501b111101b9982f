/*
 * Loads sprite sets from the Resources folders when the component wakes and builds a name-to-index
 * dictionary for each set except the elevator set. Each Get…ByName method maps a sprite name to
 * its index through that set's dictionary and returns the sprite at that index in the matching
 * array. The lookups depend on the dictionaries, so they give results only after Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesClass : MonoBehaviour {

	/// <summary>
	/// elevatorResources gets no name dictionary, so its sprites can be reached only by array
	/// index.
	/// </summary>
	public Sprite[] elevatorResources;
	public Sprite[] parrillaResources;
	public Sprite[] audienceResources;
	public Sprite[] screenResources;
	public Sprite[] itemResources;
	public Sprite[] workerResources;
	public Sprite[] actorResources;
	public Sprite[] actorLegoResources;
	public Sprite[] tvResources;
	public Sprite[] tvThumbResources;
	public Sprite[] upgradeResources;
	/// <summary>
	/// Each dictionary maps a sprite's name to its position in the matching array, for example the
	/// name of parrillaResources[3] maps to 3.
	/// </summary>
	public Dictionary<string, int> parrillaNames = new Dictionary<string, int>();
	public Dictionary<string, int> audienceNames = new Dictionary<string, int>();
	public Dictionary<string, int> screenNames = new Dictionary<string, int>();
	public Dictionary<string, int> itemNames = new Dictionary<string, int>();
	public Dictionary<string, int> workerNames = new Dictionary<string, int>();
	public Dictionary<string, int> actorNames = new Dictionary<string, int>();
	public Dictionary<string, int> actorLegoNames = new Dictionary<string, int>();
	public Dictionary<string, int> tvNames = new Dictionary<string, int>();
	public Dictionary<string, int> tvThumbNames = new Dictionary<string, int>();
	public Dictionary<string, int> upgradeNames = new Dictionary<string, int>();
	
	/// <summary>
	/// i and max are loop counters that every indexing loop in Awake reuses.
	/// </summary>
	int i;
	int max;

	void Awake()
	{
		// Resources.LoadAll returns an empty array for a folder with no sprites, and the
		// dictionary for that set then stays empty.
		elevatorResources = Resources.LoadAll<Sprite>("elevator");
		parrillaResources = Resources.LoadAll<Sprite>("parrillaItems");
		audienceResources = Resources.LoadAll<Sprite>("audience");
		screenResources = Resources.LoadAll<Sprite>("screenItems");
		itemResources = Resources.LoadAll<Sprite>("items");
		workerResources = Resources.LoadAll<Sprite>("workerItems");
		actorResources = Resources.LoadAll<Sprite>("actorItems");
		actorLegoResources = Resources.LoadAll<Sprite>("actorLego");
		upgradeResources = Resources.LoadAll<Sprite>("upgradeItems");
		tvResources = Resources.LoadAll<Sprite>("tv/");
		tvThumbResources = Resources.LoadAll<Sprite>("tvthumb/");
		
		// This call frees assets that nothing references. The sprites just loaded stay in memory
		// because the arrays hold them.
		Resources.UnloadUnusedAssets();
		
		max = parrillaResources.Length;
		i = 0;
		while(i < max)
		{
			// The indexer assignment does not throw on a repeated name, unlike Add. If two sprites
			// share a name, the later index replaces the earlier one.
			parrillaNames[parrillaResources[i].name] = i;
			i++;
		}
		
		max = audienceResources.Length;
		i = 0;
		while(i < max)
		{
			audienceNames[audienceResources[i].name] = i;
			i++;
		}
		
		max = screenResources.Length;
		i = 0;
		while(i < max)
		{
			screenNames[screenResources[i].name] = i;
			i++;
		}
		
		max = itemResources.Length;
		i = 0;
		while(i < max)
		{
			itemNames[itemResources[i].name] = i;
			i++;
		}

		max = workerResources.Length;
		i = 0;
		while(i < max)
		{
			workerNames[workerResources[i].name] = i;
			i++;
		}
		
		max = actorResources.Length;
		i = 0;
		while(i < max)
		{
			actorNames[actorResources[i].name] = i;
			i++;
		}

		max = actorLegoResources.Length;
		i = 0;
		while(i < max)
		{
			actorLegoNames[actorLegoResources[i].name] = i;
			i++;
		}

		max = upgradeResources.Length;
		i = 0;
		while(i < max)
		{
			upgradeNames[upgradeResources[i].name] = i;
			i++;
		}

		// The tv and tvthumb folders were loaded with a trailing slash, but they are indexed the
		// same way as the other sets.
		max = tvResources.Length;
		i = 0;
		while(i < max)
		{
			tvNames[tvResources[i].name] = i;
			i++;
		}
		
		max = tvThumbResources.Length;
		i = 0;
		while(i < max)
		{
			tvThumbNames[tvThumbResources[i].name] = i;
			i++;
		}
	}
	
	/// <summary>
	/// An unknown name makes the dictionary lookup throw KeyNotFoundException. Every getter below
	/// behaves the same way.
	/// </summary>
	public Sprite GetParrillaByName(string name)
	{
		Sprite s = parrillaResources[parrillaNames[name]];
		return s;
	}
	
	public Sprite GetAudienceByName(string name)
	{
		Sprite s = audienceResources[audienceNames[name]];
		return s;
	}

	public Sprite GetScreenByName(string name)
	{
		Sprite s = screenResources[screenNames[name]];
		return s;
	}
	
	public Sprite GetItemByName(string name)
	{
		Sprite s = itemResources[itemNames[name]];
		return s;
	}

	public Sprite GetWorkerByName(string name)
	{
		Sprite s = workerResources[workerNames[name]];
		return s;
	}
	
	public Sprite GetActorByName(string name)
	{
		Sprite s = actorResources[actorNames[name]];
		return s;
	}

	public Sprite GetActorLegoByName(string name)
	{
		Sprite s = actorLegoResources[actorLegoNames[name]];
		return s;
	}

	public Sprite GetUpgradeByName(string name)
	{
		Sprite s = upgradeResources[upgradeNames[name]];
		return s;
	}

	public Sprite GetTVByName(string name)
	{
		Sprite s = tvResources[tvNames[name]];
		return s;
	}
	
	public Sprite GetTVThumbByName(string name)
	{
		Sprite s = tvThumbResources[tvThumbNames[name]];
		return s;
	}
}
