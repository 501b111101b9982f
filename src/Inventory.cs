/*
 * Maps item names to inventory slots and sets or reads each player's slot flag, where 1 means
 * owned. Only "vhs", at slot 0, is registered. Unknown names give -1 and are ignored. After each
 * change, interface button 3 is refreshed.
 */
using UnityEngine;
using System.Collections;

public class Inventory {
	
	public MainClass Ma;
	public Hashtable Items;
	
	public Inventory () {
		Items = new Hashtable();
		Items["vhs"] = 0;
	}
	
	int GetItem (object item) {
		if (item == null || !Items.ContainsKey (item)) return -1;
		return (int) Items[item];
	}
	
	public bool HasItem (string itemObject, int playerId) {
		int item1 = GetItem (itemObject);
		// The playerId must be a valid index into Players.
		if (item1 > -1 && Ma.Gc.Players[playerId].pInventory[item1] == 1) return true;
		return false;
	}
	
	public void GiveItem (string itemObject, int playerId) {
		int item1 = GetItem (itemObject);
		if (item1 > -1) {
			Ma.Gc.Players[playerId].pInventory[item1] = 1;
			Ma.InterfaceButtonArray[3].CheckItems (true);
		}
	}

	public void RemoveItem (string itemObject, int playerId) {
		int item1 = GetItem (itemObject);
		if (item1 > -1) {
			Ma.Gc.Players[playerId].pInventory[item1] = 0;
			Ma.InterfaceButtonArray[3].CheckItems (true);
		}
	}
	
}
