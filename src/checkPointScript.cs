/*
 * Takes a checkpoint the first time the hero enters its trigger. It plays a sound, calls
 * gameManager.checkPoint, raises the particle emission rate and stores this position, then ignores
 * later entries.
 */
using UnityEngine;

public class checkPointScript : MonoBehaviour {

	public GameObject myParticleEmitter;
	bool setActiveOrNt = true;

	void OnTriggerEnter2D (Collider2D other)
	{
		if (setActiveOrNt && other && other.gameObject.tag == "hero") {
			// A stopped camera means a death is in progress, so the checkpoint is not taken then.
			if (!Camera.main.GetComponent<cameraFollowPlayer> ().shouldMoveCamera) {
				return;
			}

			if(Camera.main.GetComponent<gameManager>().canPlayMusic) {

				audio.Play ();
			}

			Camera.main.GetComponent<gameManager>().checkPoint();
			myParticleEmitter.GetComponent<ParticleSystem>().emissionRate = 3;
			Camera.main.GetComponent<gameManager>().checkPointPoistion = transform.position;
			setActiveOrNt = false;

		}
	}
}
