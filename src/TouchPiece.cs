using UnityEngine;

//Attached to splattered pieces and chess pieces
//This is the only way to get tap back from those objects
public class TouchPiece : MonoBehaviour
{
	void Awake ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			gameObject.AddComponent<TouchInput>();
		else
			gameObject.AddComponent<MouseInput>();
	}

	public void OnTap ()
	{
		Debug.Log (gameObject.name);
		//Take Tap back to the Parent, as if this scirpt wasn't even here
		//This lets you tap the model directly instead of having to click inside a perfect rectangle that doesn't reveal the graphics that well
		transform.root.gameObject.SendMessage ("OnTap", SendMessageOptions.DontRequireReceiver);
	}
}
