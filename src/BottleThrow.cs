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
		// Thrust falls by 11 each physics step and the check stops it only after it reaches or
		// passes zero, so a value not divisible by 11 ends slightly negative and keeps pushing the
		// other way.
		rb.AddForce(Vector3.up * thrust	* Time.deltaTime);
		rb.AddForce(Vector3.left * thrust/2 * Time.deltaTime);		
		if(thrust > 0)
			thrust -= 11;
	}
}
