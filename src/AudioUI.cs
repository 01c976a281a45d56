/*
 * A persistent singleton that turns AudioEffectName values into sound prefabs assigned in the
 * inspector and instantiates them. Each spawned prefab plays on its own, and a follow-up can be
 * chained through AudioEffect.Queue. PlayAndFlagForStop keeps a handle to a single spawned sound
 * so that a later StopFlaggedAudio can cut it off. GameActor uses this for its looping movement
 * sound, stopping it when a piece lands or changes height.
 */
using UnityEngine;
using System.Collections;

public class AudioUI : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to wake; any later copy destroys itself in Awake, so callers
	/// always reach the persistent original.
	/// </summary>
	public static AudioUI Instance;
	
	public GameObject BoomShake;
	public GameObject BossRiptide;
	public GameObject BossRiptideEffect;
	public GameObject BossWither;
	public GameObject BossWitherEffect;
	public GameObject Capture;
	public GameObject CastEnrage;
	public GameObject CastSpell;
	public GameObject CastUpgrade;
	public GameObject Deselect;
	public GameObject DoubleBell;
	public GameObject HeavySlam;
	public GameObject Land;
	public GameObject ReverseSweep;
	public GameObject RookSpecialClosing;
	public GameObject RookSpecialFiring;
	public GameObject RookSpecialOpening;
	public GameObject Sacrifice;
	public GameObject Select;
	public GameObject SlideStop;
	public GameObject Sweep;
	public GameObject Swoosh;
	public GameObject Thump;
	public GameObject Whack;
	public GameObject Woodslide;

	private GameObject _currentAudioEffect;
	private GameObject _nextAudioEffect;
	/// <summary>
	/// Holds only the most recent object from PlayAndFlagForStop; a new call overwrites the
	/// reference without stopping the sound it held before.
	/// </summary>
	private GameObject _flaggedForStop;
	
	void Awake()
	{
		// A second AudioUI removes its own GameObject and leaves Instance unchanged.
		if (Instance)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void StopFlaggedAudio()
	{
		// Unity's overloaded comparison treats an already destroyed object as null, so if the
		// flagged effect finished and destroyed itself, this does nothing.
		if (_flaggedForStop != null)
		{
			Destroy(_flaggedForStop);
		}
	}	
	
	/// <summary>
	/// The follow-up is only queued when the first name resolves to a prefab; if the first is None
	/// or unassigned, neither sound plays. When a follow-up is given, the first prefab must carry
	/// an AudioEffect component, otherwise the Queue call hits a null component.
	/// </summary>
	public void Play(AudioEffectName audioEffectName, AudioEffectName nextAudioEffectName)
	{
		GameObject audioEffect = GetObjectForAudioEffectName(audioEffectName);
		GameObject nextAudioEffect = GetObjectForAudioEffectName(nextAudioEffectName);
		if (audioEffect != null)
		{
			AudioEffect audioEffectScript = ((GameObject)Instantiate(audioEffect)).GetComponent<AudioEffect>();
			if (nextAudioEffect != null)
			{
				audioEffectScript.Queue(nextAudioEffect);
			}
		}
	}
	
	/// <summary>
	/// No handle is kept, so this sound cannot be stopped early from here.
	/// </summary>
	public void Play(AudioEffectName audioEffectName)
	{
		GameObject audioEffect = GetObjectForAudioEffectName(audioEffectName);
		if (audioEffect != null)
		{
			Instantiate(audioEffect);
		}
	}
	
	/// <summary>
	/// Replaces the flagged handle, so StopFlaggedAudio will stop this sound and no earlier one.
	/// </summary>
	public void PlayAndFlagForStop(AudioEffectName audioEffectName)
	{
		GameObject audioEffect = GetObjectForAudioEffectName(audioEffectName);
		if (audioEffect != null)
		{
			_flaggedForStop = (GameObject)Instantiate(audioEffect);
		}
	}
	
	/// <summary>
	/// Returns null for None (silently), for names without a case (logged), and for any field left
	/// unassigned; every Play variant skips playback on null.
	/// </summary>
	GameObject GetObjectForAudioEffectName(AudioEffectName audioEffectName)
	{
		GameObject result = null;
		
		switch(audioEffectName)
		{
		case AudioEffectName.BoomShake:
			result = BoomShake;
			break;
		case AudioEffectName.BossRiptide:
			result = BossRiptide;
			break;
		case AudioEffectName.BossRiptideEffect:
			result = BossRiptideEffect;
			break;
		case AudioEffectName.BossWither:
			result = BossWither;
			break;
		case AudioEffectName.BossWitherEffect:
			result = BossWitherEffect;
			break;
		case AudioEffectName.Capture:
			result = Capture;
			break;
		case AudioEffectName.CastEnrage:
			result = CastEnrage;
			break;
		case AudioEffectName.CastSpell:
			result = CastSpell;
			break;
		case AudioEffectName.CastUpgrade:
			result = CastUpgrade;
			break;
		case AudioEffectName.Deselect:
			result = Deselect;
			break;
		case AudioEffectName.DoubleBell:
			result = DoubleBell;
			break;
		case AudioEffectName.HeavySlam:
			result = HeavySlam;
			break;
		case AudioEffectName.Land:
			result = Land;
			break;
		case AudioEffectName.ReverseSweep:
			result = ReverseSweep;
			break;
		case AudioEffectName.RookSpecialClosing:
			result = RookSpecialClosing;
			break;
		case AudioEffectName.RookSpecialFiring:
			result = RookSpecialFiring;
			break;
		case AudioEffectName.RookSpecialOpening:
			result = RookSpecialOpening;
			break;
		case AudioEffectName.Sacrifice:
			result = Sacrifice;
			break;
		case AudioEffectName.Select:
			result = Select;
			break;
		case AudioEffectName.SlideStop:
			result = SlideStop;
			break;
		case AudioEffectName.Sweep:
			result = Sweep;
			break;
		case AudioEffectName.Swoosh:
			result = Swoosh;
			break;
		case AudioEffectName.Thump:
			result = Thump;
			break;
		case AudioEffectName.Whack:
			result = Whack;
			break;
		case AudioEffectName.Woodslide:
			result = Woodslide;
			break;
		// None means no sound and is deliberately not logged, unlike an unknown name.
		case AudioEffectName.None:
			break;
		default:
			Debug.Log("Could not find data for audio effect name " + audioEffectName);
			break;
		}
		return result;
	}
	
	
}
