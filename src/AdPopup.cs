/*
 * Shows the banner that AdController announces, as a popup with title, description and a clickable
 * icon, and then leaves the icon at a fixed resting place. Start finds the controller by object
 * name and subscribes ShowAd to its event. If a banner was shown recently, Start rebuilds the icon
 * straight at its resting place. ShowAd fills the texts, puts a new icon inside Container and
 * plays the popup animation. DetatchIcon then moves the icon out to the popup root, tweens it to
 * the resting place and records the showing with the controller.
 */
using UnityEngine;

public class AdPopup : MonoBehaviour {
	
	[SerializeField]
	protected GameObject iconPrefab;
	
	/// <summary>
	/// World position and scale where a detached icon rests; Start and DetatchIcon both use them.
	/// </summary>
	protected Vector3 ICON_TARGET_POSITION = new Vector3(1.500937f, -26.73669f, -22f);
	protected Vector3 ICON_TARGET_SCALE = new Vector3(0.1036586f, 1, 0.3320315f);
	
	protected AdController adController;
	
	/// <summary>
	/// Id of the last banner this popup played; it drops the repeated events the controller sends
	/// every two seconds.
	/// </summary>
	protected int lastShownID;
	
	
	void Start () {
		
		GameObject controllerObj = GameObject.Find("AdController");
		if(controllerObj != null) {
			adController = (AdController)controllerObj.GetComponent (typeof(AdController));
			adController.ShowAdEvent += ShowAd;
			
			// Recreates the resting icon after a scene load, so a banner shown within its
			// frequency stays visible without replaying the popup.
			if(adController.HasShownAd()) {
				Transform container = transform.Find("Container");
				if(container != null) {
					RemoveOldIcons();
					
					GameObject icon = (GameObject)Instantiate(iconPrefab);
					icon.name = "icon";
					
					icon.renderer.material.mainTexture = adController.GetCurrentTexture();
					// Container's parent is this popup's root, which is where RemoveOldIcons looks
					// for a child named icon.
					icon.transform.parent = container.parent;
					icon.transform.position = ICON_TARGET_POSITION;
					icon.transform.localScale = ICON_TARGET_SCALE;
					icon.transform.localRotation = Quaternion.identity;
					
					icon.GetComponent<ClickableGotoURL>().URL = adController.GetCurrentLink();
				}
			}
		} else {
			Debug.LogWarning("No message controller found");
		}
	}
	
	void OnDestroy () {
		if(adController != null) {
			adController.ShowAdEvent -= ShowAd;
		}
	}
	
	public void ShowAd (int id, string title, string description, string link) {
		
		// A running animation blocks a new banner, so the icon in flight is not replaced.
		if(animation.isPlaying) {
			return;
		}
		
		if(lastShownID == id) {
			return;
		}
		lastShownID = id;
		
		Transform titleObj = transform.Find("Container/title");
		if(titleObj != null) {
			((Transform)titleObj).GetComponent<TextMesh>().text = title;
		}
		
		Transform descObj = transform.Find("Container/description");
		if(descObj != null) {
			((Transform)descObj).GetComponent<TextMesh>().text = description;
		}
		
		GameObject icon = (GameObject)Instantiate(iconPrefab);
		if(icon != null) {
			icon.renderer.material.mainTexture = adController.GetCurrentTexture();
			icon.name = "icon";
		}
		
		Vector3 originalScale = icon.transform.localScale;
		
		Transform container = transform.Find("Container");
		if(container != null) {
			icon.transform.parent = container;
			// Copies the prefab's spawn world position into the local position, so the prefab's
			// coordinates become an offset inside Container.
			icon.transform.localPosition = icon.transform.position;
			icon.transform.localScale = originalScale;
			icon.transform.localRotation = Quaternion.identity;
			
			icon.GetComponent<ClickableGotoURL>().URL = link;
		} else {
			Destroy(icon);
		}
		
		animation.Play();
	}
	
	public void DetatchIcon () {
		
		// Removes the previous resting icon first; once the new icon is reparented to the root,
		// both would be root children named icon and Find could return either one.
		RemoveOldIcons();
		
		Transform container = transform.Find("Container");
		if(container != null) {
			Transform icon = container.Find("icon");
			if(icon != null) {
				icon.parent = container.parent;
				iTween.MoveTo(((Transform)icon).gameObject, ICON_TARGET_POSITION, 1.5f);
				iTween.ScaleTo(((Transform)icon).gameObject, ICON_TARGET_SCALE, 2f);
			}
		}
		
		// Counts the showing only after the icon has left the popup.
		adController.RegisterAdShown();
	}
	
	protected void RemoveOldIcons () {
		Transform icon = transform.Find("icon");
		if(icon != null) {
			Destroy(((Transform)icon).gameObject);
		}
	}
	
	
}
