/*
 * A world button. At start it reads the world number from the last character of its name and
 * treats the world as unlocked when that number is no greater than the completed-level value for
 * the current world. Unlocked buttons play their unlock animation once, show a world caption from
 * world 7 on, and restore the highlight of the last chosen world. Selecting one moves the
 * highlight, loads the world and remembers it; selecting a locked one shows a translated hint.
 */
using UnityEngine;

public class WorldSelectScript : ClickableObject {
	public Material textLocked;
	public GameObject levelNumber;
	public GameObject particlesPrefab;
	private bool unlocked;
	public string unlockRequirements = "Complete previous world";
	
	void PlayParticles() {
		GameObject obj = (GameObject)Instantiate(particlesPrefab);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = new Vector3 (0, 1f, 0);
	}
	
	void PlaySound() {
		GameObject sounder = GameObject.Find("soundManager");
		SoundPlayer sp = (SoundPlayer)sounder.GetComponent<SoundPlayer> ();
		sp.PlayWorldUnlockedSound ();
	}
	
	// Use this for initialization
	void Start () {
		// For example, a name ending in 7 gives 7; only the final digit is read.
		int num = int.Parse(name.Substring(name.Length-1, 1));
		GameObject rootScene = GameObject.Find ("rootScene");
		RootSceneScript script = rootScene.GetComponent<RootSceneScript> ();

		if(num <= PersistentData.GetLevelCompleted(script.GetCurrentWorldNum () )) {
			unlocked = true;
			// The animation plays only once, because resetting the newly unlocked world to -1
			// sends later visits to the static branch.
			if(PersistentData.GetNewlyUnlockedWorld() == num) {
				Animation anim = GetComponent<Animation>();
				anim.Play();
				PersistentData.SetNewlyUnlockedWorld(-1);
			} else {
				// Without the animation, the first material is set to opaque white and the second
				// to fully transparent.
				renderer.materials[0].color = new Color(1, 1, 1, 1);
				renderer.materials[1].color = new Color(1, 1, 1, 0);
			}
			
			// world texts
			if(num >= 7) {
				GameObject obj = GameObject.Find("world" + num + "Text");
				obj.renderer.enabled = true;					
			}

			if (PersistentData.GetLastSelectedWorld() == name) {
				Transform hilite = transform.GetChild(0);
				hilite.renderer.enabled = true;
				hilite.animation.Play();
			}
			
		} else { 
			MeshRenderer t = levelNumber.GetComponent<MeshRenderer> ();
			t.material = textLocked;
		}
	}	
	
	public override void Select() {
		if(unlocked) {
			GameObject rootScene = GameObject.Find ("rootScene");
			if(rootScene != null) {
				RootSceneScript script = rootScene.GetComponent<RootSceneScript>();
				if(script != null) {
					// Every object tagged hilite is turned off first, so only this button's first
					// child stays highlighted.
					GameObject[] hilites = GameObject.FindGameObjectsWithTag("hilite");
					foreach (GameObject otherHilite in hilites) {
						otherHilite.renderer.enabled = false;
						otherHilite.animation.Stop();
					}
					Transform hilite = transform.GetChild(0);
					hilite.renderer.enabled = true;
					hilite.animation.Play();
					
					script.LoadNewLevel(name, true);
					GameObject sounder = GameObject.Find("soundManager");
					SoundPlayer sp = (SoundPlayer)sounder.GetComponent<SoundPlayer>();
					if (sp == null) {
						Debug.LogError("No sound manager found...");
					} else {
						sp.PlayButtonClickSound();
					}
					
					PersistentData.SetLastSelectedWorld(name);
					
				} else {
					Debug.LogError ("RootSceneScript not found!");
				}
			} else {
				Debug.LogError ("rootScene not found!");
			}
		} else {
			int num = int.Parse(name.Substring(name.Length-1, 1));
			if(num < 7) {
				Notification.Notify(Translate.TranslateString("Complete previous world to unlock"), 2f, true);
			} else if(num == 7) {
				Notification.Notify(Translate.TranslateString("Complete ALL levels to unlock"), 2f, true);
			} else if(num == 8) {
				// World 8 shows the number of missing rewards only after level7_8 is done; before
				// that, as for world 7, it asks for all levels. Worlds above 8 get no message.
				if(PersistentData.CurrentLevelHasBeenCompleted("level7_8")) {
					Notification.Notify(
						Translate.TranslateString("Earn") + " " +
						PersistentData.NumMissingStarsToUnlockPlasmaWorld() + " " +
						Translate.TranslateString("more rewards to unlock")
						, 2f, true);
				} else {
					Notification.Notify(Translate.TranslateString("Complete ALL levels to unlock"), 2f, true);
				}
			}
		}
	}
}
