/*
 * Spawns a copy of AttackCollisionObject at a point under a given parent transform, then detaches
 * and destroys it later; only the latest copy is kept.
 */
using UnityEngine;

public class AttackCollision : MonoBehaviour {

    public GameObject AttackCollisionObject;
    
    GameObject _collision;

    public void AttachToTransformAtPosition(Vector3 targetPosition, Transform targetTransform) {
		_collision = (GameObject) Instantiate(AttackCollisionObject, targetPosition, Quaternion.identity);
		_collision.transform.parent = targetTransform;
	}

	public void Despawn() {
		if (_collision) {
			_collision.transform.parent = null;
			Destroy(_collision);
		}
	}
}
