/*
 * Base for selectable buttons; subclasses override Select, while Unselect does nothing.
 */
using UnityEngine;

public class ClickableObject : MonoBehaviour {
	
	public virtual void Select() {	
	}
	
	public void Unselect() {	
	}
}
