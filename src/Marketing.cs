/*
 * Serializable record of one marketing entry: its cost, required level, time, owner (-1 when
 * unowned) and block progress counters.
 */
using System;

[System.Serializable]
public class Marketing
{
  public int maId;
  public int maOwner = -1;
  public string maName;
  public float maIncrement;
  public int maCost;
  public int maReqLevel;
  public int maTime;
  public int maBlocks = 5;
  public int maBlocksDone;
  public int maBlocksTemporal;

  public Marketing()
  {
  }
}
