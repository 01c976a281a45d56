/*
 * Title and menu behaviours that work on an 800x600 layout centred on the real screen, so screen
 * edges come from the difference between screen size and that area. They include a back button
 * that appears after a delay and sits in the bottom-left corner, a pulsing buy button that opens a
 * web page, and a thanks screen that removes overlay objects and, when quitting, offers a quit
 * button. There are also clouds that rise off screen across a scene load, a full-screen
 * background, a sky ribbon that slides between title and menu layouts, and a pulsing start prompt.
 * The classes share no state; they reach each other only through scene object names and the
 * Profile, AudioUI and CodeHelp singletons.
 */
using UnityEngine;
using System.Collections;

public class BackToTitleButton : MonoBehaviour {

	public float timeUntilAvailable = 4;
	
	private void Awake() {
		// The centred area's left edge is at -(width - 800) / 2; a width of 1024 gives -112. The
		// 0.55 scale offset keeps the button just inside the corner.
		float screenEdgeLeft = -(Screen.width - 800) * 0.5f;
		float screenEdgeBottom = -(Screen.height - 600) * 0.5f;
		Vector3 position = new Vector3(screenEdgeLeft + transform.localScale.x * 0.55f, screenEdgeBottom + transform.localScale.y *0.55f, transform.position.z);
		transform.position = position;
	}
	
	private void Update() {
		if (timeUntilAvailable > 0) {
			timeUntilAvailable -= Time.deltaTime;
			// EnterStage runs on the frame the countdown drops below zero; the outer check then
			// stops further counting.
			if (timeUntilAvailable < 0) {
				GetComponent<AnimatedMenuItem>().EnterStage();
			}
		}
	} 
	
	public void OnTap() {
		Profile.Instance.LoadTitle();
	}
}

public class BuyNowButton : MonoBehaviour {
	
	private Vector3 baseScale;
	
	private void Start() {
		baseScale = transform.localScale;
	}
	
	private void Update() {
		// The sine has a two-second period, so scale swings between 0.95 and 1.45 times base and
		// rotation between -20 and 20 degrees.
		float range = Mathf.Sin(Time.timeSinceLevelLoad * Mathf.PI * 1);
		transform.localScale = baseScale + baseScale * (0.2f + range * 0.25f);
		transform.rotation = Quaternion.Euler(0, 0, 20*range);
	}
	
	public void OnTap() {
		Application.OpenURL("http://www.brasatro.example");
	}
}

public class ThanksForPlaying : MonoBehaviour {
	
	public GameObject ButtonGeneric;
	
	private void Awake() {
		// Each overlay is destroyed only if it exists in the scene.
		if (GameObject.Find ("ChessHeroesWatermark")) {
			Destroy(GameObject.Find ("ChessHeroesWatermark"));
		}
		if (GameObject.Find ("DemoNotFinal")) {
			Destroy(GameObject.Find ("DemoNotFinal"));
		}
		if (GameObject.Find ("Pre Alpha")) {
			Destroy(GameObject.Find ("Pre Alpha"));
		}
	}
	
	private void Start() {
		// Only when the profile reports the application is exiting is the back button removed and
		// a quit button spawned.
		if (Profile.Instance.IsExitingApplication()) {
			if (GameObject.Find ("BackToTitleButton")) {
				Destroy(GameObject.Find ("BackToTitleButton"));
			}
			StartCoroutine("SpawnQuitButton");
		}	
	}
	
	private IEnumerator SpawnQuitButton() {
		// for background images to load
		yield return new WaitForSeconds(3);
		float y = CodeHelp.Instance.GetScreenPctY(0.1f);
		ButtonGeneric button = ((GameObject) Instantiate(ButtonGeneric, new Vector3(520, y, -9), ButtonGeneric.transform.rotation)).GetComponent<ButtonGeneric>();
		button.SetText("Quit For Real!");
		button.SetParentObject(gameObject);
	}
	
	public void ButtonTapped() {
		Application.Quit();
	}
}

public class MenuClouds : MonoBehaviour {

	private bool isMovingUp = false;
	private ArrayList clouds;
	private float topEdgeY;
	private float velocityY;
	private float moveTimer;
	
	private void Start() {
		// Height to travel: the top of the centred area plus 512 units; a height of 768 gives 600
		// + 84 + 512 = 1196.
		topEdgeY = 600f + (Screen.height - 600) * 0.5f + 512f;
		clouds = new ArrayList();
		foreach (Transform child in transform) {
			if (child.GetComponent<MenuCloud>()) {
				clouds.Add(child.GetComponent<MenuCloud>());	
			}
		}
	}
	
	public void MoveBeyondTopScreen(float duration) {
		isMovingUp = true;
		// Constant speed chosen so the clouds cover topEdgeY in duration seconds.
		velocityY = topEdgeY / duration;
		moveTimer = duration;
		// Keeps the clouds alive through the next scene load so they can finish rising.
		DontDestroyOnLoad(gameObject);
		foreach (MenuCloud cloud in clouds) {
			cloud.DoNotReset();
		}
	}
	
	private void FixedUpdate() {
		if (isMovingUp) {
			foreach (MenuCloud cloud in clouds) {
				float mod = 0;
				// The speed factor depends on the horizontal speed: 14 gives 1.1, 10 gives 1.0, 8
				// gives 0.8. Any other velocityX gives 0, so that cloud stays put, and the exact
				// float comparison means only these exact values match.
				if (cloud.velocityX == 14) {
					mod = 1.1f;	
				} if (cloud.velocityX == 10) {
					mod = 1.0f;	
				} if (cloud.velocityX == 8) {
					mod = 0.8f;	
				}
				cloud.transform.Translate(Vector3.up* mod * Time.deltaTime * velocityY, Space.World);
			}
			moveTimer -= Time.deltaTime;
			if (moveTimer <= 0) {
				isMovingUp = false;
			}
		}
	}
}

public class TitleBackground : MonoBehaviour {
	
	private void Awake() {
		// Stretches the background to the screen's pixel width and height.
		transform.localScale = new Vector3(Screen.width, Screen.height, 1);
		Debug.Log("Screen size: " + Screen.width + " x " + Screen.height);
	}
}

public class TitleSkyRibbon : MonoBehaviour {

	public bool zoomAtStart;
	public bool moveToCenterOfScreen;
	
	private float moveTime;
	private Vector3 menuPosition;
	private Vector3 menuScale;
	private Vector3 titlePosition;
	private Vector3 titleScale;
	private Vector3 velocityPosition;
	private Vector3 velocityScale;
	
	private void Start() {
		// Screens at least 768 high get a larger, higher ribbon in the menu layout.
		if (Screen.height >= 768) {
			menuPosition = new Vector3(400, 532, -3);
			menuScale = new Vector3(500,320,1);
		} else {
			menuPosition = new Vector3(400, 494, -3);
			menuScale = new Vector3(400,256,1);
		}
		if (Screen.height > 600) {
			titlePosition = new Vector3(400, 400, -3);
		} else {
			titlePosition = new Vector3(400, 373, -3);
		}
		titleScale = new Vector3(800,512, 1);
		
		if (moveToCenterOfScreen) {
			// This overrides the height-based title position.
			titlePosition = new Vector3(400, 350, -3);
		}
		if (zoomAtStart) {
			MoveToTitlePosition(3);
		}
	}
	
	public void MoveToTitlePosition(float duration) {
		if (duration <= 0) {
			transform.position = titlePosition;
			transform.localScale = titleScale;
		} else {
			// Velocities are per second, so FixedUpdate reaches the target after duration; scale
			// 400 to 800 over 2 s grows 200 per second. A duration of zero or less snaps to the
			// target instead.
			velocityPosition = (titlePosition-transform.position)/duration;
			velocityScale = (titleScale - transform.localScale)/duration;
		}
		moveTime = duration;
	}
	
	public void MoveToMenuPosition(float duration) {
		if (duration <= 0) {
			transform.position = menuPosition;
			transform.localScale = menuScale;
		} else {
			velocityPosition = (menuPosition-transform.position)/duration;
			velocityScale = (menuScale - transform.localScale)/duration;
		}
		moveTime = duration;
	}
	
	private void FixedUpdate() {
		if (moveTime > 0) {
			transform.position += velocityPosition * Time.deltaTime;
			transform.localScale += velocityScale * Time.deltaTime;
			moveTime -= Time.deltaTime;
		}
	}
}

public class TitleStart : MonoBehaviour {
		
	private float baseX;
	private float baseY;
	
	private void Start() {
		baseX = transform.localScale.x;
		baseY = transform.localScale.y;
	}
	
	private void Update() {
		
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space)) {
			OnTap();
		}
		
		// Scale varies between 0.9 and 1.0 of base with a 4/3-second period; x uses sine and y
		// cosine, so they peak a quarter cycle apart.
		float rangeMod = 0.5f + Mathf.Sin(Time.timeSinceLevelLoad * Mathf.PI * 1.5f) * 0.5f;
		float rangeModNeg = 0.5f + Mathf.Cos(Time.timeSinceLevelLoad * Mathf.PI * 1.5f) * 0.5f;
		float x = 0.9f * baseX + 0.1f * baseX * rangeMod;
		float y = 0.9f * baseY + 0.1f * baseY * rangeModNeg;
		transform.localScale = new Vector3(x, y, 1);
	}

	public void OnTap() {
		// If a DemoMenu object is in the scene it shows the title options; otherwise the next demo
		// level loads.
		if (GameObject.Find("DemoMenu")) {
			GameObject.Find("DemoMenu").GetComponent<DemoMenu>().ShowTitleOptions();
		} else {
			Application.LoadLevel(Profile.Instance.GetNextLevelNameDemo());
		}
	}
}
