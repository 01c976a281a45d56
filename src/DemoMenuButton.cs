/*
 * Menu button that plays a sound, fades the music and loads a level: a tutorial or the intro
 * chosen by altOption, or else a scene named from sceneName plus "Menu". Granary and Harbor send
 * the player to their About tutorial until it is completed. Castle, when a MenuClouds object
 * exists, first animates the clouds and the demo menu away through TransitionTo, and Update loads
 * the level once transitionTime runs out.
 */
using UnityEngine;
using System.Linq;

public class DemoMenuButton : MonoBehaviour
{	
	public SceneName sceneName;
	
	public DemoMenuOption altOption;
	public bool useAltOption;
	private bool waitForTransition;
	
	private string nextLevelName;
	private float transitionTime = 1.3f;
	
	public void OnTap() 
	{
		if(useAltOption)
		{
			AudioUI.Instance.Play(AudioEffectName.Sweep);
			MusicManager.Instance.FadeOut(0.5f);

			switch(altOption)
			{
				case DemoMenuOption.Abilities:
					
					// The flag is set only when this tab is used from HarborMenu; otherwise it is
					// left unchanged.
					if( Application.loadedLevelName.Equals("HarborMenu")) Profile.Instance.tutorialReturnsToSceneMenu = true;
					
					Application.LoadLevel("AboutAbilities");
					break;
				case DemoMenuOption.Intro:
					Profile.Instance.LoadIntro(true);
					break;
				case DemoMenuOption.Magic:
					
					if( Application.loadedLevelName.Equals("GranaryMenu")) Profile.Instance.tutorialReturnsToSceneMenu = true;

					Application.LoadLevel("AboutMagic");
					break;
			}
		}
		else
		{
			AudioUI.Instance.Play(AudioEffectName.Select, AudioEffectName.Sweep);
			MusicManager.Instance.FadeOut(2f);

			switch(sceneName)
			{
				case SceneName.TITLE:
					Application.LoadLevel("Title");
					break;
				case SceneName.Castle:
					if(GameObject.Find ("MenuClouds"))
					{
						TransitionTo(sceneName.ToString () + "Menu");
					}
					else
					{
						Application.LoadLevel (sceneName.ToString () + "Menu");
					}
					break;
				// With AboutMagic completed this loads "GranaryMenu", as the enum name plus
				// "Menu".
				case SceneName.Granary:
					if(Profile.Instance.HasCompletedAboutLevel("AboutMagic"))
					{
						Application.LoadLevel (sceneName.ToString () + "Menu");
					}
					else
					{
						Application.LoadLevel ("AboutMagic");
					}
					break;
				case SceneName.Harbor:
					if(Profile.Instance.HasCompletedAboutLevel("AboutAbilities"))
					{
						Application.LoadLevel (sceneName.ToString () + "Menu");
					}
					else
					{
						Application.LoadLevel ("AboutAbilities");
					}
					break;
				default: 
					Application.LoadLevel (sceneName.ToString () + "Menu");
					break;
			}
		}
	}
	
	/// <summary>
	/// Starts the clouds and DemoMenu.ExitMenu animating, then lets Update load levelName after the
	/// same transitionTime.
	/// </summary>
	private void TransitionTo(string levelName)
	{
		GameObject.Find ("MenuClouds").GetComponent<MenuClouds>().MoveBeyondTopScreen(transitionTime);
		GameObject.Find ("DemoMenu").GetComponent<DemoMenu>().ExitMenu();
		waitForTransition = true;
		nextLevelName = levelName;
	}
	
	#region MonoBehaviour
	
	void Update()
	{
		if(waitForTransition)
		{
			// transitionTime itself is counted down, 1.3 seconds by default, so the load lands as
			// the clouds finish.
			transitionTime -= Time.deltaTime;
			if(transitionTime <= 0f)
			{
				Application.LoadLevel (nextLevelName);
			}
		}
	}
	
	#endregion
}
