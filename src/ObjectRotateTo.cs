using UnityEngine;

public class ObjectRotateTo : MonoBehaviour {

    public float xSpeed, ySpeed, zSpeed;

	// Update is called once per frame
	void Update () {

        // Speeds are in degrees per second around local axes, so the spin does not depend on frame
        // rate.
        transform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime, Space.Self);

	}
}
