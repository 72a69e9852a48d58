using UnityEngine;

/// <summary>
/// A target: a bullet that strikes it counts a hit and scores, and the bottle is gone.
/// </summary>
public class Bottle : MonoBehaviour {

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.GetComponent<BulletNew> ()) {
			GameManager.instance.DecreaseTgcount ();
			GameManager.instance.IncreaseScore ();
			Destroy (gameObject);
		}
	}
}
