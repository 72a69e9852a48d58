using UnityEngine;

public class BottleThrow : MonoBehaviour {
	public float thrust;
	public Rigidbody rb;
	public float rotationSpeed;

	void Start () {
		rb = GetComponent<Rigidbody>();
	}

	void FixedUpdate () { 
		transform.Rotate(Vector3.right * Time.deltaTime * rotationSpeed);
		// Thrust falls by 11 each physics step and stops at zero.
		rb.AddForce(Vector3.up * thrust	* Time.deltaTime);
		rb.AddForce(Vector3.left * thrust/2 * Time.deltaTime);		
		if(thrust > 0)
			thrust = Mathf.Max(thrust - 11, 0);
	}
}
