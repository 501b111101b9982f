/*
 * Serializable record of one event: its identity, bonus arrays, delivery time, and the state of
 * reporter assignment, chosen options and awarded fame.
 */
using UnityEngine;
using System;

[Serializable]
public class Event{
	
	//Data
	public int eId = 0;
	public int eGenre = 0;
	public float[] eOpBonus;
	public float[] eHourBonus;
	
	public int HourDeliver = 0;
	public int MinuteDeliver = 0;
	
	//State
	public int ReporterAssigned = -1;
	public bool ActionTaken = false;

	public bool EventDelivered = false;
	public bool FameAwarded = false;
	
	public int OptionSelected = -1;
	
	public int Reporter1 = -1;
	public int Reporter2 = -1;
	public int Reporter3 = -1;
	
	public int Option1 = -1;
	public int Option2 = -1;
	public int Option3 = -1;
	
	public Event(){
		
	}
	
}
