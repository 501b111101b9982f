/*
 * A loan button that swaps to a sprite loaded by name in Start while hovered and back to its
 * original sprite on exit. Releasing the mouse passes status and type to Ma.S_Loan.GetLoan.
 */
using UnityEngine;

public class LoanBot : MonoBehaviour
{
	public MainClass Ma;

	public int status;

	public int type;

	private SpriteRenderer SPR;

	private Sprite spriteOff;

	private Sprite spriteOn;

	public LoanBot()
	{
	}

	private void Awake()
	{
		this.SPR = base.gameObject.GetComponentInChildren<SpriteRenderer>();
		// The sprite from the scene is kept as the unhovered state. Before Start runs, spriteOn is
		// still null.
		this.spriteOff = this.SPR.sprite;
	}

	private void OnMouseEnter()
	{
		this.SPR.sprite = this.spriteOn;
	}

	private void OnMouseExit()
	{
		this.SPR.sprite = this.spriteOff;
	}

	private void OnMouseUp()
	{
		this.Ma.S_Loan.GetLoan(this.status, this.type);
	}

	private void Start()
	{
		this.spriteOn = this.Ma.resourcesClass.GetScreenByName("interfaceButtonOff");
	}
}
