/*
 * Builds the catalogue of marketing entries in Ma.Gc.Marketings, indexed by maId, and tracks who
 * owns each one and how far it has progressed. GenerateMarketings inserts fifteen entries: three
 * runs of five that share the same level, cost, time and increment ladder. buyMarketing claims an
 * unowned entry for a player and adds its id to that player's pMarketings. successMarketing counts
 * finished blocks and, once they reach maBlocks, calls sellMarketing. sellMarketing removes the id
 * from the player, resets the entry to unowned and then calls Ma.Au and Ma.Pa. An owner of -1
 * means the entry is available.
 */
using System;
using UnityEngine;

public class Marketings
{
  public MainClass Ma;

  public Marketings()
  {
  }

  /// <summary>
  /// The other methods index Ma.Gc.Marketings by id, so the entries inserted here have to exist
  /// before they run.
  /// </summary>
  public void InitMarketings()
  {
	  this.GenerateMarketings();
  }

  private void GenerateMarketings()
  {
	  // Each Insert places an entry at position maId. Ids go in ascending order from 0, so each
	  // insert lands at the end and list index equals maId. An out-of-order insert would shift the
	  // later indexes.
	  Marketing marketing = new Marketing();
	  marketing.maId = 0;
	  marketing.maReqLevel = 1;
	  marketing.maCost = 25000;
	  marketing.maTime = 120;
	  marketing.maIncrement = 4f;
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 1,
		  maReqLevel = 2,
		  maCost = 50000,
		  maTime = 240,
		  maIncrement = 8f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 2,
		  maReqLevel = 3,
		  maCost = 100000,
		  maTime = 360,
		  maIncrement = 12f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 3,
		  maReqLevel = 4,
		  maCost = 150000,
		  maTime = 480,
		  maIncrement = 16f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 4,
		  maReqLevel = 5,
		  maCost = 200000,
		  maTime = 600,
		  maIncrement = 20f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  // Ids 5 to 9 repeat the first run's ladder: level 1 to 5, cost 25000 to 200000, time 120 to
	  // 600, increment 4 to 20.
	  marketing = new Marketing();
	  marketing.maId = 5;
	  marketing.maReqLevel = 1;
	  marketing.maCost = 25000;
	  marketing.maTime = 120;
	  marketing.maIncrement = 4f;
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 6,
		  maReqLevel = 2,
		  maCost = 50000,
		  maTime = 240,
		  maIncrement = 8f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 7,
		  maReqLevel = 3,
		  maCost = 100000,
		  maTime = 360,
		  maIncrement = 12f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 8,
		  maReqLevel = 4,
		  maCost = 150000,
		  maTime = 480,
		  maIncrement = 16f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 9,
		  maReqLevel = 5,
		  maCost = 200000,
		  maTime = 600,
		  maIncrement = 20f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  // Ids 10 to 14 repeat the same ladder a third time.
	  marketing = new Marketing();
	  marketing.maId = 10;
	  marketing.maReqLevel = 1;
	  marketing.maCost = 25000;
	  marketing.maTime = 120;
	  marketing.maIncrement = 4f;
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 11,
		  maReqLevel = 2,
		  maCost = 50000,
		  maTime = 240,
		  maIncrement = 8f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 12,
		  maReqLevel = 3,
		  maCost = 100000,
		  maTime = 360,
		  maIncrement = 12f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 13,
		  maReqLevel = 4,
		  maCost = 150000,
		  maTime = 480,
		  maIncrement = 16f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
	  marketing = new Marketing()
	  {
		  maId = 14,
		  maReqLevel = 5,
		  maCost = 200000,
		  maTime = 600,
		  maIncrement = 20f
	  };
	  Ma.Gc.Marketings.Insert(marketing.maId, marketing);
  }

  /// <summary>
  /// Only the entry is reset here; sellMarketing removes the id from the player's pMarketings
  /// before calling this.
  /// </summary>
  private void ResetMk(int maId)
  {
	  Marketing item = Ma.Gc.Marketings[maId];
	  item.maBlocksDone = 0;
	  item.maBlocksTemporal = 0;
	  item.maOwner = -1;
  }

  public bool hasMarketing(int hMa, int hPlayer)
  {
	  if (Ma.DebugMode)
	  {
		  Debug.Log(string.Concat(new object[]
			  {
				 "++ Player [", 
				 hPlayer, 
				 "] ¿owner of [", 
				 hMa, 
				 "]? [REAL OWNER] -> ", 
				 Ma.Gc.Marketings[hMa].maOwner
			  }));
	  }
	  // True only when the stored owner equals hPlayer, so an unowned entry (-1) matches no player
	  // index of zero or more.
	  if (Ma.Gc.Marketings[hMa].maOwner == hPlayer)
	  {
		  return true;
	  }
	  return false;
  }

  public void increaseTemporal(int idMk)
  {
	  if (Ma.DebugMode)
	  {
		  Debug.Log("INCREASE TEMPORAL MK->" + idMk);
	  }
	  // maBlocksTemporal is capped at maBlocks, which defaults to 5, so a sixth call on a fresh
	  // entry leaves it at 5.
	  if (Ma.Gc.Marketings[idMk].maBlocks > Ma.Gc.Marketings[idMk].maBlocksTemporal)
	  {
		  Marketing item = Ma.Gc.Marketings[idMk];
		  int num = item.maBlocksTemporal;
		  item.maBlocksTemporal = num + 1;
	  }
  }

  /// <summary>
  /// Returns 0 on success and 1 when the entry already has an owner; the failing case changes
  /// nothing.
  /// </summary>
  public int buyMarketing(int bPlayer, int bMa)
  {
	  int num = 0;
	  int num1 = bMa;
	  if (Ma.DebugMode)
	  {
		  Debug.Log(string.Concat("*** Player [", bPlayer, "] wants to buy marketing [", bMa, "]"));
	  }
	  if (Ma.Gc.Marketings[bMa].maOwner == -1)
	  {
		  // The id is added to the player's list and the owner is set together; both counters
		  // restart at zero for the new owner.
		  Ma.Gc.Players[bPlayer].pMarketings.Add(num1);
		  Ma.Gc.Marketings[bMa].maOwner = bPlayer;
		  Ma.Gc.Marketings[bMa].maBlocksDone = 0;
		  Ma.Gc.Marketings[bMa].maBlocksTemporal = 0;
		  if (Ma.DebugMode)
		  {
			  Debug.Log(string.Concat(new object[]
				  {
					 "+ SUCCESS + Player [", 
					 bPlayer, 
					 "] bought marketing [", 
					 bMa, 
					 "]"
				  }));
		  }
	  }
	  else
	  {
		  if (Ma.DebugMode)
		  {
			  Debug.Log(string.Concat(new object[]
				  {
					 "- ERROR - Cant buy marketing [", 
					 bMa, 
					 "] already owned by [", 
					 Ma.Gc.Marketings[bMa].maOwner, 
					 "]"
				  }));
		  }
		  num = 1;
	  }
	  return num;
  }

  public bool availableMarketing(int maId)
  {
	  if (Ma.Gc.Marketings[maId].maOwner == -1)
	  {
		  return true;
	  }
	  return false;
  }

  public void successMarketing(int maId, int sPlayer)
  {
	  int num = maId;
	  if (Ma.DebugMode)
	  {
		  Debug.Log(string.Concat(new object[]
			  {
				 "[SUCESS MARKETING] ", 
				 maId, 
				 ",", 
				 Ma.Gc.Marketings.Count, 
				 ",", 
				 Ma.Gc.Marketings[maId].maBlocks
			  }));
	  }
	  Marketing item = Ma.Gc.Marketings[maId];
	  // Each call adds one finished block. With maBlocks 5, the fifth call triggers the sale, and
	  // ResetMk then sets maBlocksDone back to 0. Ownership is checked only inside sellMarketing:
	  // if sPlayer is not the owner, the count still rises and nothing is sold.
	  item.maBlocksDone = item.maBlocksDone + 1;
	  if (item.maBlocksDone >= item.maBlocks)
	  {
		  this.sellMarketing(num, sPlayer);
	  }
  }

  public void sellMarketing(int bMarketing, int bPlayer)
  {
	  if (Ma.DebugMode)
	  {
		  Debug.Log(string.Concat("*** Player [", bPlayer, "] wants to sell marketing [", bMarketing, "]"));
	  }
	  // Selling needs two things: the owner must be bPlayer, and the id must be in that player's
	  // pMarketings. If either is false, nothing changes.
	  if (this.hasMarketing(bMarketing, bPlayer))
	  {
		  int num = Ma.Gc.Players[bPlayer].pMarketings.IndexOf(bMarketing);
		  if (num > -1)
		  {
			  Ma.Gc.Players[bPlayer].pMarketings.RemoveAt(num);
			  this.ResetMk(bMarketing);
			  if (Ma.DebugMode)
			  {
				  Debug.Log(string.Concat(new object[]
					  {
						 "+ SUCCESS + Player [", 
						 bPlayer, 
						 "] sold marketing [", 
						 bMarketing, 
						 "]"
					  }));
			  }
			  // Ma.Au.removeMarketing gets the sold id and player, then Ma.Pa.RefreshType runs;
			  // both are called after the entry is already unowned.
			  Ma.Au.removeMarketing(bMarketing, bPlayer);
			  Ma.Pa.RefreshType();
		  }
	  }
	  else if (Ma.DebugMode)
	  {
		  Debug.Log(string.Concat(new object[]
			  {
				 "- ERROR - Cant sell marketing [", 
				 bMarketing, 
				 "], doesnt belong to the player [", 
				 bPlayer, 
				 "]"
			  }));
	  }
  }
}
