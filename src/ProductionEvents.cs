/*
 * Builds, refreshes and randomly picks the "production events" kept in the shared list
 * Ma.Gc.ProductionEvents. fillEvents appends one hard-coded ProductionEvent per peId from 0 to 39.
 * Each event gets a type (1, 2 or 3), a sender value, a time and money value for each answer, and
 * bonus values whose fields depend on the type. The three text fields are looked up in
 * Ma.Gts.TheProductEvents by peId and the current Ma.Gc.Lang, and ReplaceEvents repeats that
 * lookup for events already in the list. giveEventByType draws random list positions until one
 * holds an event of the requested type, and returns that position.
 */
using UnityEngine;

/// <summary>
/// Keeps no data of its own: every method reads or writes the event list and language index on
/// Ma.Gc and the text table on Ma.Gts.
/// </summary>
public class ProductionEvents {

	/// <summary>
	/// Must be assigned before any method is called, because every method reaches Ma.Gc and most
	/// also reach Ma.Gts without a null check.
	/// </summary>
	public MainClass Ma;
	
	/// <summary>
	/// Returns a random list position (not a peId) whose event has peType equal to type, using
	/// rejection sampling: it draws uniform positions and discards those of other types, so each
	/// matching event is equally likely. The list must already hold at least one event of that
	/// type, because the loop ends only when a match is drawn.
	/// </summary>
	public int giveEventByType(int type)
	{
		// Read once before the loop; the loop never changes the list, so the bound stays valid for
		// every draw.
		var eventsCount = Ma.Gc.ProductionEvents.Count;
		var take = -1;
		var loop = false;
		while (!loop)
		{
			// The integer overload of UnityEngine.Random.Range excludes its upper bound, so take
			// runs from 0 to eventsCount - 1. With the 40 events from fillEvents, 12 are type 3,
			// so each draw matches with chance 12/40 = 0.3 and about 3.3 draws are needed on
			// average. For type 2 (17 events) the chance is 17/40.
			take = Random.Range(0, eventsCount);
			var actualEvent = Ma.Gc.ProductionEvents[take];
			// Each event in the list is read without a null check here, unlike in ReplaceEvents.
			if (actualEvent.peType == type)
			{
				loop = true;
			}
		}
		// This is the index into Ma.Gc.ProductionEvents, which differs from peId after fillEvents.
		// For example, index 6 holds peId 1, because six type-1 events are appended before it.
		return take;
	}

	/// <summary>
	/// Rewrites peText, peTextYes and peTextNo on every event already in the list from the text
	/// table, using each event's peId and the current Ma.Gc.Lang. Ids, types, money, times and
	/// bonuses are left unchanged, so events keep their values while their texts follow the
	/// language index.
	/// </summary>
	public void ReplaceEvents()
	{
		for (int i = 0; i < Ma.Gc.ProductionEvents.Count; i++) {
			var actEvent = Ma.Gc.ProductionEvents [i];

			// Null entries are skipped, so a gap in the list causes no exception here.
			if (actEvent != null) {
				// The table is indexed as [peId, slot, language]. Slot 0 fills peText, slot 1
				// fills peTextYes and slot 2 fills peTextNo, the same layout fillEvents uses.
				// Every peId in the list therefore needs a row in the table for the current
				// language.
				actEvent.peText = Ma.Gts.TheProductEvents[actEvent.peId, 0, Ma.Gc.Lang];
				actEvent.peTextYes = Ma.Gts.TheProductEvents[actEvent.peId, 1, Ma.Gc.Lang];
				actEvent.peTextNo = Ma.Gts.TheProductEvents[actEvent.peId, 2, Ma.Gc.Lang];
			}
		}
	}

	/// <summary>
	/// Appends 40 events, one for each peId from 0 to 39, without clearing the list first, so
	/// calling it twice leaves each peId in the list twice. The texts are resolved once, with
	/// whatever Ma.Gc.Lang holds at the time of the call, so ReplaceEvents is needed to follow a
	/// later language change. The append order groups events by type only partly: six type-1
	/// events, then seventeen type-2, then twelve type-3, then five more type-1.
	/// </summary>
	public void fillEvents()
	{
		// Each block follows the same pattern: a new ProductionEvent, its id, type and sender,
		// three text lookups, the yes and no time and money values, then the type-specific bonus
		// fields, and finally Add. This first event lands at list index 0 if the list started
		// empty.
		var theEvent = new ProductionEvent ();
		theEvent.peId = 0;
		theEvent.peType = 1;
		theEvent.peSender = 2;
		// The text lookup uses the peId set just above, so peId must be assigned before these
		// three lines.
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		// This event differs between its answers in time (0 on yes, 10 on no) and in money (-1000
		// on yes, 0 on no). Yes and no always get their own value pair in every block.
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 10f;
		theEvent.peMoneyYes = -1000;
		theEvent.peMoneyNo = 0;
		// Type-1 events carry four actor values (two per answer) and four genre arrays. This one
		// sets all four actor values to zero, so only its genre arrays differ by answer.
		theEvent.peBonusActor1Yes = 0f;
		theEvent.peBonusActor2Yes = 0f;
		theEvent.peBonusActor1No = 0f;
		theEvent.peBonusActor2No = 0f;
		// Each array has 12 entries read by position. On yes, the first array holds 0.2 everywhere
		// except positions 1 and 4 (-0.1). The second array follows the same pattern at half the
		// size, 0.1 and -0.1.
		theEvent.peBonusGenre1Yes = new float[]{0.2f, -0.1f, 0.2f, 0.2f, -0.1f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f};
		theEvent.peBonusGenre2Yes = new float[]{0.1f, -0.1f, 0.1f, 0.1f, -0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		// On no, the first array is -0.1 at every position. The second raises positions 1 and 4 to
		// 0.2, reversing the yes pattern at those two positions.
		theEvent.peBonusGenre1No = new float[]{-0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f};
		theEvent.peBonusGenre2No = new float[]{-0.1f, 0.2f, -0.1f, -0.1f, 0.2f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f};
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		// peId 3 is appended second, so it sits at list index 1; ids and list positions diverge
		// from here on.
		theEvent.peId = 3;
		theEvent.peType = 1;
		theEvent.peSender = 1;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		// The actor values here trade off: yes gives +0.2 and -0.1, no gives -0.1 and +0.1, and no
		// money is charged on no.
		theEvent.peBonusActor1Yes = 0.2f;
		theEvent.peBonusActor2Yes = -0.1f;
		theEvent.peBonusActor1No = -0.1f;
		theEvent.peBonusActor2No = 0.1f;
		// These genre arrays are set to null rather than to zero-filled arrays, so this event has
		// no per-position genre values for either answer.
		theEvent.peBonusGenre1Yes = null;
		theEvent.peBonusGenre2Yes = null;
		theEvent.peBonusGenre1No = null;
		theEvent.peBonusGenre2No = null;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 4;
		theEvent.peType = 1;
		theEvent.peSender = 2;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 10f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		// The actor values reverse between answers: yes lowers the first (-0.3) and raises the
		// second (+0.2), and no does the opposite with 0.2 and -0.2.
		theEvent.peBonusActor1Yes = -0.3f;
		theEvent.peBonusActor2Yes = 0.2f;
		theEvent.peBonusActor1No = 0.2f;
		theEvent.peBonusActor2No = -0.2f;
		theEvent.peBonusGenre1Yes = null;
		theEvent.peBonusGenre2Yes = null;
		theEvent.peBonusGenre1No = null;
		theEvent.peBonusGenre2No = null;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 5;
		theEvent.peType = 1;
		theEvent.peSender = 2;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		// Unlike the events above, the time value of 10 falls on yes, together with a money change
		// of -2000.
		theEvent.peTimeYes = 10f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -2000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusActor1Yes = -0.1f;
		theEvent.peBonusActor2Yes = 0.3f;
		theEvent.peBonusActor1No = 0f;
		theEvent.peBonusActor2No = -0.1f;
		theEvent.peBonusGenre1Yes = null;
		theEvent.peBonusGenre2Yes = null;
		theEvent.peBonusGenre1No = null;
		theEvent.peBonusGenre2No = null;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 6;
		theEvent.peType = 1;
		theEvent.peSender = 1;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 10f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusActor1Yes = 0f;
		theEvent.peBonusActor2Yes = 0f;
		theEvent.peBonusActor1No = 0f;
		theEvent.peBonusActor2No = 0f;

		// The four arrays are paired so that each no array is the exact negation of its yes array
		// at every position. For example, position 1 is 0.3 on yes and -0.3 on no, and position 9
		// is -0.3 on yes and 0.3 on no. Both sets of arrays hold the same values.
		theEvent.peBonusGenre1Yes = new float[]{-0.1f, 0.3f, -0.1f, -0.1f, 0.2f, -0.1f, -0.1f, -0.1f, -0.2f, -0.3f, -0.1f, -0.1f};
		theEvent.peBonusGenre2Yes = new float[]{-0.1f, 0.3f, -0.1f, -0.1f, 0.2f, -0.1f, -0.1f, -0.1f, -0.2f, -0.3f, -0.1f, -0.1f};
		theEvent.peBonusGenre1No = new float[]{0.1f, -0.3f, 0.1f, 0.1f, -0.2f, 0.1f, 0.1f, 0.1f, 0.2f, 0.3f, 0.1f, 0.1f};
		theEvent.peBonusGenre2No = new float[]{0.1f, -0.3f, 0.1f, 0.1f, -0.2f, 0.1f, 0.1f, 0.1f, 0.2f, 0.3f, 0.1f, 0.1f};
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 7;
		theEvent.peType = 1;
		theEvent.peSender = 1;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusActor1Yes = 0f;
		theEvent.peBonusActor2Yes = 0f;
		theEvent.peBonusActor1No = 0f;
		theEvent.peBonusActor2No = 0f;
		// Here yes and no are not exact negations: position 0 is 0.3 on yes but -0.2 on no, and
		// position 3 is -0.3 on yes and 0.3 on no.
		theEvent.peBonusGenre1Yes = new float[]{0.3f, 0.1f, 0.1f, -0.3f, 0.1f, 0.1f, 0.1f, 0.1f, -0.1f, 0.1f, 0.1f, 0.2f};
		theEvent.peBonusGenre2Yes = new float[]{0.3f, 0.1f, 0.1f, -0.3f, 0.1f, 0.1f, 0.1f, 0.1f, -0.1f, 0.1f, 0.1f, 0.2f};
		theEvent.peBonusGenre1No = new float[]{-0.2f, -0.1f, -0.1f, 0.3f, -0.1f, -0.1f, -0.1f, -0.1f, 0.1f, -0.1f, -0.1f, -0.2f};
		theEvent.peBonusGenre2No = new float[]{-0.2f, -0.1f, -0.1f, 0.3f, -0.1f, -0.1f, -0.1f, -0.1f, 0.1f, -0.1f, -0.1f, -0.2f};
		Ma.Gc.ProductionEvents.Add (theEvent);

		// The first type-2 event, at list index 6. Type-2 blocks set no actor or genre fields, so
		// those keep whatever ProductionEvent starts them with, and they use two 10-entry
		// production arrays instead.
		theEvent = new ProductionEvent ();
		theEvent.peId = 1;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		// In each type-2 event, exactly one of the two arrays holds a single nonzero entry of +1
		// or -1; here it is +1.0 at position 4 on yes.
		theEvent.peBonusProductionYes = new float[]{0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		// new float[10] holds ten zeros, so answering no changes no production position for this
		// event.
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 8;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -7500;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[10];
		// This time the nonzero entry sits in the no array: -1.0 at position 9, while yes costs
		// 7500 and leaves every position at zero.
		theEvent.peBonusProductionNo = new float[]{0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, -1.0f};
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 9;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		// A positive money value of 10000 on yes, paired with -1.0 at position 5.
		theEvent.peMoneyYes = 10000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[]{0.0f, 0.0f, 0.0f, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 10;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		// Position 5 again, now with +1 on yes, so peId 9 and peId 10 affect the same position
		// with opposite signs.
		theEvent.peBonusProductionYes = new float[]{0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 11;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 10000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[]{0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 12;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 15f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		// The trailing comma is allowed in a C# array initializer and adds no element, so this
		// array still has 10 entries, with -1.0 at position 6.
		theEvent.peBonusProductionYes = new float[]{0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f,};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 13;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		// A yes time of 15 is shared with peId 13, which puts +1 at the same position 6.
		theEvent.peTimeYes = 15f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[]{0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 14;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 10000;
		theEvent.peMoneyNo = 0;
		// Position 0 gets +1 here and -1 in peId 15, the next block.
		theEvent.peBonusProductionYes = new float[]{1f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 15;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 5000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[]{-1f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 16;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -10000;
		theEvent.peMoneyNo = 0;
		// Position 1 gets +1 here (cost 10000) and -1 in peId 17 (cost 5000).
		theEvent.peBonusProductionYes = new float[]{0f, 1f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 17;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[]{0f, -1f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 18;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -10000;
		theEvent.peMoneyNo = 0;
		// Position 2 gets -1 here and +1 in peId 19, the next block.
		theEvent.peBonusProductionYes = new float[]{0.0f, 0.0f, -1f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 19;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[]{0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 20;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		// The only event whose money change falls on no (-5000) rather than yes; its yes answer
		// instead sets -1 at position 8.
		theEvent.peMoneyNo = -5000;
		theEvent.peBonusProductionYes = new float[]{0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, -1f, 0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 21;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		// Position 3 receives its only nonzero production entry among these events: +1 on yes, at
		// no money cost.
		theEvent.peBonusProductionYes = new float[]{0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 0f, 0f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 22;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		// Position 9 gets -1 here, while peId 23 below gives +1 at the same position and peId 8
		// gives -1 on its no answer.
		theEvent.peBonusProductionYes = new float[]{0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, -1f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 23;
		theEvent.peType = 2;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusProductionYes = new float[]{0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 1f};
		theEvent.peBonusProductionNo = new float[10];
		Ma.Gc.ProductionEvents.Add (theEvent);

		// The first type-3 event, at list index 23. Type-3 blocks set only a single Esp value per
		// answer, and no actor, genre or production fields.
		theEvent = new ProductionEvent ();
		theEvent.peId = 2;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		// A yes time of 20 is the largest time value in this method, paired with -10000 money and
		// an Esp change of +0.2 against -0.2 on no.
		theEvent.peTimeYes = 20f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -10000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusEspYes = 0.2f;
		theEvent.peBonusEspNo = -0.2f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 24;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		// Yes lowers the Esp value and no raises it by the same 0.1, at no money cost either way.
		theEvent.peBonusEspYes = -0.1f;
		theEvent.peBonusEspNo = 0.1f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 25;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 10000;
		theEvent.peMoneyNo = 0;
		// Yes brings +10000 money at the cost of -0.1 Esp, while no changes neither.
		theEvent.peBonusEspYes = -0.1f;
		theEvent.peBonusEspNo = 0f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 26;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		// Both answers give the same +0.1, so the choice between them here changes only the texts
		// shown.
		theEvent.peBonusEspYes = 0.1f;
		theEvent.peBonusEspNo = 0.1f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 27;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -10000;
		theEvent.peMoneyNo = 0;
		// Yes costs 10000 for +0.2, while no changes nothing.
		theEvent.peBonusEspYes = 0.2f;
		theEvent.peBonusEspNo = 0f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 28;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 10000;
		theEvent.peMoneyNo = 0;
		// The reverse trade of the previous event: yes gains 10000 money but loses 0.2, and no
		// gives +0.1.
		theEvent.peBonusEspYes = -0.2f;
		theEvent.peBonusEspNo = 0.1f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 29;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -10000;
		theEvent.peMoneyNo = 0;
		// Both answers raise the Esp value, by 0.2 on yes and 0.1 on no, so yes buys an extra 0.1
		// for 10000.
		theEvent.peBonusEspYes = 0.2f;
		theEvent.peBonusEspNo = 0.1f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 30;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		// Here yes only costs -0.1 and no changes nothing; the next event reverses the sign of the
		// yes value.
		theEvent.peBonusEspYes = -0.1f;
		theEvent.peBonusEspNo = 0.0f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 31;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = 0;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusEspYes = 0.1f;
		theEvent.peBonusEspNo = 0.0f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 32;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		// Yes costs 5000 and also lowers the value by 0.2, while no leaves both unchanged.
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusEspYes = -0.2f;
		theEvent.peBonusEspNo = 0.0f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 33;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusEspYes = 0.1f;
		theEvent.peBonusEspNo = 0.0f;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 34;
		theEvent.peType = 3;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		// Yes costs 5000 with no Esp change, and only no gives +0.1.
		theEvent.peBonusEspYes = 0.0f;
		theEvent.peBonusEspNo = 0.1f;
		Ma.Gc.ProductionEvents.Add (theEvent);


		// A type-1 event appended after the type-3 block, at list index 35. Events of one type are
		// therefore not contiguous in the list; giveEventByType draws from every position, so the
		// order does not affect which types it can find.
		theEvent = new ProductionEvent ();
		theEvent.peId = 35;
		theEvent.peType = 1;
		theEvent.peSender = 1;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		// The only actor change on yes is +0.1 on the first value, and no lowers that same value
		// by 0.2.
		theEvent.peBonusActor1Yes = 0.1f;
		theEvent.peBonusActor2Yes = 0f;
		theEvent.peBonusActor1No = -0.2f;
		theEvent.peBonusActor2No = 0f;
		theEvent.peBonusGenre1Yes = null;
		theEvent.peBonusGenre2Yes = null;
		theEvent.peBonusGenre1No = null;
		theEvent.peBonusGenre2No = null;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 36;
		theEvent.peType = 1;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusActor1Yes = 0f;
		theEvent.peBonusActor2Yes = 0f;
		// Here the bonuses fall on no (+0.1 on both actor values), while yes costs 5000 and
		// changes neither.
		theEvent.peBonusActor1No = 0.1f;
		theEvent.peBonusActor2No = 0.1f;
		theEvent.peBonusGenre1Yes = null;
		theEvent.peBonusGenre2Yes = null;
		theEvent.peBonusGenre1No = null;
		theEvent.peBonusGenre2No = null;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 37;
		theEvent.peType = 1;
		theEvent.peSender = 1;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -10000;
		theEvent.peMoneyNo = 0;
		theEvent.peBonusActor1Yes = 0f;
		theEvent.peBonusActor2Yes = 0f;
		theEvent.peBonusActor1No = 0f;
		theEvent.peBonusActor2No = 0f;
		// The first yes array and the first no array are all zeros, so only the second genre array
		// changes with the answer. In the second array, each no entry is the negation of the yes
		// entry at the same position, for example 0.1 against -0.1 at position 0 and -0.2 against
		// 0.2 at position 4.
		theEvent.peBonusGenre1Yes = new float[]{0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f};
		theEvent.peBonusGenre2Yes = new float[]{0.1f, -0.1f, -0.1f, 0.1f, -0.2f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
		// The bare 0 among the float literals is an int constant that C# converts implicitly to
		// 0f, so this array stays all zeros.
		theEvent.peBonusGenre1No = new float[]{0f,0f,0f,0f,0,0f,0f,0f,0f,0f,0f,0f,0f,0f};
		theEvent.peBonusGenre2No = new float[]{-0.1f, 0.1f, 0.1f, -0.1f, 0.2f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f, -0.1f};
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 38;
		theEvent.peType = 1;
		theEvent.peSender = 0;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		// Both actor values rise by 0.1 on yes for 5000, and no leaves them unchanged.
		theEvent.peBonusActor1Yes = 0.1f;
		theEvent.peBonusActor2Yes = 0.1f;
		theEvent.peBonusActor1No = 0f;
		theEvent.peBonusActor2No = 0f;
		theEvent.peBonusGenre1Yes = null;
		theEvent.peBonusGenre2Yes = null;
		theEvent.peBonusGenre1No = null;
		theEvent.peBonusGenre2No = null;
		Ma.Gc.ProductionEvents.Add (theEvent);

		theEvent = new ProductionEvent ();
		theEvent.peId = 39;
		theEvent.peType = 1;
		theEvent.peSender = 2;
		theEvent.peText = Ma.Gts.TheProductEvents[theEvent.peId, 0, Ma.Gc.Lang];
		theEvent.peTextYes = Ma.Gts.TheProductEvents[theEvent.peId, 1, Ma.Gc.Lang];
		theEvent.peTextNo = Ma.Gts.TheProductEvents[theEvent.peId, 2, Ma.Gc.Lang];
		theEvent.peTimeYes = 0f;
		theEvent.peTimeNo = 0f;
		theEvent.peMoneyYes = -5000;
		theEvent.peMoneyNo = 0;
		// The last event, at list index 39 if the list started empty; after this Add the list
		// holds 40 more entries than before the call.
		theEvent.peBonusActor1Yes = -0.2f;
		theEvent.peBonusActor2Yes = 0.1f;
		// The actor values reverse between answers: yes gives -0.2 and +0.1, and no gives +0.1 and
		// -0.1.
		theEvent.peBonusActor1No = 0.1f;
		theEvent.peBonusActor2No = -0.1f;
		theEvent.peBonusGenre1Yes = null;
		theEvent.peBonusGenre2Yes = null;
		theEvent.peBonusGenre1No = null;
		theEvent.peBonusGenre2No = null;
		Ma.Gc.ProductionEvents.Add (theEvent);
	}
}
