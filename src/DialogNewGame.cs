/*
 * Dialog whose confirmation starts a new game through the shared profile.
 */
using UnityEngine;

[AddComponentMenu("Quest/UI/Dialogs/New Game")]
public class DialogNewGame : DialogGeneric 
{
	#region implemented abstract members of Dialog
	protected override void OnConfirm ()
	{
		Profile.Instance.StartNewGame();
	}
	#endregion
}
