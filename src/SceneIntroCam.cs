/*
 * Moves the object from startPosition to the position it had at Awake over two seconds with a sine
 * ease-out. It plays a sweep sound if AudioUI exists, then removes this component.
 */
using UnityEngine;

public class SceneIntroCam : MonoBehaviour
{
    private float moveTimer;
    private Vector3 deltaPosition;
    private Vector3 targetPosition;

    private float transitionTime = 2.0f;
    public Vector3 startPosition;
    public Vector3 startRotation;

    void Awake()
    {
        targetPosition = transform.position;
        // Awake captures the target before any movement, so the scene placement is the end point.
        deltaPosition = targetPosition - startPosition;
    }

    void Start () 
    {
		if (AudioUI.Instance)
			AudioUI.Instance.Play(AudioEffectName.ReverseSweep);
        
	}
	
	void FixedUpdate () 
    {
        float transitionAmount = moveTimer / transitionTime;

        // The eased fraction is sin(t·π/2). At 1 second t is 0.5 and the object is about 71
        // percent of the way.
        transform.position = startPosition + deltaPosition * Mathf.Sin(transitionAmount * Mathf.PI * 0.5f);

        moveTimer += Time.deltaTime;

        if (moveTimer >= transitionTime)
        {
            // Snapping to the exact target removes any leftover from the last step before the
            // component is destroyed.
            transform.position = targetPosition;
            Destroy(this);
        }
	}
}
