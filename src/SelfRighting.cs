using UnityEngine;

public class SelfRighting : MonoBehaviour {

	private Vector3 currentAngle;
	
	private Rigidbody body;

	public float force = 5f;
	/// <summary>
	/// Height above the pivot, in local space, where the forces act. A larger value gives more
	/// torque.
	/// </summary>
	public float offset = 1f;
	
	/// <summary>
	/// Minimum angle (less than which no force will be applied to self-correct).
	/// </summary>
	private float minAngle = 40f;
	
	/// <summary>
	/// Maximum angle (greater than which, full force is applied).
	/// </summary>
	private float maxForceAngle = 90f;

	private float upsideDownAngle = 170f;

	// Use this for initialization
	void Start () {
		// Needs a Rigidbody on the same object, or body stays null and FixedUpdate throws.
		body = GetComponent<Rigidbody>();
	}
	
	void FixedUpdate () {

		currentAngle = transform.eulerAngles;
		
		// Checked first, since 170 to 180 degrees would also match the next branch. Because
		// eulerAngles lie in 0 to 360, this band runs from 170 to 190 degrees.
		if (currentAngle.z > upsideDownAngle && currentAngle.z < 360f - upsideDownAngle) {
			
			Vector3 position;
		
			// Apply a full force over the right side
			position = transform.TransformPoint(offset * Vector3.up);
			body.AddForceAtPosition(force * Vector3.right, position);
			
			
		}
		else if (currentAngle.z > minAngle && currentAngle.z <= 180f) {

			Vector3 position;

			// Apply a force over the right side
			position = transform.TransformPoint(offset * Vector3.up);
			
			// Figure out how much of a force to apply
			float forceTowardsRight;
			// Ramps from zero at minAngle to full force at maxForceAngle. With force 5, a roll of
			// 65 gives 5 * 25 / 50 = 2.5.
			forceTowardsRight = force * ((currentAngle.z - minAngle) / (maxForceAngle - minAngle));
			
			body.AddForceAtPosition(forceTowardsRight * Vector3.up, position);
		
		}
		else if (currentAngle.z < 360f - minAngle && currentAngle.z > 180f) {
			
			Vector3 position;
			
			// Apply a force over the left side
			position = transform.TransformPoint(offset * Vector3.up);
			
			// Figure out how much of a force to apply
			float forceTowardsLeft;
			// Mirrors the right side: a roll of 295 is 65 degrees from upright and also gives 2.5.
			forceTowardsLeft = force * ((360f - currentAngle.z - minAngle) / (maxForceAngle - minAngle));
			
			body.AddForceAtPosition(forceTowardsLeft * Vector3.up, position);


		}


		
		
		currentAngle = transform.eulerAngles;
		

		if (currentAngle.x > upsideDownAngle && currentAngle.x < 360f - upsideDownAngle) {
			
			Vector3 position;
			
			// Apply a full force over the right side
			position = transform.TransformPoint(offset * Vector3.up);
			body.AddForceAtPosition(force * Vector3.right, position);
			
			
		}
		else if (currentAngle.x > minAngle && currentAngle.x <= 180f) {
			
			Vector3 position;
			
			// Apply a force over the right side
			position = transform.TransformPoint(offset * Vector3.up);
			
			// Figure out how much of a force to apply
			float forceTowardsRight;
			forceTowardsRight = force * ((currentAngle.x - minAngle) / (maxForceAngle - minAngle));
			
			body.AddForceAtPosition(forceTowardsRight * Vector3.up, position);
			
		}
		else if (currentAngle.x < 360f - minAngle && currentAngle.x > 180f) {
			
			Vector3 position;
			
			// Apply a force over the left side
			position = transform.TransformPoint(offset * Vector3.up);
			
			// Figure out how much of a force to apply
			float forceTowardsLeft;
			forceTowardsLeft = force * ((360f - currentAngle.x - minAngle) / (maxForceAngle - minAngle));
			
			body.AddForceAtPosition(forceTowardsLeft * Vector3.up, position);
			
			
		}



	}
}
