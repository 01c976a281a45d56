/*
 * Acts as an OK button that reports a tap by broadcasting ButtonOKTapped. A tap comes from a mouse
 * click hitting this collider through the MenuCamera, or from the Space key. The broadcast goes to
 * the parent set through SetParentObject, or to the scene root when no parent is set.
 */
using UnityEngine;

public class BTN_OK_General : MonoBehaviour {

    Camera menuCamera;

    GameObject parentObject;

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
        // Space taps the button even when no MenuCamera was found, so the keyboard still works
        // outside the menu.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            OnTap();
        }
    }

    public void SetParentObject(GameObject parentObject)
    {
        this.parentObject = parentObject;
    }

    public void OnTap()
    {
        // When no parent is set, the whole root hierarchy hears the tap and the button stays. When
        // a parent is set, only the parent's hierarchy hears it and the button also plays its exit
        // animation.
        if(parentObject == null)
        {
            transform.root.gameObject.BroadcastMessage("ButtonOKTapped", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            parentObject.BroadcastMessage("ButtonOKTapped", SendMessageOptions.DontRequireReceiver);
            this.GetComponent<AnimatedMenuItem>().ExitStage();
        }
    }
}
