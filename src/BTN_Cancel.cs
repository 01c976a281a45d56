using UnityEngine;

/// <summary>
/// Cancel button: a click on its collider or Escape broadcasts ButtonCancelTapped to its root
/// hierarchy.
/// </summary>
public class BTN_Cancel : MonoBehaviour {

    Camera menuCamera;

    // Use this for initialization
    void Start () {
        //If this is the menu.
        if(GameObject.Find("MenuCamera"))
        {
            menuCamera = GameObject.Find("MenuCamera").GetComponent<Camera>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Clicks count only where Start found a MenuCamera.
        if (menuCamera && Input.GetButtonDown("Fire1"))
        {
            Ray ray = menuCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000.0f))
            {
                if (hit.collider.gameObject.Equals(this.gameObject))
                {
                    OnTap();
                }
            }
        }
        // Escape fires even without a click, so every live cancel button in the scene reacts to
        // one key press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnTap();
        }
	}

    public void OnTap()
    {
        transform.root.gameObject.BroadcastMessage("ButtonCancelTapped", SendMessageOptions.DontRequireReceiver);
    }
}
