using UnityEngine;

// scale the logo and move it vertically, then load the next scene
public class TrailerTitleLogo : MonoBehaviour
{
	/// <summary>
	/// Scales and moves the logo over timeToScale, then waits loadNextSceneDelay before loading the
	/// next scene.
	/// </summary>
	public float timeToScale;				// time to scale
	public float targetScalePercentage;		// 1 = same size、 < 1 = smaller
	public float translateScreenPctY;		// move down (-) % of screen...ex. -0.1 = 10% down

	public float loadNextSceneDelay;

	private bool waitingToLoadNextScene;
	private float timer;

	private Vector3 startScale;
	private Vector3 endScale;
	private Vector3 deltaScale;

	private Vector3 startPosition;
	private Vector3 endPosition;
	private Vector3 deltaPosition;

	void Start()
	{
		startScale = transform.localScale;
		endScale = startScale*targetScalePercentage;
		deltaScale = endScale - startScale;

		startPosition = transform.position;
		// The offset is Screen.height times the percentage, applied in world units along
		// Vector3.up; a height of 600 and -0.1 gives y minus 60.
		endPosition = startPosition + Vector3.up*Screen.height*translateScreenPctY;
		deltaPosition = endPosition - startPosition;
	}

	// Update is called once per frame
	void Update () 
	{
		if (waitingToLoadNextScene)
		{
			loadNextSceneDelay -= Time.deltaTime;
			if (loadNextSceneDelay < 0)
			{
				TrailerSequence.Instance.LoadNextLevel();
			}
		}
		else
		{
			timer += Time.deltaTime;
			if (timer <= timeToScale)
			{
				// Linear interpolation; at half of timeToScale, the scale and position are
				// halfway.
				transform.localScale = startScale + (timer / timeToScale) * deltaScale;
				transform.position = startPosition + (timer / timeToScale) * deltaPosition;
			}
			else
			{
				// Snapping to the end values removes any overshoot from the last frame.
				transform.localScale = endScale;
				transform.position = endPosition;
				waitingToLoadNextScene = true;
			}
		}
	}
}
