/*
 * Plays a timed intro: the main camera pans between two markers while one running timer fires
 * fades on a black overlay, a logo and a caption, then loads a named level. Each stage sets a flag
 * that stops it repeating and gates the next stage, giving black reveal at 0s, logo 6s, caption
 * 9s, both out 13s, black cover 14s, load after.
 */
using UnityEngine;

public class IntroScene : MonoBehaviour {
	
	public GameObject NextScene;
	public GameObject CameraStart;
	public GameObject CameraEnd;
	public string nextLevelName;
		
	private bool logoVisible=false;
	private bool presentsVisible=false;
	private bool allFadingOut=false;
	private bool goingToNextScene=false;
	private float postFadeDelay;
	private Vector3 cameraVelocity;

	
	private float masterTimer;
	
	// fade times for various things
	private float blackFadeTime=2f;
	
	// absolute delays for various things
	private float logoDelay=6f;
	private float logoFadeIn=1.5f;
	private float logoFadeOut=1f;
	
	private float presentsDelay=9f;
	private float presentsFadeInTime=1f;
	private float presentsFadeOutTime=1f;
	
	private float fadeOutAfterDelay=13f; // how long after scene starts
	private float nextSceneDelay=14f; // how long from scene start we try and go to next scene
	
	private float cameraPanTime=12f;
	
	// Use this for initialization
	void Start () {
		
		// A constant per-second step, so the pan covers the marker distance in cameraPanTime
		// seconds; for example, markers 24 units apart give 2 units per second.
		cameraVelocity=(CameraEnd.transform.position-CameraStart.transform.position)/cameraPanTime;
		
		
		
		
		Camera.main.transform.position=CameraStart.transform.position;
		Camera.main.transform.rotation=CameraStart.transform.rotation;
		
		CameraStart.SetActive(false);
		CameraEnd.SetActive(false);
		
		GameObject.Find("BlackFade").GetComponent<UnlitFader>().FadeOut(blackFadeTime);
		Screen.showCursor=false;
	}
	
	// Update is called once per frame
	void Update () {
		
		masterTimer+=Time.deltaTime;
		
		if(!logoVisible && masterTimer>=logoDelay){			
	 		GameObject.Find("Brasatro Title Logo").GetComponent<UnlitFader>().FadeIn(logoFadeIn);
			logoVisible=true;
		}
		
		if(!presentsVisible && masterTimer >= presentsDelay){
			GameObject.Find("Brasatro Presents").GetComponent<UnlitFader>().FadeIn(presentsFadeInTime);
			presentsVisible=true;
		}
		
		// Also requires both texts to have been shown, so neither fades out before it has faded
		// in.
		if(logoVisible && presentsVisible && !allFadingOut && masterTimer>=fadeOutAfterDelay){
			GameObject.Find("Brasatro Title Logo").GetComponent<UnlitFader>().FadeOut(logoFadeOut);
			GameObject.Find("Brasatro Presents").GetComponent<UnlitFader>().FadeOut(presentsFadeOutTime);
			allFadingOut=true;
		}
		
		if(allFadingOut && !goingToNextScene && masterTimer>=nextSceneDelay){
			GameObject.Find("BlackFade").GetComponent<UnlitFader>().FadeIn(blackFadeTime);
			goingToNextScene=true;
		}
		
		// Loads once the black cover finishes and postFadeDelay, which starts at zero, has run
		// down.
		if(goingToNextScene && GameObject.Find("BlackFade").GetComponent<UnlitFader>().IsComplete()){
			postFadeDelay -=Time.deltaTime;

			if(postFadeDelay<=0){
				Application.LoadLevel(nextLevelName);
				
			}
		}
		
	}
	
	void FixedUpdate(){
		// Stops when less than one step remains, so the camera halts within one step of the end
		// marker instead of overshooting.
		if (Vector3.Distance(Camera.main.transform.position,CameraEnd.transform.position)>cameraVelocity.magnitude*Time.deltaTime){
			Camera.main.transform.position+=cameraVelocity*Time.deltaTime;
		}	
	}
}
