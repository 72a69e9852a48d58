/*
 * Pushes the rigidbody forward along its own facing each frame, 120 times harder while time runs
 * slowed.
 */
using UnityEngine;

public class BulletNew : MonoBehaviour
{
	void Start ()
    {
		
	}

	void Update ()
    {
		if (Time.timeScale <1)
		{
			gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 20000 * 120);
		}
		else
		{
			gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 20000);
		}
	}
}
