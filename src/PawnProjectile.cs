/*
 * A projectile tied to a parent Rook. It grows in after spawning, and its first collision with
 * anything that isn't a board space gives it the captured material, removes its physics body and
 * fades it out over one second. When the fade ends it reports to its parent rook, if there is one,
 * and destroys itself.
 */
using UnityEngine;

public class PawnProjectile : MonoBehaviour
{

	BasePiece basePiece;

	bool isDying;

	float deathTimer = 1f;
	float deathTimerMax = 1f;

	Rook parentRook;
	Vector3 scaleVelocity;

	void Awake()
	{
		foreach (GameObject ob in GameObject.FindGameObjectsWithTag("BoardSpace")) 
		{
			Physics.IgnoreCollision(gameObject.collider, ob.collider);
		}

	}

	void Start () 
	{
		basePiece = GameObject.Find("BasePiece").GetComponent<BasePiece>();
	}

	public void SetParentRook(Rook parentRook)
	{
		this.parentRook = parentRook;
	}

	void Update ()
	{
		if(isDying)
		{
			deathTimer -= Time.deltaTime;
			float alpha = deathTimer/deathTimerMax;
			foreach (Material item in renderer.materials) {
				Color newColor = item.color;
				newColor.a = alpha;
				item.color = newColor;
			}

			if(deathTimer <= 0f)
			{
				if(parentRook) parentRook.pawnProjectileComplete();
				Destroy(gameObject);
			}
		}
		else
		{
			// Grows 10% per frame until the scale vector's length reaches 0.75, which is about
			// 0.433 on each axis for a uniform scale, and is clamped there.
			if(transform.localScale.magnitude < 0.75f)
			{
				transform.localScale *= 1.1f;
				if(transform.localScale.magnitude > 0.75f)
				{
					transform.localScale = transform.localScale.normalized * 0.75f;
				}
			}
		}
	}


	public void Die()
	{
		renderer.material = basePiece.CapturedMaterial;
		Destroy(rigidbody);
		isDying = true;
	}

	void OnCollisionEnter(Collision collision)
	{
		Die();
	}


}
