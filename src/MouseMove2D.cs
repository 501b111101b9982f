/*
 * Moves a character sideways along floors, driven by mouse clicks or by calls from other scripts,
 * and runs a named interaction when it reaches its stopping point. Each Update passes a set of
 * gates and turns a fresh click into a raycast hit. It maps the hit object's name to a target
 * position and an action string, moves the transform toward that target, and on arrival fires the
 * action if the floor and owner match. Vector3.zero in target means there is no destination.
 * SetTarget, MoveBack, ResetTarget and DoDelayed change target and action from outside, and
 * DoDelayed restores the step that was set aside when the clicked object lay on another floor.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MouseMove2D : MonoBehaviour
{
	public MainClass Ma;

	/// <summary>
	/// Awake sets this to 0, and SetSpeed fills it in on the first unblocked frame: 100 world units
	/// per second for a human player, 80 otherwise.
	/// </summary>
	private float speed = 1f;
	private Animator animator;
	private string direction = string.Empty;
	private Player player;
	private Camera theCamera;
	/// <summary>
	/// The x at which the character counts as arrived; movement continues while position.x differs
	/// from it, and the pending action fires when they are equal.
	/// </summary>
	private float oriX;
	private float oriZ;
	/// <summary>
	/// Fixed height used for every move; it is captured from the transform on the first move while
	/// still 0, or set again through ResetY.
	/// </summary>
	public float oriY;
	/// <summary>
	/// Destination; Vector3.zero is treated as no destination and makes Update return early after
	/// input handling.
	/// </summary>
	private Vector3 target;
	/// <summary>
	/// When false, Update still moves toward target but does not recompute oriX or the facing
	/// direction.
	/// </summary>
	private bool canMove;

	private string targetClick;
	public GameObject targetGO;
	public string action = string.Empty;
	/// <summary>
	/// Horizontal clamps for plain clicks: ±266 on floors other than 0, ±500 on floor 0.
	/// </summary>
	private float boundsLeft = -266f;
	private float boundsRight = 266f;
	
	private float boundsLeft0 = -500f;
	private float boundsRight0 = 500f;
	private WorkerScript WS;

	/// <summary>
	/// Saved oriX, action and target for an object clicked on another floor; a zero targetDelayed
	/// means nothing is saved.
	/// </summary>
	private float oriXDelayed;
	private string actionDelayed;
	private Vector3 targetDelayed;

	private float theTime;
	private float theIncrement;

	private Transform myTransform;

	void Awake()
	{
		myTransform = transform;
		animator = this.GetComponent<Animator>();
		player = this.gameObject.GetComponent<Player>();
		theCamera = Ma.UICamera;
		speed = 0f;
	}


	void Start ()
	{
		oriX = myTransform.position.x;
		oriZ = myTransform.position.z;
	}

	/// <summary>
	/// Restores the saved destination and action and clears the hero's blocked flag. It does
	/// nothing when targetDelayed is zero, which is the case after a fresh click or when the saved
	/// action was CallElevator.
	/// </summary>
	public void DoDelayed()
	{
		if(targetDelayed != Vector3.zero)
		{
			target = targetDelayed;
			oriX = oriXDelayed;
			action = actionDelayed;
			Ma.HeroScript.pBlocked = false;
			player.pIdle = true;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The gates run in this order and each one ends the frame. No movement or action happens
		// while the time speed is 0, the game is not playing, or a confirm screen is up; for a
		// human player, a pointer over a UI element also stops it.
		if(Ma.Gt.tSpeed == 0)
		{
			return;
		}

		if(!Ma.IsPlaying)
		{
			return;
		}

		if(Ma.IsConfirmScreen)
		{
			return;
		}

		if (player.isHuman && EventSystem.current.IsPointerOverGameObject())
		{
			return;
		}

		if(player.isHuman)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 screenPosition = Input.mousePosition;
				// Clicks whose screen y is below 285 pixels are dropped before any raycast,
				// leaving the current target untouched.
				if (screenPosition.y < 285f)
				{
					return;
				}

				if (Ma.IsMenu)
				{
					return;
				}
			
				RaycastHit2D hit;

				// Keeps the previous target so each rejected click below can put it back instead
				// of leaving a half-built destination.
				Vector3 oriTarget = target;
			
				canMove = true;
			
				// A zero-direction 2D raycast returns the collider under the point, taken here
				// from the UI camera's world point.
				target = theCamera.ScreenToWorldPoint(Input.mousePosition);
				hit = Physics2D.Raycast(target, Vector2.zero);

				if(hit.collider == null)
				{
					target = oriTarget;
					return;
				}

				// Away from floor 0, a click beyond x ±290 in UI-camera space is tested again
				// through the main camera. If that hits anything other than NPC_pirata, the click
				// is dropped with the old target restored; otherwise processing continues with the
				// first hit.
				if(Ma.HeroScript.pFloor != 0)
				{
					if(!Ma.IsModalScreen && !Ma.IsMenu)
					{
						if(target.x > 290 || target.x < -290)
						{
							target = oriTarget;
	
							Vector3 origen = Camera.main.ScreenToWorldPoint(Input.mousePosition);
							RaycastHit2D hit0 = Physics2D.Raycast(origen, Vector2.zero);
							if(hit0 != null)
							{
								if(hit0.collider != null)
								{
									if(hit0.collider.gameObject.name != "NPC_pirata")
									{
										hit = hit0;
										return;
									}
								}
							}
						}
					}
				}

				// While paused, only colliders whose name contains "Exit" get through.
				if(Ma.Gt.tPaused)
				{
					if(!hit.collider.gameObject.name.Contains("Exit"))
					{
						target = oriTarget;
						return;
					}
				}

				if(hit.collider.gameObject.name == "EmailExit")
				{
					Ma.S_Email.HideScreen();
					hit.collider.gameObject.GetComponent<ItemMouseOver>().doExit();
					target = oriTarget;
					return;
				}

				if(hit.collider.gameObject.name == "Telephone")
				{
					target = oriTarget;
					return;
				}

				if(hit.collider.gameObject.name == "CameraMask")
				{
					target = oriTarget;
					return;
				}

				if(hit.collider.gameObject.transform.root.name == "Layout")
				{
					target = oriTarget;
					return;
				}

				// DayMaskMask clears the target instead of restoring it, so the character stops.
				if(hit.collider.name == "DayMaskMask")
				{
					target = Vector3.zero;
					return;
				}

				// A click that gets this far cancels the pending and saved actions before a new
				// one is chosen.
				player.pIdle = true;
				action = string.Empty;
				oriXDelayed = 0;
				actionDelayed = string.Empty;
				targetDelayed = Vector3.zero;

				if(!Ma.HeroScript.pBlocked)
				{
					Ma.El.ResetHeroSelectedFloor();
				}

				// Without a modal or tutorial screen, the click is raycast again through the main
				// camera unless the first hit was "main". With either screen open and the elevator
				// map off, the target becomes the hero's own position, so it does not walk.
				if(!Ma.IsModalScreen && !Ma.IsTutorialScreen)
				{
					if(hit.collider == null || hit.collider.gameObject.name != "main")
					{
						target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						hit = Physics2D.Raycast(target, Vector2.zero);
					}
				}
				else
				{
					if(!Ma.ElevatorMapScript.MapEnabled)
					{
						target = Ma.Hero.transform.position;
					}
				}

				// A hit hands control to the name dispatch below by setting targetGO; the branches
				// that accept the object set canMove back to true. Names "mask" or containing "Op"
				// are discarded, so the click falls through to the plain bounded move.
				if(hit.collider != null)
				{
					canMove = false;
					targetGO = hit.collider.gameObject;

					if(targetGO.transform.root.name == "Layout")
					{
						return;
					}

					if(targetGO.name == "mask" || targetGO.name.Contains("Op"))
					{
						targetGO = null;
					}
				}

				// With no object chosen, an open elevator map is closed by message.
				if(targetGO == null)
				{
					if(Ma.ElevatorMapScript.MapEnabled)
					{
						Ma.El.SendMessage("ExitElevator");
					}
				}
			}
		}

		// Human players need a destination to continue; other players also continue with only
		// targetGO set.
		if(player.isHuman)
		{
			if(target == Vector3.zero)
			{
				return;
			}
		}
		else
		{
			if(targetGO == null && target == Vector3.zero)
			{
				return;
			}
		}

		// Maps the object's name to a stopping point and an action. Many branches stop 20 units to
		// one side of the object: Director_ at x=100 gives target and oriX 80, while NPC_tech at
		// x=100 gives 120. The Exit branches instead hide their screen, reset the button and end
		// the frame.
		if (targetGO != null)
		{
			Ma.HeroTalk.gameObject.SetActive(false);
			targetClick = targetGO.name;
		
			if(targetClick == "building" || targetClick == "main" || targetClick == "CameraMask")
			{
				canMove = true;
			}
			else if(targetClick.Contains("Elevator_"))
			{
				if(!player.pBlocked)
				{
					target = targetGO.transform.position;
					oriX = target.x;
					canMove = true;
					action = "CallElevator";
				}
			}
			else if(targetClick.Contains("Computer_"))
			{
				target = targetGO.transform.position;
				oriX = target.x;
				canMove = true;
				action = "OpenParrilla";
			}
			else if(targetClick.Contains("Corcho_"))
			{
				target = targetGO.transform.position;
				oriX = target.x;
				canMove = true;
				action = "OpenStats";
			}
			else if(targetClick.Contains("Director_"))
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenProduction";
			}
			else if(targetClick.Contains("News_"))
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenNews";
			}
			else if(targetClick.Contains("Actor_"))
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenActors";
			}
			else if(targetClick == "NPC_films")
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenFilms";
			}
			else if(targetClick == "NPC_pirata")
			{
				target =  targetGO.transform.position;
				target.x = target.x - 15;
				oriX = target.x;
				canMove = true;
				action = "OpenPirateFilms";
			}
			else if(targetClick == "NPC_ads")
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenAds";
			}
			else if(targetClick == "NPC_tech")
			{
				target =  targetGO.transform.position;
				target.x = target.x + 20;
				oriX = target.x;
				canMove = true;
				action = "OpenTech";
			}
			else if(targetClick == "NPC_antenas")
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenAntenas";
			}
			else if(targetClick == "NPC_portero")
			{
				target =  targetGO.transform.position;
				target.x = target.x + 20;
				oriX = target.x;
				canMove = true;
				action = "OpenNewspaper";
			}
			else if(targetClick == "NPC_awards")
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenAwardsMovies";
			}
			else if(targetClick == "NPC_sloth")
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenSloth";
			}
			else if(targetClick == "NPC_events")
			{
				target =  targetGO.transform.position;
				target.x = target.x - 20;
				oriX = target.x;
				canMove = true;
				action = "OpenEvents";
			}
			else if(targetClick == "Vincent")
			{
				target = targetGO.transform.position;
				oriX = target.x;
				canMove = true;
				action = "OpenLoan";
			}
			else if(targetClick == "Maletin")
			{
				target =  targetGO.transform.position;
				action = "Maletin";
				canMove = true;
			}
			else if(targetClick == "LibreriaCueva")
			{
				target = targetGO.transform.position;
				target.x = target.x + 30;
				oriX = target.x;
				action = "Cueva";
				canMove = true;
			}
			else if(targetClick == "Escalera")
			{
				target = targetGO.transform.position;
				oriX = target.x;
				action = "Escalera";
				canMove = true;
			}
			else if(targetClick == "ParrillaExit")
			{
				Ma.Pa.HideParrilla();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "MoviesExit")
			{
				Ma.S_Movies.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "WorkersExit")
			{
				Ma.S_Workers.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "ActorsExit")
			{
				Ma.S_Actors.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "WorkerWorkingExit")
			{
				Ma.S_WorkerWorking.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "AdsExit")
			{
				Ma.S_Ads.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "NewsExit")
			{
				Ma.S_News.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "AntenasExit")
			{
				Ma.S_Antenas.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "TutorialExit")
			{
				Ma.S_Tutorial.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "HelpMoviesExit")
			{
				Ma.S_HMovies.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "TechExit")
			{
				Ma.S_Tech.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "EmailExit")
			{
				Ma.S_Email.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "NewspaperExit")
			{
				Ma.S_Newspaper.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "LoanExit")
			{
				Ma.S_Loan.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "ScreenScriptExit")
			{
				Ma.S_Script.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "StatsExit")
			{
				Ma.S_Stats.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "ProductionExit")
			{
				Ma.S_Production.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "PremiereExit")
			{
				Ma.S_Premiere.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "AwardsMoviesExit")
			{
				Ma.S_AwardsMovies.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "AwardsExit")
			{
				Ma.S_Awards.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "EventsExit")
			{
				Ma.S_Events.HideScreen();
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick == "elevatorExit")
			{
				Ma.El.SendMessage("ExitElevator");
				targetGO.GetComponent<ItemMouseOver>().doExit();
				targetGO = null;
				action = string.Empty;
				return;
			}
			else if(targetClick.Contains("Worker_"))
			{
				// Worker names containing a 0 or 1 are approached at +20, other workers at -20;
				// the WorkerScript is kept for the arrival check.
				if(targetClick.Contains("0") || targetClick.Contains("1"))
				{
					target = targetGO.transform.position;
					target.x = target.x + 20;
				}
				else
				{
					target = targetGO.transform.position;
					target.x = target.x - 20;
				}

				oriX = target.x;
				canMove = true;
				WS = targetGO.GetComponent<WorkerScript>();
				action = "DoWorker";
			}
			else
			{
				canMove = true;
			}

			// Redirects to the elevator when the object is on another floor. An ItemMouseOver
			// owner of -1 lets any player through; any other owner value must equal player.pInt.
			if(!Ma.IsModalScreen && action != string.Empty)
			{
				if(!Ma.HeroScript.pBlocked)
				{
					if(player.isHuman)
					{
						ItemMouseOver IMO = targetGO.GetComponent<ItemMouseOver>();
						bool doit = true;
						if(IMO != null)
						{
							if(IMO.owner != -1 && IMO.owner != player.pInt)
							{
								doit = false;
							}
						}

						if(doit)
						{
							// Floor from height, with truncation toward zero. With a floorHeight
							// of 100, y=-150 gives (int)-1.5 = -1, and y=250 gives (int)(1 + 2.51)
							// = 3.
							float alt = targetGO.transform.position.y;
							int flr;
							if(alt < 0)
							{
								flr = (int)(alt / Ma.floorHeight);
							}
							else
							{
								flr = (int)(1f + ((alt + 1f) / Ma.floorHeight));
							}

							// This check keeps pFloor + 1 at or above 0, so floor -1 uses
							// ElevatorGO[0].
							if(Ma.HeroScript.pFloor > -2)
							{
								if(flr != Ma.HeroScript.pFloor)
								{
									// The click's own destination and action are saved for
									// DoDelayed, except for an elevator click, whose saved state
									// is cleared. The character is then sent to the elevator on
									// its current floor, with HeroSelectedFloor set to the
									// object's floor.
									oriXDelayed = oriX;
									if(action != "CallElevator")
									{
										actionDelayed = action;
										targetDelayed = target;
									}
									else
									{
										actionDelayed = string.Empty;
										targetDelayed = Vector3.zero;
									}

									targetGO = Ma.El.ElevatorGO[Ma.HeroScript.pFloor + 1];
									target = new Vector3(targetGO.transform.position.x, targetGO.transform.position.y, transform.position.z);
									oriX = target.x;
									canMove = true;

									Ma.El.HeroSelectedFloor = flr;

									action = "CallElevator";
								}
							}
						}
					}
				}
			}

			// Cleared so the dispatch runs once per click rather than every frame.
			targetGO = null;
		}
		else
		{
			// Plain clicks are clamped on x: target.x = 300 becomes 266 on floor 2 but stays 300
			// on floor 0.
			if(player.pFloor != 0)
			{
				if (target.x < boundsLeft)
				{
					target = new Vector3(boundsLeft, target.y, transform.position.z);
				}
				else if (target.x > boundsRight)
				{
					target = new Vector3(boundsRight, target.y, transform.position.z);
				}
			}
			else
			{
				if (target.x < boundsLeft0)
				{
					target = new Vector3(boundsLeft0, target.y, transform.position.z);
				}
				else if (target.x > boundsRight0)
				{
					target = new Vector3(boundsRight0, target.y, transform.position.z);
				}
			}
		}
		
		// Flooring makes target.x whole (12.7 becomes 12, -3.2 becomes -4), so it can later equal
		// oriX exactly.
		target = this.NormalizeVector(target);
		direction = string.Empty;
		
		if(!player.pBlocked)
		{
			SetSpeed();

			if (canMove)
			{
				if(oriY == 0f)
				{
					oriY = myTransform.position.y;
				}

				// oriX takes the same floored x as target, and MoveTowards lands exactly on
				// target, so the equality check below ends the move.
				oriX = Mathf.Floor(target.x);

				if (myTransform.position.x < target.x)
				{
					direction = "right";
					animator.SetInteger("Direction", 1);
				}
				else if (myTransform.position.x > target.x)
				{
					direction = "left";
					animator.SetInteger("Direction", 2);
				}
			}
			
			// y and z are pinned to oriY and oriZ, so only x changes while walking.
			if (myTransform.position.x != oriX)
			{
				target.y = this.oriY;
				target.z = this.oriZ;
				myTransform.position = Vector3.MoveTowards(myTransform.position, target, speed * Time.deltaTime);
			}
			else
			{
				// On arrival the animator shows 0 when idle and 4 otherwise, and the target is
				// dropped without resetting the player's animator.
				if (player.pIdle)
				{
					animator.SetInteger("Direction", 0);
				}
				else
				{
					animator.SetInteger("Direction", 4);
				}
				ResetTarget(false);
			}
		}

		// Actions fire only at the exact stopping x. Each check below retests the floor and owner,
		// so an action started on one floor does nothing if the player is elsewhere on arrival.
		if (action != string.Empty)
		{
			if (myTransform.position.x == oriX)
			{
				if(!player.isHuman)
				{
					player.pIdle = false;
				}
				
				if(action == "CallElevator")
				{
					Ma.El.CallElevator(this.gameObject);
				}
				else if (action == "OpenParrilla")
				{
					// The allowed floor rises by 4 per player index: pInt 0 on floor 1, pInt 1 on
					// floor 5, pInt 2 on floor 9. The Actor_ and Director_ checks use floors 3, 7
					// and 11, and News_ and Corcho_ use 1, 5 and 9, each also requiring the
					// object's number to match the player.
					bool doit = false;
					if(player.pFloor == 1 && player.pInt == 0)
					{
						doit = true;
					}
					if(player.pFloor == 5 && player.pInt == 1)
					{
						doit = true;
					}
					if(player.pFloor == 9 && player.pInt == 2)
					{
						doit = true;
					}

					if(doit)
					{
						Ma.Pa.ShowParrilla(1);
					}
				}
				else if (action == "OpenActors")
				{
					bool doit = false;
					if(targetClick == "Actor_0" && player.pFloor == 3 && player.pInt == 0)
					{
						doit = true;
					}
					if(targetClick == "Actor_1" && player.pFloor == 7 && player.pInt == 1)
					{
						doit = true;
					}
					if(targetClick == "Actor_2" && player.pFloor == 11 && player.pInt == 2)
					{
						doit = true;
					}

					if(doit)
					{
						Ma.S_Actors.ShowScreen();
					}
				}
				else if (action == "OpenProduction")
				{
					bool doit = false;
					if(targetClick == "Director_0" && player.pFloor == 3 && player.pInt == 0)
					{
						doit = true;
					}
					if(targetClick == "Director_1" && player.pFloor == 7 && player.pInt == 1)
					{
						doit = true;
					}
					if(targetClick == "Director_2" && player.pFloor == 11 && player.pInt == 2)
					{
						doit = true;
					}

					if(doit)
					{
						Ma.S_Production.ShowScreen();
					}
				}
				else if (action == "OpenNews")
				{
					bool doit = false;
					if(targetClick == "News_0" && player.pFloor == 1 && player.pInt == 0)
					{
						doit = true;
					}
					if(targetClick == "News_1" && player.pFloor == 5 && player.pInt == 1)
					{
						doit = true;
					}
					if(targetClick == "News_2" && player.pFloor == 9 && player.pInt == 2)
					{
						doit = true;
					}

					if(doit)
					{
						Ma.S_News.ShowScreen();
					}
				}
				else if (action == "DoWorker")
				{
					// Runs only on the worker's own floor and for its owner.
					if(player.pFloor == WS.floor && WS.owner == player.pInt)
					{
						WS.DoWorker();
					}
				}
				else if (action == "OpenFilms")
				{
					if(player.pFloor == -1)
					{
						Ma.S_Movies.ShowScreen(false);
					}
				}
				else if (action == "OpenPirateFilms")
				{
					if(player.pFloor == 0)
					{
						Ma.S_Movies.ShowScreen(true);
					}
				}
				else if (action == "OpenAds")
				{
					if(player.pFloor == 8)
					{
						Ma.S_Ads.ShowScreen();
					}
				}
				else if (action == "OpenTech")
				{
					if(player.pFloor == 4)
					{
						Ma.S_Tech.ShowScreen();
					}
				}
				else if (action == "Maletin")
				{
					// Besides shooting, this stops walking and leaves the hero in animator state
					// 4.
					if(player.pFloor == 12)
					{
						Ma.vincent.doShoot();
						Ma.HeroAnimator.SetInteger("Direction", 4);
						canMove = false;
						player.pIdle = false;
					}
				}
				else if (action == "OpenNewspaper")
				{
					if(player.pFloor == 0)
					{
						Ma.S_Newspaper.ShowScreen();
					}
				}
				else if (action == "OpenAntenas")
				{
					if(player.pFloor == 4)
					{
						Ma.S_Antenas.ShowScreen();
					}
				}
				else if (action == "OpenAwardsMovies")
				{
					if(player.pFloor == 0)
					{
						Ma.S_AwardsMovies.ShowScreen();
					}
				}
				else if (action == "OpenSloth")
				{
					if(player.pFloor == -2)
					{
						Ma.npcSloth.ClickSloth();
					}
				}
				else if (action == "OpenEvents")
				{
					if(player.pFloor == 0)
					{
						Ma.S_Events.ShowScreen();
					}
				}
				else if (action == "OpenLoan")
				{
					if(player.pFloor == 12)
					{
						Ma.S_Loan.ShowScreen();
					}
				}
				else if (action == "OpenStats")
				{
					bool doit = false;
					if(targetClick == "Corcho_0" && player.pFloor == 1 && player.pInt == 0)
					{
						doit = true;
					}

					if(targetClick == "Corcho_1" && player.pFloor == 5 && player.pInt == 1)
					{
						doit = true;
					}

					if(targetClick == "Corcho_2" && player.pFloor == 9 && player.pInt == 2)
					{
						doit = true;
					}

					if(doit)
					{
						Ma.S_Stats.ShowScreen();
					}
				}
				else if (action == "Cueva")
				{
					if(player.pFloor == -1)
					{
						Ma.LibCuv.ClickCueva();
					}
				}
				else if (action == "Escalera")
				{
					if(player.pFloor == -1 || player.pFloor == -2)
					{
						Ma.LibCuv.ClickEscalera();
					}
				}

				// The action is cleared whether or not its check passed, so it runs at most once
				// per arrival.
				action = string.Empty;
			}
		}
	}

	/// <summary>
	/// Sets speed only while it is still 0, so the first value chosen stays.
	/// </summary>
	private void SetSpeed()
	{
		if (speed == 0f)
		{
			if(player.isHuman)
			{
				speed = 100f;
			}
			else
			{
				speed = 80f;
			}
		}
	}

	/// <summary>
	/// Floors only x; y and z pass through unchanged.
	/// </summary>
	private Vector3 NormalizeVector(Vector3 V3)
	{
		return new Vector3(Mathf.Floor(V3.x), V3.y, V3.z);
	}

	/// <summary>
	/// Sends the character distance units back from origen, against its current facing: facing
	/// right with origen 100 and distance 30 gives x=70, otherwise 130. The GoingBack guard stops
	/// repeated calls from restarting the move. No arrival branch handles GoingBack, so the arrival
	/// step simply clears it.
	/// </summary>
	public void MoveBack(float distance, float origen)
	{
		if(action != "GoingBack")
		{
			canMove = false;
			targetGO = null;
			action = "GoingBack";

			if(direction == "right")
			{
				target = new Vector3(origen - distance, target.y, target.z);
			}
			else
			{
				target = new Vector3(origen + distance, target.y, target.z);
			}

			canMove = true;
		}
	}

	/// <summary>
	/// Re-captures the walking height from the current position.
	/// </summary>
	public void ResetY()
	{
		this.oriY = this.gameObject.transform.position.y;
	}

	/// <summary>
	/// Clears the destination; with look true it also calls player.ResetAnimator.
	/// </summary>
	public void ResetTarget(bool look)
	{
		target = Vector3.zero;
		if(look)
		{
			player.ResetAnimator();
		}
	}

	/// <summary>
	/// Drops the destination only when the hero is idle, then starts a coroutine that waits 0.1
	/// seconds.
	/// </summary>
	public void BlockRay()
	{
		if(Ma.HeroScript.pIdle)
		{
			ResetTarget(true);
		}

		StartCoroutine(unBlockRay());
	}

	IEnumerator unBlockRay()
	{
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Sets a destination from outside; canMove true makes the next Update recompute oriX and the
	/// facing.
	/// </summary>
	public void SetTarget(Vector3 targetIn)
	{
		target = targetIn;
		canMove = true;
	}
}
