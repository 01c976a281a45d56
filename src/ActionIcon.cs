/*
 * Abstract tappable icon: callers store an acting piece, a target piece and board coordinates,
 * which subclasses can use when tapped.
 */
using UnityEngine;

public abstract class ActionIcon : MonoBehaviour 
{
	protected ChessPiece activeChessPiece;
	protected ChessPiece targetChessPiece;
	protected int x, y;
	protected bool readyToDie;
	
	public void SetActiveChessPiece (ChessPiece chessPiece)
	{
		activeChessPiece = chessPiece;
	}
	
	public void SetTargetChessPiece (ChessPiece chessPiece)
	{
		targetChessPiece = chessPiece;
	}
	
	public void SetMoveToXY (int x, int y)
	{
		this.x = x;
		this.y = y;
	}
	
	public void DisableAndDie ()
	{
		readyToDie = true;
	}
	
	public abstract void OnTap();
	
	/// <summary>
	/// DisableAndDie only sets a flag; the GameObject is destroyed here, in the next LateUpdate.
	/// </summary>
	void LateUpdate ()
	{
		if (readyToDie)
			Destroy (gameObject);
	}
}
