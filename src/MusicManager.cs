using UnityEngine;

/// <summary>
/// One persistent instance holds the clip slots and starts each track on a fresh GameObject
/// carrying a Music component.
/// </summary>
public class MusicManager : MonoBehaviour
{
	
	//This must be configured through the inspector by dragging in appropriate music tracks
	public AudioClip Defeat;
	public AudioClip GenericBattleTrack;
	public AudioClip Strum;
	public AudioClip TitleTrack;
	public AudioClip Victory;
	
	/// <summary>
	/// Set by the first instance to wake; later copies destroy themselves, so this keeps pointing
	/// at the survivor across scene loads.
	/// </summary>
	public static MusicManager Instance;
	
	//one actual music track object per score/scene; will self-destruct when not in use
	private Music currentMusic = null;
	private MusicTrack currentTrack = MusicTrack.None;
	
    void Awake () 
	{
		//make sure only one of these is on in the scene (this will be a global object, so it should only need to exist once)
		if (Instance)
			Destroy (gameObject);
		else
		{
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
    }
	
	/// <summary>
	/// musicTrack must be assigned in the inspector, since its name is read before any playback.
	/// </summary>
	private void PlayTrack (AudioClip musicTrack, bool fadeIn, float fadeDuration)
	{
		GameObject go = new GameObject("Music_" + musicTrack.name);
		currentMusic = go.AddComponent<Music>();
		go.GetComponent<Music>().Play (musicTrack, fadeIn, fadeDuration);
	}
	
	//the method for playing primary music tracks, using fade in/fade out capabilities
	public void Play (MusicTrack track)
	{
		// Cuts straight to the track with no fade.
		Play (track, false, 0);
	}
	
	//the method for playing primary music tracks, using fade in/fade out capabilities
	public void Play (MusicTrack track, bool fadeIn, float fadeDuration)
	{			
		//before starting new music, stop old music
		if (currentMusic != null)
		{
			//if the music is already playing the requested track
			if (currentTrack.Equals(track))
				return;
			
			//fade out and allow the script to self-destruct
			if (fadeIn)
				currentMusic.FadeOut(fadeDuration);
			//no fading needed, destroy it
			else
				currentMusic.Stop ();
		}
		
		// Recorded before the switch, so an unconfigured track still counts as current for
		// IsPlaying and the duplicate check.
		currentTrack = track;
		
		//Preserve a reference to the current track and then play the appropriate one
		switch (track)
		{
			case MusicTrack.Defeat:
				PlayTrack (Defeat, fadeIn, fadeDuration);
				break;
			
			case MusicTrack.GenericBattle:
				PlayTrack (GenericBattleTrack, fadeIn, fadeDuration);
				break;

			case MusicTrack.Strum:
				PlayTrack (Strum, fadeIn, fadeDuration);
				break;
				
			case MusicTrack.Title:
				PlayTrack (TitleTrack, fadeIn, fadeDuration);
				break;
				
			case MusicTrack.Victory:
				PlayTrack (Victory, fadeIn, fadeDuration);
				break;
				
			default:
				Debug.Log("Error! Music Track " + track + " isn't configured properly and can't be played");
				break;
		}
	}
	
	/// <summary>
	/// Clears currentTrack, so a Play of the same track during the fade starts it again.
	/// </summary>
	public void FadeOut (float fadeDuration)
	{
		if (currentMusic != null)
			currentMusic.FadeOut(fadeDuration);
		currentTrack = MusicTrack.None;
	}
	
	public bool IsPlaying (MusicTrack track)
	{
		return currentTrack.Equals(track);
	}
}
