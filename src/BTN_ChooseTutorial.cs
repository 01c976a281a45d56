/*
 * Loads the scene named in loadsLevel when a click's ray from the MenuCamera hits this object's
 * collider within 1000 units.
 */
using UnityEngine;

public class BTN_ChooseTutorial : MonoBehaviour {

    Camera menuCamera;

    public string loadsLevel;

    // Use this for initialization
    void Start () {
        menuCamera = GameObject.Find("MenuCamera").GetComponent<Camera>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("Fire1"))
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
	}

    public void OnTap()
    {
        // Because each button instance holds its own scene name, one script serves every tutorial
        // choice. The name must match a scene in the build.
        Application.LoadLevel(loadsLevel);
    }
}
