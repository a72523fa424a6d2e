/*
 * Picks the full or the demo menu prefab from the purchase state and attaches the new menu under
 * the current level's scene object.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
	[SerializeField] private GameObject menuDemoPrefab;
	[SerializeField] private GameObject menuFullPrefab;

	// Use this for initialization
	void Start () {
		// The full menu is used only when purchaseController exists, has a PurchaseController and
		// reports a purchase; every other case falls back to the demo.
		GameObject purchaseController = GameObject.Find("purchaseController");
		if(purchaseController != null){
			PurchaseController pController = purchaseController.GetComponent<PurchaseController>();
			if(pController != null){
				if(pController.IsPurchased()){
					InitMenu(true);
				}else{
					InitMenu(false);
				}
			}else{
				InitMenu(false);
			}
		}else{
			InitMenu(false);
		}
	}
	
	protected void InitMenu (bool full) {
		GameObject menu = null;
		if(full){
			menu = (GameObject)Instantiate(menuFullPrefab);
		}else{
			menu = (GameObject)Instantiate(menuDemoPrefab);
		}

		GameObject rootScene = GameObject.Find("rootScene");
			
		RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
		
		// Finds the object named by the root scene's current level name; the menu becomes its
		// child under the name "menu".
		GameObject go = GameObject.Find(rootSceneScript.GetLevelName());
		
		menu.name = "menu";
		menu.transform.parent = go.transform;
	}
}
