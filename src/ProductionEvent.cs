/*
 * Serializable data record for a production event. Each outcome field comes in a Yes and No pair
 * for the two answers, covering time, money, actor, genre and production bonuses. Ids default to
 * -1 and texts to empty.
 */
using UnityEngine;

[System.Serializable]
public class ProductionEvent  {

	public int peId = -1;
	public int peType = -1;
	public string peText = string.Empty;
	public string peTextYes = string.Empty;
	public string peTextNo = string.Empty;
	public int peSender = -1;
	public float peTimeYes;
	public float peTimeNo;
	public int peMoneyYes;
	public int peMoneyNo;
	public float peBonusActor1Yes;
	public float peBonusActor2Yes;
	public float peBonusActor1No;
	public float peBonusActor2No;
	public float[] peBonusGenre1Yes;
	public float[] peBonusGenre2Yes;
	public float[] peBonusGenre1No;
	public float[] peBonusGenre2No;
	public float[] peBonusProductionYes;
	public float[] peBonusProductionNo;
	public float peBonusEspYes;
	public float peBonusEspNo;
	
}
