/*
 * Queues text messages and shows them one at a time on a child TextMesh, using the object's legacy
 * Animation as the timer for each one. Notify looks up the object named "notification" once,
 * caches it in a static field, and appends to the queue. Update starts the next message only after
 * the animation has stopped, and scales playback speed so the clip lasts the message's duration.
 * Interrupt empties the queue and jumps the running animation to its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class Notification : MonoBehaviour
{
	private const float BORDER_SPACING = 3.0f;
	Transform textTransform;
	TextMesh textMesh;
	List<Message> messages = new List<Message>();
	
	class Message{
		public string text;
		public float duration;
		
		public Message(string t, float d){
			text = t;
			duration = d;
		}
	}
	
	static Notification instance = null;
	
	public void Start () {
		// Child index 1 must be the one holding the TextMesh.
		textTransform = transform.GetChild(1);
		textMesh = textTransform.GetComponent<TextMesh>();
		
		// Moving every state to the end of the clip before Play makes it finish at once, so the
		// first Update finds it idle and can show a queued message.
		foreach (AnimationState state in animation) {
			state.time = animation.clip.length;
		}
		animation.Play();
	}
	
	public void Update ()
	{
		float distance = Camera.main.orthographicSize * Camera.main.aspect;
		
		// Half the view width of an orthographic camera is orthographicSize * aspect, so the text
		// sits BORDER_SPACING units inside the left edge of the view.
		textTransform.position = new Vector3(((-distance)+Camera.main.transform.position.x)+BORDER_SPACING, textTransform.position.y, textTransform.position.z);
		
		
		if(!animation.isPlaying && messages.Count > 0){
			textMesh.text = messages[0].text;
			foreach (AnimationState state in animation) {
				// The clip plays over its length times duration; a one-second clip with the
				// default 3.5 gets speed of about 0.286 and stays on screen for 3.5 s.
				state.speed = 1.0f / messages[0].duration;
			}
			animation.Play();
			
			messages.RemoveAt(0);
		}
	}
	
	public static void Notify (string text, float duration = 3.5f, bool interrupt = false)
	{
		// The lookup runs only while no instance is cached; if it fails, an error is logged, the
		// message is dropped, and the next call tries again.
		if(instance == null)
        {
			GameObject obj = GameObject.Find("notification");
			
			if (obj != null) {
				instance = obj.GetComponent<Notification>();
				
				if(instance == null)
				{
					Debug.LogError ("Notification component not found");
					return;
				}
			} else {
				Debug.LogError ("Notification object not found");
				return;
			}
			
			
        }
		
		if(interrupt){
			instance.messages.Clear();
			// Ending the current clip lets the next Update start the new message at once.
			foreach (AnimationState state in instance.animation) {
				state.time = instance.animation.clip.length;
			}
			instance.animation.Play();
		}
		
		instance.messages.Add(new Message(text, duration));
	}
}
