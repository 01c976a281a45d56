/*
 * Blacks out the ambient light, the main camera background and the Directional light at Awake.
 * Once FadeIn is called, it ramps all three linearly back to their saved values and disables
 * itself at full strength.
 */
using UnityEngine;

public class FadeInLights : MonoBehaviour 
{
	private Color ambientLight;
	private Color cameraBackgroundColor;
	private float lightIntensity;
	private Light lightComponent;
	private float duration;
	private float timer;
	
	void Awake()
	{
		ambientLight = RenderSettings.ambientLight;
		RenderSettings.ambientLight = Color.black;
		
		cameraBackgroundColor = Camera.main.backgroundColor;
		Camera.main.backgroundColor = Color.black;
		
		lightComponent = GameObject.Find("Directional light").GetComponent<Light>();
		lightIntensity = lightComponent.intensity;
		lightComponent.intensity = 0;
		
		this.enabled = false;
	}
	
	void Update()
	{
		timer += Time.deltaTime;
		
		// For a duration of 2, t is 0.25 after half a second, so each value is at a quarter; t is
		// clamped to 1.
		float t = timer / duration;
		if (t > 1)
		{
			t = 1;
		}
		
		lightComponent.intensity = lightIntensity * t;
		RenderSettings.ambientLight = ambientLight * t;
		Camera.main.backgroundColor = cameraBackgroundColor * t;
		
		if (t == 1)
		{
			this.enabled = false;
		}
	}
	
	public void FadeIn(float duration)
	{
		this.duration = duration;
		this.enabled = true;
	}
}
