/*
 * Text button that pulses its scale and can also be triggered with Return, keypad Enter or Space.
 * A tap plays the select sound and broadcasts ButtonOKTapped, or ButtonOKTappedWithParameter when
 * a parameter is set. The message goes to the parent object if one was given, otherwise to the
 * whole root hierarchy; a button with a parent also plays its exit animation.
 */
using UnityEngine;

public class ButtonOK : MonoBehaviour 
{	
	/// <summary>
	/// Set in Awake; DisableKeyPress turns keyboard activation off but leaves OnTap callable by
	/// other code.
	/// </summary>
	private bool allowKeypress;
	
	private bool isStatic;

	public ButtonOK () {}

	private float baseX;
	private float baseY; 
	
	private void Awake()
	{
		// The base scale is captured once, so the pulse is always relative to the scale the button
		// had at Awake.
		baseX = transform.localScale.x;
		baseY = transform.localScale.y;
		allowKeypress = true;
	}
	
	public void DisableKeyPress()
	{
		allowKeypress = false;
	}

	private GameObject parentObject;
	public void SetParentObject(GameObject parentObject)
	{
		this.parentObject = parentObject;
	}
	
	private void Update()
	{
		if (allowKeypress)
		{
			if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetKeyDown (KeyCode.Space))
			{
				OnTap();
			}
		}
		
		if (!isStatic)
		{
			// Sine and cosine put the axes a quarter cycle apart, and the period is 1/0.75 ≈ 1.33
			// s. Each axis stays between 90% and 100% of its base scale.
			float pulseX = (0.5f + (Mathf.Sin(Time.timeSinceLevelLoad * Mathf.PI * 1.5f) * 0.5f));
			float pulseY = (0.5f + (Mathf.Cos(Time.timeSinceLevelLoad * Mathf.PI * 1.5f) * 0.5f));

			float newX = (0.9f * baseX) + (0.1f * baseX * pulseX);
			float newY = (0.9f * baseY) + (0.1f * baseY * pulseY);
		
			transform.localScale = new Vector3(newX, newY, 1);
		}
	}

	public void OnTap()
	{	
		AudioUI.Instance.Play(AudioEffectName.Select);

		// Without a parent the message reaches every receiver under the root object; the
		// parameter's presence picks the message name.
		if (parentObject == null)
		{
			if (parameterString != null)
			{
				transform.root.gameObject.BroadcastMessage("ButtonOKTappedWithParameter", parameterString, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				transform.root.gameObject.BroadcastMessage("ButtonOKTapped", SendMessageOptions .DontRequireReceiver);
			}
		}
		else
		{		
			if (parameterString != null)
			{
				parentObject.BroadcastMessage("ButtonOKTappedWithParameter", parameterString, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				parentObject.BroadcastMessage("ButtonOKTapped", SendMessageOptions .DontRequireReceiver);
			}

			// Only buttons with a parent run the exit animation, which relies on an
			// AnimatedMenuItem being on the same object.
			GetComponent<AnimatedMenuItem>().ExitStage();
		}
	}
	
	public void SetText(string text)
	{
		// The label and its shadow get the same text wrapped in colour rich-text tags, white on
		// top and dark brown behind.
		transform.Find("Button Text").GetComponent<TextMesh>().text = "<color=white>" + text + "</color>";
		transform.Find("Button Shadow").GetComponent<TextMesh>().text = "<color=#3c3625>" + text + "</color>";
	}
	
	public void SetStatic(bool newValue)
	{
		isStatic = newValue;
	}
	
	private string parameterString;
	public void SetParameter(string parameter)
	{
		parameterString = parameter;
	}
}
