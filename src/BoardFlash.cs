/*
 * Pulsing board overlay: FlashRed or FlashGreen sets a material and starts flashing, Update keeps
 * the renderer hidden until the delay runs out, then fades alpha in repeating one-second cycles
 * until StopFlashing leaves it at baseAlpha.
 */
using UnityEngine;

public class BoardFlash : MonoBehaviour 
{
	public Material FlashRedMaterial;
	public Material FlashGreenMaterial;
	
	private bool isFlashing = false;
	private float baseAlpha = 0.25f;
	private float flashTimerMax = 1f;
	private float delay = 0f;
	private float flashTimer;
	
	void Start ()
	{
		flashTimer = flashTimerMax;
		renderer.enabled = false;
	}
	
	void Update ()
	{
		if (isFlashing)
		{
			//if not delayed
			if (delay <= 0)
			{
				renderer.enabled = true;
				
				// Alpha falls from 0.5 toward 0 each cycle, so flashTimer 0.5 gives 0.5 / 1 / 2 =
				// 0.25; at zero the timer resets to 1.
				flashTimer -= Time.deltaTime;
				
				//Restart the cycle
				if (flashTimer <= 0)
					flashTimer = flashTimerMax;
				else
				{
					//modify alpha
					Color materialColor = renderer.material.color;
					//the alpha is from 0 -> flashTimerMax; use it to find a ratio from 0 -> 1
					materialColor.a = flashTimer / flashTimerMax / 2f;
					renderer.material.color = materialColor;
				}
			}
			//if delayed
			else
			{
				renderer.enabled = false;
				
				delay -= Time.deltaTime;
			}
		}
	}
	
	public void FlashRed (float delay)
	{
		this.delay = delay;
		
		renderer.material = FlashRedMaterial;
		
		isFlashing = true;
		
		// Only the red flash turns the overlay half a turn about world up.
		transform.Rotate (Vector3.up * 180f, Space.World);
	}
	
	public void FlashGreen (float delay)
	{
		this.delay = delay;
		
		renderer.material = FlashGreenMaterial;
		
		isFlashing = true;
	}
	
	public void StopFlashing ()
	{
		isFlashing = false;
		
		//set color to 'baseAlpha'
		Color materialColor = renderer.material.color;
		materialColor.a = baseAlpha;
		renderer.material.color = materialColor;
	}
}
