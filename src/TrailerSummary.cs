/*
 * Runs the closing trailer as a stage machine. After a wait the clouds cross; at mid-screen the
 * logo and ribbon are removed and list items fade in; then come a black fade, the game details and
 * finally the URL. Each stage counts down its own inspector value in place, and the URL stage has
 * no case, so nothing runs after it.
 */
using UnityEngine;

public class TrailerSummary : MonoBehaviour 
{
	private enum Stage
	{
		Start,
		CloudWipe,
		List,
		Fadeout, 
		Details,
		URL,
		Complete
	}
	
	public CloudWipe[] CloudWipes;
	public float waitUntilCloudWipe;
	public float cloudWipeHalfTime;
	
	Stage stage;
	
	public GameObject[] ListItems;
	public float listItemFadeTime;
	public float showListTime;
	
	public float fadeToBlackTime;
	
	public UnlitFader GameDetails;
	public float showDetailsDuration;
	public UnlitFader GameURL;
	public float detailsFadeoutTime;
	
	// Update is called once per frame
	void Update () 
	{
		switch (stage)
		{
		case Stage.Start:
			waitUntilCloudWipe -= Time.deltaTime;
			if (waitUntilCloudWipe <= 0)
			{
				for (int i = 0; i < CloudWipes.Length; i++)
				{
					CloudWipes[i].CrossScreen(cloudWipeHalfTime);
				}
				stage = Stage.CloudWipe;
			}
			break;
		case Stage.CloudWipe:
			// Counts down the same half time the clouds were given, so this fires as they reach
			// the middle.
			cloudWipeHalfTime -= Time.deltaTime;
			if (cloudWipeHalfTime <= 0)
			{
				if (GameObject.Find("Game Logo"))
				{
					Destroy(GameObject.Find("Game Logo"));
				}
				if (GameObject.Find("Tactical Puzzle Ribbon"))
				{
					Destroy(GameObject.Find("Tactical Puzzle Ribbon"));
				}
				
				for (int i = 0; i < ListItems.Length; i++)
				{
					// cloudWipeHalfTime is now zero or slightly negative, so with three items the
					// delays are about 0, 0.75 and 1.5 seconds.
					ListItems[i].GetComponent<TrailerListItem>().FadeInAfterDelay(i*0.75f + cloudWipeHalfTime, listItemFadeTime);
				}
				
				stage = Stage.List;
			}
			break;
		case Stage.List:
			showListTime -= Time.deltaTime;
			if (showListTime <= 0)
			{
				GameObject.Find("BlackFade").GetComponent<UnlitFader>().FadeIn(fadeToBlackTime);
				stage = Stage.Fadeout;
			}
			break;
		case Stage.Fadeout:
			fadeToBlackTime -= Time.deltaTime;
			if (fadeToBlackTime <= 0)
			{
				GameDetails.FadeIn(1.0f);
				stage = Stage.Details;
			}
			break;
		case Stage.Details:
			showDetailsDuration -= Time.deltaTime;
			if (showDetailsDuration <= 0)
			{
				GameDetails.FadeOut(detailsFadeoutTime);
				GameURL.FadeIn(1.0f);
				stage = Stage.URL;
			}
			break;
		}
	}
}
