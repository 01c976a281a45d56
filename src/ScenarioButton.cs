/*
 * Shows one scenario entry in a vertical list. SetData stores the scene, id and title and places
 * the button, and Reset (run from Start) sets the visible parts from the profile's locked and
 * completed state. OnTap sends taps on unlocked entries to the SceneMenu object's details view.
 */
using UnityEngine;

public class ScenarioButton : MonoBehaviour 
{
    public int listOrder;

    private int scenarioID;
    private string scenarioTitle;
    private SceneName sceneName;
    private bool isLocked;
	// Use this for initialization
	void Start () 
    {
        Reset();
	}

    public void SetListOrder(int listOrder)
    {
        // List order is 1-based, so order 1 waits 0 seconds at y 445 and order 3 waits 0.4 seconds
        // at y 245. The position is stored as the on-stage target.
        GetComponent<AnimatedMenuItem>().waitTime = ((listOrder -1) * 0.2f);
        transform.position = new Vector3(400, 445.0f - ((listOrder - 1) * 100.0f), -2.0f);
        GetComponent<AnimatedMenuItem>().SetOnStagePosition(transform.position);
    }
    public void Reset()
    {
        // Start calls Reset, so SetData must come first, or the check uses the default scene and
        // id 0.
        if (Profile.Instance.IsScenarioLocked(sceneName, scenarioID))
        {
            transform.Find("ScenarioText").gameObject.SetActive(false);
            transform.Find("ScenarioTextShadow").gameObject.SetActive(false);
            // Locked entries lose their collider and keep the lock icon, but their title text is
            // hidden.
            Destroy(GetComponent<MeshCollider>());
            isLocked = true;
            transform.Find("ButtonNew").gameObject.SetActive(false);
        }
        else
        {

            transform.Find("IconLocked").gameObject.SetActive(false);
            transform.Find("ScenarioText").GetComponent<TextMesh>().text = "<color=white>" + scenarioTitle + "</color>";
            transform.Find("ScenarioTextShadow").GetComponent<TextMesh>().text = "<color=#3c1111>" + scenarioTitle + "</color>";
            isLocked = false;

            // The New marker stays shown only for unlocked scenarios that are not yet completed.
            if (Profile.Instance.HasCompletedScenario(sceneName, scenarioID))
            {
                transform.Find("ButtonNew").gameObject.SetActive(false);
            }
        }
    }
    public void SetData(SceneName sceneName, string scenarioTitle, int scenarioID,int listOrder)
    {
        this.sceneName = sceneName;
        this.scenarioID = scenarioID;
		this.scenarioTitle = scenarioTitle;
        SetListOrder(listOrder);
    }
    public void OnTap()
    {
        // isLocked is set only by Reset, so taps before Start are treated as unlocked.
        if (!isLocked)
        {
            AudioUI.Instance.Play(AudioEffectName.Select);
            GameObject.Find("SceneMenu").GetComponent<SceneMenu>().ShowScenarioDetails(scenarioID);
        }
    }
}
