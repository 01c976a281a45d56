/*
 * Pulsing badge that labels itself "NEW!" in Awake and scales between 90% and 100% of its base
 * size, a quarter cycle apart on the two axes. After CoverGameObjectInScene it also projects a
 * stored world position to the screen every frame and moves there.
 */
using UnityEngine;

public class ButtonSilver : MonoBehaviour 
{
	public Vector3 worldPosition;
    private bool useFixedPositionIn3DSpace;

	public ButtonSilver () {}

	private float baseX;
	private float baseY; 

	private void Awake()
	{
		SetText ("NEW!");
		
		baseX = transform.localScale.x;
		baseY = transform.localScale.y;
	}
	
	private void Update()
	{
		float pulseX = (0.5f + (Mathf.Sin(Time.timeSinceLevelLoad * Mathf.PI * 1.5f) * 0.5f));
		float pulseY = (0.5f + (Mathf.Cos(Time.timeSinceLevelLoad * Mathf.PI * 1.5f) * 0.5f));

		float newX = (0.9f * baseX) + (0.1f * baseX * pulseX);
		float newY = (0.9f * baseY) + (0.1f * baseY * pulseY);
		
		transform.localScale = new Vector3(newX, newY, 1);

        if (this.useFixedPositionIn3DSpace)
        {
            this.UpdatePosition();
        }
    }
    
    public void SetSmallScale()
	{
        // Fixes the pulse base at 70 on both axes, replacing the scale captured in Awake.
        this.baseX = 70;
        this.baseY = 70;
    }

	public void SetText(string text)
	{
		transform.Find("Button Text").GetComponent<TextMesh>().text = "<color=white>" + text + "</color>";
		transform.Find("Button Shadow").GetComponent<TextMesh>().text = "<color=#3c3625>" + text + "</color>";
	}

    /// <summary>
    /// Stores the target's position at the moment of the call, so the badge does not follow the
    /// target if it moves later.
    /// </summary>
    public void CoverGameObjectInScene(GameObject targetObject, float percentageOfHeight)
    {
        worldPosition = targetObject.transform.position;
        this.useFixedPositionIn3DSpace = true;
    }

    private Vector3 basePosition;

    private void UpdatePosition()
    {
        // Place this screen space indicator on the top of the given unit.

        // 1 - Get position of 3D game object in screen space.
        Vector2 screenPos = Camera.main.WorldToScreenPoint(this.worldPosition);

        // 2 - Adjust for our inaccurate screen size approximations.
        float halfDifferenceX = -( ( (Screen.width - 800) ) * 0.5f );
        // Shifts screen coordinates by half the difference from an 800×600 layout. On a 1024-wide
        // screen the shift is −112, so the screen centre x of 512 becomes 400, the centre of 800.
        float halfDifferenceY = -(((Screen.height - 600) ) * 0.5f);

        float fixedScreenPosX = halfDifferenceX + screenPos.x;
		float fixedScreenPosY = halfDifferenceY + screenPos.y;

        // 3 - Position ourselves appropriately in our screenspace.
        float percentOfHeight = 0.0f;
        // The badge keeps its own z, so only its x and y follow the projected point.
        this.basePosition = new Vector3(fixedScreenPosX + percentOfHeight, fixedScreenPosY + percentOfHeight, this.transform.position.z);
		
		float bumpUpBy = 0.0f;
		this.transform.position = new Vector3(basePosition.x + bumpUpBy, basePosition.y + bumpUpBy, basePosition.z);
    }
}
