/*
 * Sets this object's TextMesh, once in Awake, to a translated buy-the-full-version message naming
 * the store for this build, or to an empty string.
 */
using UnityEngine;

public class DemoGameBuyTextCustomDevice : MonoBehaviour {
	
	void Awake() {
		TextMesh tm = gameObject.GetComponent<TextMesh>();
		
		// The iPhone check comes first, so on iPhone every version type gets this wording;
		// elsewhere only DEMO_MEEP and DEMO get text.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			tm.text = Translate.TranslateString("If you would like more puzzles,\nchallenges and new worlds you\ncan buy the full version on the\nApp Store.");
		}
		else if (Game.VERSION_TYPE == Game.VersionType.DEMO_MEEP) {
			tm.text = Translate.TranslateString("If you would like more puzzles,\nchallenges and new worlds you\ncan buy the full version on the\nMEEP! Store.");
		}
		else if (Game.VERSION_TYPE == Game.VersionType.DEMO) {
			tm.text = Translate.TranslateString("If you would like more puzzles,\nchallenges and new worlds you\ncan buy the full version in the\nAndroid Market.");
		}
		else{
			tm.text = string.Empty;
		}
	}

}
