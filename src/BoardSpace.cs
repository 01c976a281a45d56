using UnityEngine;

/// <summary>
/// One board square: it picks its input component, light or dark material and optional intro
/// animation, and spawns flash overlays.
/// </summary>
public class BoardSpace : MonoBehaviour 
{
	public Material DarkMaterial;	//configured through inspector
	public GameObject BoardFlash;	//configured through the inspector
	
	private int x, y;
	public bool isReadyToPlay = false;
	private BoardSpaceIntro boardSpaceIntro;
	
	private BoardFlash boardFlash;
	
	private ScenarioObjects scenarioObjects;
	
	public bool isHighSpace = false;
	public float rotationRangeY;
	
	void Awake ()
	{
		// Mobile players get touch handling and all others mouse handling; both deliver OnTap by
		// message.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			gameObject.AddComponent<TouchInput>();
		else
			gameObject.AddComponent<MouseInput>();
		
		// A scene object named "ScenarioObjects" with a ScenarioObjects component must exist
		// before any square wakes.
		scenarioObjects = GameObject.Find ("ScenarioObjects").GetComponent<ScenarioObjects>();
		
		//Support for custom board materials, provided the ScenarioObjects prefab is configured with them
		if (scenarioObjects.BoardMaterialLight && !isHighSpace)
			renderer.material = scenarioObjects.BoardMaterialLight;
		
		//per the setup - it is light by default, so dark spaces will call SetDark () after SetXY is called in Board.cs
	}
	
	void Start ()
	{
		//randomize rotation
		transform.Rotate (Vector3.up * Random.Range(0, 4) * 90, Space.World);
		
		//just randomize the rotation
		if (isHighSpace)
		{
			// High spaces get a second quarter-turn plus a jitter of roughly ±(rotationRangeY + 1)
			// degrees, truncated to whole degrees.
			int randomRotation = Random.Range(0, 4) * 90;
			randomRotation += (int)Random.Range(-rotationRangeY - 1f, rotationRangeY + 1f);
			transform.Rotate (Vector3.up * randomRotation, Space.World);
		}
	}
	
	public void SetXY (int x, int y, bool animatedIntro)
	{
		this.x = x;
		this.y = y;
				
		//dark spaces
		if ((y % 2) == 0)
		{
			if ((x % 2) == 0)
				SetDark();
		}
		else
		{
			if ((x % 2) == 1)
				SetDark();
		}
		
		//animated intro moves spaces around
		if (animatedIntro)
		{
			//the classes defined here do a simple animation at level start as spaces dynamically appear
			gameObject.AddComponent<BoardSpaceIntro>();
			boardSpaceIntro = gameObject.GetComponent<BoardSpaceIntro>();
			boardSpaceIntro.StartMoving (x, y);
		}
	}
	
	public void SetDark ()
	{
		if (isHighSpace)
		{
			//high-spaces use a light and dark piece of the same model
			//the uv map is just moved depending on the desired texture
			//(a much more efficient way to do it than using two different meshes)
			
			Mesh mesh = GetComponent<MeshFilter>().mesh;
			
			// mesh.uv returns a copy, so it must be written back for the shift to show.
			Vector2[] uv = mesh.uv;
			for (int i = 0; i < uv.Length; i++)		
			{
				// Subtracts 0.5 from every UV each call, so calling this twice shifts the texture
				// twice.
				uv[i] = new Vector2(uv[i].x, uv[i].y - 0.5f);	//shift down
			}
			
			mesh.uv = uv;
		}
		else
		{
			//Support for custom board materials, provided the ScenarioObjects prefab is configured with them
			if (scenarioObjects.BoardMaterialDark)
				renderer.material = GameObject.Find ("ScenarioObjects").GetComponent<ScenarioObjects>().BoardMaterialDark;
			else
				renderer.material = DarkMaterial;
		}
	}
	
	void Update ()
	{
		//will only execute once, and once the objects animation is done
		if (!isReadyToPlay && boardSpaceIntro && !boardSpaceIntro.isMoving && !boardSpaceIntro.isWaiting)
		{
			isReadyToPlay = true;
			
			//don't require this object in the future
			Destroy (boardSpaceIntro);
		}
	}
	

	public void FlashRed ()
	{
		// Each call spawns a new overlay 0.505 above the square's centre and only the latest is
		// tracked, so StopFlashing reaches just that one.
		boardFlash = ((GameObject)Instantiate (BoardFlash, transform.position + Vector3.up * 0.505f, BoardFlash.transform.rotation)).GetComponent<BoardFlash>();
		boardFlash.FlashRed (0f);
	}
	
	public void FlashGreen ()
	{
		boardFlash = ((GameObject)Instantiate (BoardFlash, transform.position + Vector3.up * 0.505f, BoardFlash.transform.rotation)).GetComponent<BoardFlash>();
		boardFlash.FlashGreen (0f);
	}
	
	public void StopFlashing ()
	{
		if (boardFlash)
			boardFlash.StopFlashing();
	}
	
	public Vector2 GetXY ()
	{
		return new Vector2 (x, y);
	}
	
	public void SetHeight (float height)
	{
		// Height 0.5 gives 0.25 up; this offsets against the centre after scaling by height.
		float deltaHeight = (1f - height) / 2f;
		
		transform.localScale = new Vector3 (1f, height, 1f);
		
		transform.position += Vector3.up * deltaHeight;
	}
	
	public bool IsHighSpace ()
	{
		return isHighSpace;
	}
	
	public Vector3 GetTopPosition ()
	{
		return transform.position + Vector3.up * transform.localScale.y * 0.5f;
	}
}
