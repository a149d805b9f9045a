/*
 * Any hero entering this trigger makes the gameManager respawn it.
 */
using UnityEngine;

public class destroyerScript : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "hero") {
			Camera.main.GetComponent<gameManager>().reSpawn = true;
		}
	}

}
