/*
 * Places a crown 1.658 units above a piece's root, under its head bone when the path
 * Armature/Root/Base/Body/Head exists, and swaps in one crown prefab chosen by type. A CrownBase
 * created as a child positions itself in Awake; a free-standing one waits for AttachToGameObject.
 * SetPlayerID and the outline methods are passed on to the active Crown and do nothing while there
 * is none.
 */
using UnityEngine;

public class CrownBase : MonoBehaviour 
{
	public GameObject CrownBar;
	public GameObject CrownIronCross;
	public GameObject CrownRing;

	Crown activeCrown;


	public void Awake()
	{
		// Runs only when this object is nested under another one; as its own root there is no
		// piece to follow yet.
		if(!transform.root.gameObject.Equals(gameObject))
		{
			transform.position = transform.root.position;
			transform.position += Vector3.up * 1.658f;
			if(transform.root.Find("Armature/Root/Base/Body/Head"))
			{
				transform.parent = transform.root.Find("Armature/Root/Base/Body/Head");
			}
			else
			{
				transform.parent = transform.root;
			}

			SetCrownType(Profile.Instance.GetCrownType());
		}
	}

	public void AttachToGameObject (GameObject go)
	{
		transform.parent = null;
		transform.position = go.transform.root.position;
		transform.position += Vector3.up * 1.658f;
		if(go.transform.root.Find("Armature/Root/Base/Body/Head"))
		{
			transform.parent = go.transform.root.Find("Armature/Root/Base/Body/Head");
		}
		else
		{
			transform.parent = go.transform.root;
		}

		// An existing crown is kept when re-attaching; a new one is only created on the first
		// attachment.
		if(!activeCrown)
		{
			SetCrownType(Profile.Instance.GetCrownType());
		}

		if(go.GetComponent<ChessPiece>())
		{
			SetPlayerID(go.GetComponent<ChessPiece>().playerID);
		}

	}


	public void SetPlayerID(int id)
	{
		if(activeCrown)
		{
			activeCrown.SetPlayer(id);
		}
	}


	public void SetCrownType(CrownType type)
	{

		// destroy our existing crown
		if(activeCrown)
		{
			Destroy(activeCrown.gameObject);
			activeCrown = null;
		}


		// create our new crown
		GameObject crownOb = null;
		switch (type) {
		case CrownType.Bar:
			crownOb = (GameObject)Instantiate(CrownBar, transform.position, CrownBar.transform.rotation);
			break;
		case CrownType.IronCross:
			crownOb = (GameObject)Instantiate(CrownIronCross, transform.position, CrownIronCross.transform.rotation);
			break;
		case CrownType.Ring:
			crownOb = (GameObject)Instantiate(CrownRing, transform.position, CrownRing.transform.rotation);
			break;
		}

		// A type with no case leaves crownOb null, so the old crown is gone and nothing replaces
		// it.
		if(crownOb != null)
		{
			crownOb.transform.parent = transform;
			activeCrown = crownOb.GetComponent<Crown>();

			// Colours the new crown for the piece at the top of this hierarchy, which is the
			// attached piece once parenting has run.
			if(transform.root.gameObject.GetComponent<ChessPiece>())
			{
				activeCrown.SetPlayer(transform.root.gameObject.GetComponent<ChessPiece>().playerID);
			}
		}
	}


	public void UseStandardMaterial()
	{
		if(activeCrown) activeCrown.UseStandardMaterial();
	}


	public void UseOutlineMaterial()
	{
		if(activeCrown) activeCrown.UseOutlineMaterial();
	}


	public void UseOutlineMaterial(Color outlineColor, float outlineSize)
	{
		if(activeCrown) activeCrown.UseOutlineMaterial(outlineColor, outlineSize);
	}


}
