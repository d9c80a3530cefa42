/*
 * Plays named sound effects through one shared AudioSource, choosing the clip either from the
 * inspector-set SoundEvent enum or from a string name. PlayFX assigns the clip and restarts the
 * source, while PlayEditorClip and PlayClip fire overlapping one-shots, and PlayClipDelayed runs
 * PlayClip from a coroutine after a wait. Every playing method first resets the source pitch to 1,
 * and only the Jump sound then varies it by the PlayerPrefs "Character" value. The Training clips
 * have no ClipName member, so only the string-based methods can reach them.
 */
using System.Collections;
using UnityEngine;

public class AudioFX : MonoBehaviour
{

	/// <summary>
	/// All playback goes through this one source, so a pitch set by one call stays on it until the
	/// next call resets it.
	/// </summary>
	public AudioSource AudioSource; //Generic Audio Source for plaing prototype dedicated FX

	[Header("General")]
	public AudioClip GameStart;
	public AudioClip GazeObject;
	public AudioClip Applause;
	public AudioClip Splash;
	public AudioClip NewHighscore;
	[Header("Platform")]
	public AudioClip Jump;
	public AudioClip LandOnPlatform;
	public AudioClip FallOffPlattform;
	[Header("Rings")]
	public AudioClip GrabForRing;
	public AudioClip FallOffRing;
	[Header("Seesaw")]
	public AudioClip WalkStep0;
	public AudioClip WalkStep1;
	public AudioClip JumpToNext;
	public AudioClip SeesawMoveDown;
	public AudioClip FallOffSeesaw;
	[Header("Tower")]
	public AudioClip HandStep;
	public AudioClip FootStep;
	public AudioClip MoveUp;
	public AudioClip RedButton;
	public AudioClip FallOffTower;
	public AudioClip FallingDown;
	[Header("Training")]
	public AudioClip BurgerEaten;
	public AudioClip BurgerSpawn;
	public AudioClip TimerLow;


	private string gender = "true";


	[Header("Selector")]
	public ClipName SoundEvent; //Changeable list of FX sounds, controlled by selector

	/// <summary>
	/// Member names must match the string literals in the methods below exactly, because the
	/// methods compare SoundEvent.ToString() to those literals; renaming a member without its
	/// literal means that member selects no clip.
	/// </summary>
	public enum ClipName
	{
	    GameStart,
	    GazeObject,
		Applause,
		Splash,
		NewHighscore,
		Jump,
		LandOnPlatform,
		FallOffPlattform,
		GrabForRing,
		FallOffRing,
		WalkStep0,
		WalkStep1,
		JumpToNext,
		SeesawMoveDown,
		FallOffSeesaw,
		HandStep,
		FootStep,
		MoveUp,
		RedButton,
		FallOffTower,
		FallingDown,
	}


    /// <summary>
    /// Assigns the selected clip as the source's main clip and calls Play, which restarts the
    /// source and cuts off any main clip it was playing, unlike the PlayOneShot methods below.
    /// </summary>
    public void PlayFX(){

        // Reset first so a random Jump pitch from an earlier call does not carry over to other
        // clips.
        AudioSource.pitch = 1f;

        if (SoundEvent.ToString() == "GameStart"){
        	AudioSource.clip = GameStart;
        }
        if (SoundEvent.ToString() == "GazeObject"){
        	AudioSource.clip = GazeObject;
        }
        if (SoundEvent.ToString() == "Applause"){
        	AudioSource.clip = Applause;
        }
        if (SoundEvent.ToString() == "Splash"){
        	AudioSource.clip = Splash;
        }
		if (SoundEvent.ToString() == "NewHighscore"){
        	AudioSource.clip = NewHighscore;
        }
        if (SoundEvent.ToString() == "Jump"){
			// Character 0 plays the jump lower, between 0.5 and 1 (e.g. 0.75), and any other value
			// higher, between 1 and 1.5; GetInt returns 0 when the key was never saved, so the
			// lower range is the default.
			if (PlayerPrefs.GetInt("Character")==0){
				AudioSource.pitch = Random.Range(0.5f, 1f);
			}	else{
				AudioSource.pitch = Random.Range(1f, 1.5f);
			}
        	AudioSource.clip = Jump;
        }
        if (SoundEvent.ToString() == "LandOnPlatform"){
        	AudioSource.clip = LandOnPlatform;
        }
        if (SoundEvent.ToString() == "FallOffPlattform"){
        	AudioSource.clip = FallOffPlattform;
        }
        if (SoundEvent.ToString() == "GrabForRing"){
        	AudioSource.clip = GrabForRing;
        }
        if (SoundEvent.ToString() == "FallOffRing"){
        	AudioSource.clip = FallOffRing;
        }
        if (SoundEvent.ToString() == "WalkStep0"){
        	AudioSource.clip = WalkStep0;
        	}
        if (SoundEvent.ToString() == "WalkStep1"){
        	AudioSource.clip = WalkStep1;
        }
        if (SoundEvent.ToString() == "JumpToNext"){
        	AudioSource.clip = JumpToNext;
        }
        if (SoundEvent.ToString() == "SeesawMoveDown"){
        	AudioSource.clip = SeesawMoveDown;
        }
        if (SoundEvent.ToString() == "FallOffSeesaw"){
        	AudioSource.clip = FallOffSeesaw;
        }
        if (SoundEvent.ToString() == "HandStep"){
        	AudioSource.clip = HandStep;
        }
        if (SoundEvent.ToString() == "FootStep"){
        	AudioSource.clip = FootStep;
        }
        if (SoundEvent.ToString() == "MoveUp"){
        	AudioSource.clip = MoveUp;
        }
        if (SoundEvent.ToString() == "RedButton"){
        	AudioSource.clip = RedButton;
        }
        if (SoundEvent.ToString() == "FallOffTower"){
        	AudioSource.clip = FallOffTower;
        }
        if (SoundEvent.ToString() == "FallingDown"){
        	AudioSource.clip = FallingDown;
        }

        // Logs the chosen name to the console on every call.
        print(SoundEvent.ToString());
        AudioSource.Play();
    }

	/// <summary>
	/// Same selection as PlayFX, but plays with PlayOneShot, so repeated calls overlap instead of
	/// restarting and the source's assigned clip is left unchanged.
	/// </summary>
	public void PlayEditorClip(){

        AudioSource.pitch = 1f;

        if (SoundEvent.ToString() == "GameStart"){
        	AudioSource.PlayOneShot(GameStart);
        }
        if (SoundEvent.ToString() == "GazeObject"){
        	AudioSource.PlayOneShot(GazeObject);
        }
        if (SoundEvent.ToString() == "Applause"){
        	AudioSource.PlayOneShot(Applause);
        }
        if (SoundEvent.ToString() == "Splash"){
        	AudioSource.PlayOneShot(Splash);
        }
		if (SoundEvent.ToString() == "NewHighscore"){
        	AudioSource.PlayOneShot(NewHighscore);
        }
        if (SoundEvent.ToString() == "Jump"){
			if (PlayerPrefs.GetInt("Character")==0){
				AudioSource.pitch = Random.Range(0.5f, 1f);
			}	else{
				AudioSource.pitch = Random.Range(1f, 1.5f);
			}
        	AudioSource.PlayOneShot(Jump);
        }
        if (SoundEvent.ToString() == "LandOnPlatform"){
        	AudioSource.PlayOneShot(LandOnPlatform);
        }
        if (SoundEvent.ToString() == "FallOffPlattform"){
        	AudioSource.PlayOneShot(FallOffPlattform);
        }
        if (SoundEvent.ToString() == "GrabForRing"){
        	AudioSource.PlayOneShot(GrabForRing);
        }
        if (SoundEvent.ToString() == "FallOffRing"){
        	AudioSource.PlayOneShot(FallOffRing);
        }
        if (SoundEvent.ToString() == "WalkStep0"){
        	AudioSource.PlayOneShot(WalkStep0);
        	}
        if (SoundEvent.ToString() == "WalkStep1"){
        	AudioSource.PlayOneShot(WalkStep1);
        }
        if (SoundEvent.ToString() == "JumpToNext"){
        	AudioSource.PlayOneShot(JumpToNext);
        }
        if (SoundEvent.ToString() == "SeesawMoveDown"){
        	AudioSource.PlayOneShot(SeesawMoveDown);
        }
        if (SoundEvent.ToString() == "FallOffSeesaw"){
        	AudioSource.PlayOneShot(FallOffSeesaw);
        }
        if (SoundEvent.ToString() == "HandStep"){
        	AudioSource.PlayOneShot(HandStep);
        }
        if (SoundEvent.ToString() == "FootStep"){
        	AudioSource.PlayOneShot(FootStep);
        }
        if (SoundEvent.ToString() == "MoveUp"){
        	AudioSource.PlayOneShot(MoveUp);
        }
        if (SoundEvent.ToString() == "RedButton"){
        	AudioSource.PlayOneShot(RedButton);
        }
        if (SoundEvent.ToString() == "FallOffTower"){
        	AudioSource.PlayOneShot(FallOffTower);
        }
        if (SoundEvent.ToString() == "FallingDown"){
        	AudioSource.PlayOneShot(FallingDown);
        }

	}


	/// <summary>
	/// Selects by an exact, case-sensitive string match; an unknown name plays nothing but still
	/// resets the pitch to 1.
	/// </summary>
	public void PlayClip(string clipname){

        AudioSource.pitch = 1f;

        if (clipname == "GameStart"){
        	AudioSource.PlayOneShot(GameStart);
        }
        if (clipname == "GazeObject"){
        	AudioSource.PlayOneShot(GazeObject);
        }
        if (clipname == "Applause"){
        	AudioSource.PlayOneShot(Applause);
        }
        if (clipname == "Splash"){
        	AudioSource.PlayOneShot(Splash);
        }
		if (clipname == "NewHighscore"){
        	AudioSource.PlayOneShot(NewHighscore);
        }
        if (clipname == "Jump"){
			if (PlayerPrefs.GetInt("Character")==0){
				AudioSource.pitch = Random.Range(0.5f, 1f);
			}	else{
				AudioSource.pitch = Random.Range(1f, 1.5f);
			}
        	AudioSource.PlayOneShot(Jump);
        }
        if (clipname == "LandOnPlatform"){
        	AudioSource.PlayOneShot(LandOnPlatform);
        }
        if (clipname == "FallOffPlattform"){
        	AudioSource.PlayOneShot(FallOffPlattform);
        }
        if (clipname == "GrabForRing"){
        	AudioSource.PlayOneShot(GrabForRing);
        }
        if (clipname == "FallOffRing"){
        	AudioSource.PlayOneShot(FallOffRing);
        }
        if (clipname == "WalkStep0"){
        	AudioSource.PlayOneShot(WalkStep0);
        	}
        if (clipname == "WalkStep1"){
        	AudioSource.PlayOneShot(WalkStep1);
        }
        if (clipname == "JumpToNext"){
        	AudioSource.PlayOneShot(JumpToNext);
        }
        if (clipname == "SeesawMoveDown"){
        	AudioSource.PlayOneShot(SeesawMoveDown);
        }
        if (clipname == "FallOffSeesaw"){
        	AudioSource.PlayOneShot(FallOffSeesaw);
        }
        if (clipname == "HandStep"){
        	AudioSource.PlayOneShot(HandStep);
        }
        if (clipname == "FootStep"){
        	AudioSource.PlayOneShot(FootStep);
        }
        if (clipname == "MoveUp"){
        	AudioSource.PlayOneShot(MoveUp);
        }
        if (clipname == "RedButton"){
        	AudioSource.PlayOneShot(RedButton);
        }
        if (clipname == "FallOffTower"){
        	AudioSource.PlayOneShot(FallOffTower);
        }
        if (clipname == "FallingDown"){
        	AudioSource.PlayOneShot(FallingDown);
        }
        // These three names exist only here, not in ClipName.
        if (clipname == "BurgerEaten"){
        	AudioSource.PlayOneShot(BurgerEaten);
        }
        if (clipname == "BurgerSpawn"){
        	AudioSource.PlayOneShot(BurgerSpawn);
        }
        if (clipname == "TimerLow"){
        	AudioSource.PlayOneShot(TimerLow);
        }
	}

	// Play the clip after specific delay
	public void PlayClipDelayed(string clipname, float delay){
		// The coroutine belongs to this component, so it ends without playing if the component's
		// GameObject is deactivated or destroyed before the delay runs out.
		StartCoroutine(DelayedPlay (clipname, delay));
	}
	/// <summary>
	/// Waits in scaled game time: a delay of 2 at a Time.timeScale of 0.5 plays after 4 real
	/// seconds, and a timeScale of 0 holds the sound back until time resumes.
	/// </summary>
	IEnumerator  DelayedPlay(string clipname, float delay){
		yield return new WaitForSeconds(delay);
		PlayClip(clipname);
	}

}
