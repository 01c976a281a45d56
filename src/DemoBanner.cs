/*
 * Deactivates its own object in Awake when Profile reports the scenario for the inspector-set
 * scene and the argument 1 as locked.
 */
using UnityEngine;

public class DemoBanner : MonoBehaviour 
{
    public SceneName sceneName;

    public DemoBanner(){}

	private void Awake()
	{
        if (Profile.Instance.IsScenarioLocked(this.sceneName, 1))
        {
            this.gameObject.SetActive(false);
        }
    }
}
