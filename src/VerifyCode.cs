using UnityEngine;
using System.Collections;

public class VerifyCode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// Checks the entered code with the license server while the game is still locked.
	public static void CheckCode(string code) {
		// A missing key reads as 0, so the game counts as locked until a check succeeds.
		if (PlayerPrefs.GetInt ("GameUnlocked") == 0) {
			// The code is escaped so it cannot break the query string.
			string url = "http://licensing.example/neonzone/api/license.php?code="+ WWW.EscapeURL(code);
			// A coroutine needs an instance, so a VerifyCode object must be in the scene.
			VerifyCode verifyCode = (VerifyCode)FindObjectOfType(typeof(VerifyCode));
			verifyCode.StartCoroutine(verifyCode.DoCheckCode(url));
		}
	}
	
	protected IEnumerator DoCheckCode(string url)
	{
		WWW request = new WWW (url);
		yield return request;

		if (request.error == null) {
			// Server answered
			int success;
			// A reply that does not parse leaves success at 0, so the game stays locked.
			int.TryParse(request.text, out success);
			CodeChecked(success);
		}
		else {
			Debug.LogWarning("Failed to check code from Brightforge server!");
		}
	}

	protected static void CodeChecked(int success) {
		// Only a positive reply unlocks. Nothing here locks the game again.
		if (success > 0) {
			// SUCCESS!!!
			PlayerPrefs.SetInt("GameUnlocked", 1);
		}
	}
}
