/*
 * Moves the player body by tilt: each physics step reads the phone angle from InputController,
 * picks one of four orientations, points global gravity that way and pushes the body along the
 * tilt direction. A jump adds a velocity change against gravity and stops collisions between layer
 * 0 and layer 8 (up/down) or layer 9 (left/right) until a landing or an orientation change
 * restores them. Ground contact comes from five short rays cast toward gravity. Speed above a
 * threshold raises drag and is capped, and jumps and completed rotations are counted.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SphereController : MonoBehaviour 
{
	static int horizontalLayer = 8;
	static int verticalLayer = 9;
	static int GUIlayer = 10;
	
	public enum Orientation {
		up,
		right,
		left,
		down
	}
	
	bool isGrounded;
	bool isJumpingUp;
	/// <summary>
	/// Fixed steps left before a jump is allowed or a landing can restore collisions; 10 at start,
	/// 2 after each jump.
	/// </summary>
	int jumpColliderDisableDelay;
	float force = 10.0f;
	float jumpSpeed = 43.0f;
	Orientation orientation;
	Orientation orientationWhenJumped;
	float radius;
	float gravity = 108.1f;
	Vector3 groundDirection = Vector3.down;
	Vector3 jumpDirection = Vector3.up;
	float phoneAngle = 0;
	InputController inputController;
	int jumpCount = 0;
	/// <summary>
	/// Counts orientation changes that held for 30 consecutive fixed steps.
	/// </summary>
	int rotationCount = 0;
	Orientation oldOrientation;
	int rotationTimer = 30;
	float dragStartVelocity = 70;
	float dragMaxVelocity = 120;
	float maxVelocity = 120;
	float maxDrag = 4.5f;
	float originalDrag;
	Rigidbody rb;
	float sqrDragStartVelocity;
	float sqrDragVelocityRange;
	float sqrMaxVelocity;
	
	SoundPlayer soundPlayer;

	void Start ()
	{
		// Ignore collision between GUI and level
		Physics.IgnoreLayerCollision(0, GUIlayer, true);
	
		GameObject gameEngine = GameObject.Find("gameEngine");
		GameEngine geScript = gameEngine.GetComponent<GameEngine>();
		geScript.StartTimer(this);
	
		inputController = Camera.main.GetComponent<InputController>();
		inputController.RegisterCube(this);
		UpdateOrientation();
		oldOrientation = orientation;
		jumpColliderDisableDelay = 10;

		BoxCollider boxCollider = (BoxCollider)collider;
		// Half the box height in world units, used as the length of each ground ray from the
		// centre.
		radius = boxCollider.size.y * transform.localScale.y / 2;
		
		originalDrag = rigidbody.drag;
		
		rb = rigidbody;
		
		// Squared thresholds let FixedUpdate compare sqrMagnitude without a square root: drag
		// ramps between speeds 70 and 120, i.e. 4900 to 14400, a range of 9500.
		sqrDragStartVelocity = dragStartVelocity*dragStartVelocity;
		sqrDragVelocityRange = dragMaxVelocity*dragMaxVelocity - sqrDragStartVelocity;
		sqrMaxVelocity = maxVelocity*maxVelocity;
		
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayHeroSpawnSound();
	}

	bool isDeath = false;
	public void SetIsDeath()
	{
		isDeath = true;
	}

	public bool IsDeath()
	{
		return isDeath;
	}

	public int GetJumpCount()
	{
		return jumpCount;
	}

	public int GetRotationCount()
	{
		return rotationCount;
	}

	bool jumping = false;
	public void Jump()
	{
		// Both a ray hit and an expired delay are needed, so no jump can follow within 2 steps of
		// the last one.
		if (isGrounded && jumpColliderDisableDelay < 1)
		{
			soundPlayer.PlayJumpSound();
			jumpColliderDisableDelay = 2;
			jumpCount++;

			// VelocityChange ignores mass and adds 43 units/s along jumpDirection, opposite to
			// gravity.
			rigidbody.AddForce(jumpDirection * jumpSpeed, ForceMode.VelocityChange);
			if(orientation == Orientation.up || orientation == Orientation.down)
			{
				Physics.IgnoreLayerCollision(0, horizontalLayer, true);
			}
			else
			{
				Physics.IgnoreLayerCollision(0, verticalLayer, true);
			}
			orientationWhenJumped = orientation;
			animation.Play();
			jumping = true;
		}
	}

	void UpdateOrientation()
	{
		phoneAngle = inputController.GetPhoneAngle();
		
		// Angle bands: magnitude above 3π/4 is up with gravity -y, below π/4 is down with gravity
		// +y, otherwise the sign picks left (gravity +x) or right (gravity -x). Example: 1.0 rad
		// lies between π/4 and 3π/4 and is positive, so orientation is right.
		if(Mathf.Abs(phoneAngle) > Mathf.PI*3/4)
		{
			groundDirection = Vector3.down;
			jumpDirection = Vector3.up;
			orientation = Orientation.up;
			// Physics.gravity is global, so this affects every rigidbody in the scene.
			Physics.gravity = new Vector3(0, -gravity, 0);
		}
		else if(Mathf.Abs(phoneAngle) < Mathf.PI*1/4)
		{
			groundDirection = Vector3.up;
			jumpDirection = Vector3.down;
			orientation = Orientation.down;
			Physics.gravity = new Vector3(0, gravity, 0);
		}
		else if(phoneAngle < 0)
		{
			groundDirection = Vector3.right;
			jumpDirection = Vector3.left;
			orientation = Orientation.left;
			Physics.gravity = new Vector3(gravity, 0, 0);
		}
		else
		{
			groundDirection = Vector3.left;
			jumpDirection = Vector3.right;
			orientation = Orientation.right;
			Physics.gravity = new Vector3(-gravity, 0, 0);
		}
	}

	void FixedUpdate()
	{
		if(isDeath) {
			return;
		}
	
		if(jumpColliderDisableDelay > 0)
			jumpColliderDisableDelay--;
		
		var velocity = rb.velocity;
		var sqrVelocity = velocity.sqrMagnitude;
		
		if(sqrVelocity > sqrDragStartVelocity)
		{
			// Example: speed 95 gives 9025, (9025-4900)/9500 ≈ 0.43, so drag sits 43% of the way
			// from the original drag to 4.5.
			rigidbody.drag = Mathf.Lerp(originalDrag, maxDrag, Mathf.Clamp01((sqrVelocity-sqrDragStartVelocity)/sqrDragVelocityRange));
			
			if(sqrVelocity > sqrMaxVelocity)
			{
				// Above 120 the velocity is rescaled to exactly 120 in the same direction.
				rb.velocity = velocity.normalized * maxVelocity;
			}
		}
		else
		{
			rb.drag = originalDrag;
		}
	
		UpdateOrientation();

		// A new orientation must hold for 30 consecutive fixed steps to count; a step back to the
		// old one resets the timer.
		if(oldOrientation != orientation)
		{
			rotationTimer--;
		
			if(rotationTimer <= 0)
			{
				oldOrientation = orientation;
				rotationCount++;
			}
		}
		else
		{
			rotationTimer = 30;
		}
		
		// Velocity is cut to its component on the jump axis and normalised, so isJumpingUp is true
		// only while the body still moves along jumpDirection; otherwise it keeps its last value.
		if(jumping && jumpColliderDisableDelay < 1) {	
			// Check are we going up
			Vector3 jumpDir = rigidbody.velocity;
			jumpDir.z = 0;
			if(orientation == Orientation.up || orientation == Orientation.down)
			{
				jumpDir.x = 0;
			}
			else
			{
				jumpDir.y = 0;
			}
			
			jumpDir = jumpDir.normalized;
			
			if(jumpDir == jumpDirection) {
				isJumpingUp = true;
			} else {
				isJumpingUp = false;
			}
		}
	
		isGrounded = false;
		
		// While rising no rays are cast, so isGrounded stays false.
		if(!isJumpingUp) {	
			//Cast rays on the ground
			for (int i=0;i<5;i++)
			{
				// Ray offsets across the body with r' = radius-0.05; for radius 0.5 the five
				// offsets are -0.45, -0.27, -0.09, 0.09 and 0.27.
				float width = i*(radius-0.05f)*2/5-(radius-0.05f);
				if(orientation == Orientation.up || orientation == Orientation.down)
				{
					isGrounded = isGrounded || Physics.Raycast(new Vector3(transform.position.x+width, transform.position.y, transform.position.z), groundDirection, radius);
				}
				else
				{
					isGrounded = isGrounded || Physics.Raycast(new Vector3(transform.position.x, transform.position.y+width, transform.position.z), groundDirection, radius);
				}
				
				if(isGrounded) {
					break;
				}
			}
		}
		
		// Landing, or any orientation change since the jump, restores both layer collisions and
		// ends the jump state.
		if((isGrounded && jumpColliderDisableDelay < 1) || orientation != orientationWhenJumped)
		{
			// We've landed
			Physics.IgnoreLayerCollision(0, horizontalLayer, false);
			Physics.IgnoreLayerCollision(0, verticalLayer, false);
			jumping = false;
			isJumpingUp = false;
		}
		
		float angle = inputController.GetPhoneAngle();
		// Tilt push direction; an angle of π gives roughly (0, -1, 0).
		Vector3 direction = new Vector3(-Mathf.Sin(angle), Mathf.Cos(angle), 0);
		
		if(jumping)
		{	// Make sure forces are not added where collider is disabled
			// While jumping the component along the jump axis is removed, so input only steers
			// sideways.
			if(orientation == Orientation.down || orientation == Orientation.up)
			{
				direction.y = 0;
			}
			else
			{
				direction.x = 0;
			}
		}

		// Normalising only above length 1 keeps the push at most 10.
		if(direction.sqrMagnitude > 1) {
			direction.Normalize();
		}
		rigidbody.AddForce(direction * force);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = isGrounded ? Color.green : Color.red;

		// Draws six rays, the sixth at offset +(radius-0.05), beyond the five cast in FixedUpdate.
		for (int i=0;i<6;i++)
		{
			float width = i*(radius-0.05f)*2/5-(radius-0.05f);
			if(orientation == Orientation.up || orientation == Orientation.down)
			{
				Vector3 start = new Vector3(transform.position.x+width, transform.position.y, transform.position.z);
				Gizmos.DrawLine(start, start + groundDirection * radius);
			}
			else
			{
				Vector3 start = new Vector3(transform.position.x, transform.position.y+width, transform.position.z);
				Gizmos.DrawLine(start, start + groundDirection * radius);
			}
		}
	}
}
