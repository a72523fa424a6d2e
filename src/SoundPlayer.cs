/*
 * Plays sound effects as one-shots on this object's audio source, so overlapping effects do not
 * cut each other off. Pickup sounds follow a shuffled order in which each clip plays once before a
 * new order is drawn.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour 
{
	public AudioClip[] PickupSounds;
	public AudioClip PickupSoundLevelComplete;
	public AudioClip HeroDie;
	public AudioClip HeroSpawn;
	public AudioClip Jump;
	public AudioClip ButtonClick;
	public AudioClip WorldUnlockedOnMainMenu;
	public AudioClip[] NewStarEarned;
	public AudioClip CongratsPopupSound;
	
	int[] pickupSoundSequence;
	int pickupSoundIndex;
	
	void Start()
	{
		GenerateRandomSequence();
	}
	
	public void PlayButtonClickSound()
	{
		audio.PlayOneShot(ButtonClick);
	}

	public void PlayPickupSoundLevelComplete()
	{
		audio.PlayOneShot(PickupSoundLevelComplete);
	}

	public void PlayHeroDieSound()
	{
		audio.PlayOneShot(HeroDie);
	}

	public void PlayHeroSpawnSound()
	{
		audio.PlayOneShot(HeroSpawn);
	}
	
	public void PlayJumpSound()
	{
		audio.PlayOneShot(Jump);
	}

	public void PlayWorldUnlockedSound()
	{
		audio.PlayOneShot(WorldUnlockedOnMainMenu);
	}

	/// <summary>
	/// index must be within the NewStarEarned array.
	/// </summary>
	public void PlayNewStarEarnedSound(int index)
	{
		audio.PlayOneShot(NewStarEarned[index]);
	}
	
	public void PlayCongratsPopupSound()
	{
		audio.PlayOneShot(CongratsPopupSound);
	}

	public void PlayNewPickupSound()
	{
		int index = pickupSoundSequence[pickupSoundIndex];
		audio.PlayOneShot(PickupSounds[index]);
		
		// After the last entry a new order is drawn, so the same clip can play twice in a row
		// across that boundary.
		pickupSoundIndex++;
		if(pickupSoundIndex >= PickupSounds.Length)
		{
			GenerateRandomSequence();
			pickupSoundIndex = 0;
		}
	}
	
	void GenerateRandomSequence()
	{
		pickupSoundSequence = new int[PickupSounds.Length];
		for (int i = 0; i < pickupSoundSequence.Length; i++)
		{
			bool isDone = false;
			while(!isDone)
			{
				isDone = true;
				
				// Subtracting 0.01 keeps the float below the length, so the cast gives 0 to
				// length-1; with 3 clips the range 0 to 2.99 yields 0, 1 or 2. A pick already used
				// earlier is redrawn, which builds a permutation.
				int randomNum = (int)Random.Range(0, PickupSounds.Length-0.01f);
				for (int j = 0; j < i; j++)
				{
					if(randomNum == pickupSoundSequence[j])
					{
						isDone = false;
						break;
					}
				}
				pickupSoundSequence[i] = randomNum;
			}
		}
	}
}
