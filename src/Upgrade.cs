/*
 * Plain data record of integer and string fields, marked serializable, without behavior.
 */
using UnityEngine;

[System.Serializable]
public class Upgrade
{
	public int uId;
	public int uCost;
	public int uReqFame;
	public int uReqUpgrade;
	public string uSprite;
	public int uOrder;
}
