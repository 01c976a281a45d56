/*
 * Places a menu button near the lower-left corner of an 800 by 600 area centred on the screen. A
 * tap goes to the profile's menu in demo mode, and to the Title scene otherwise.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour
{
    private void Awake()
    {
        // For a 1024 by 768 screen the offsets are -112 and -84, and on an 800 by 600 screen both
        // are 0.
        float xOffset = -((Screen.width - 800) * 0.5f);
        float yOffset = -((Screen.height - 600) * 0.5f);
        Vector3 menuPosition = new Vector3(xOffset + transform.localScale.x * 0.75f, yOffset + transform.localScale.y * 0.75f, transform.position.z);
        GetComponent<AnimatedMenuItem>().SetOnStagePosition(menuPosition);
    }

    public void OnTap()
    {
        if (Profile.Instance.IsDemo())
        {
            Profile.Instance.LoadMenu();
        }
        else
        {

            Application.LoadLevel("Title");
        }
    }
}
