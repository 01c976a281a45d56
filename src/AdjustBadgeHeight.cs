using UnityEngine;

public class AdjustBadgeHeight : MonoBehaviour {
	/// <summary>
	/// Raises this badge to sit on the tallest mesh in its hierarchy, whether the root or a child.
	/// </summary>
	void Start () {
		//Calculate the size of the pedestal = highest Y point above base
		
		Bounds meshBounds = new Bounds();
		Vector3 meshScale = Vector3.zero;
		if (transform.root.gameObject.GetComponent<MeshFilter>()) {
			meshBounds = transform.root.gameObject.GetComponent<MeshFilter>().mesh.bounds;
			meshScale = transform.root.localScale;
		}	
			
		foreach(Transform child in transform.root) {
			if (child.GetComponent<MeshFilter>()) {
				// The badge's own mesh is skipped so it cannot count as the pedestal.
				if (child==transform)
					continue;
				Bounds childBounds = child.GetComponent<MeshFilter>().mesh.bounds;
				if (childBounds.extents.z > meshBounds.extents.z) {
					meshBounds = childBounds;
					meshScale = child.localScale;
				}
			}
		}	
		
		//Now that we know it, calculate the highest point and set y there
		float pedestalTop = transform.position.y;
		// The models seem to be authored Z-up, so Z is taken as height; only 30% of the scaled
		// half-extent is added, not the full top.
		pedestalTop += (meshBounds.extents.z * meshScale.z) * 0.3f;
		transform.position = new Vector3(transform.position.x, pedestalTop, transform.position.z);
		
	}
}
