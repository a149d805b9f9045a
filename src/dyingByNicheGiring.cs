/*
 * Starts a falling death when the hero's box collider enters the trigger. It stops the camera and
 * marks the hero dying, then sets the gameManager respawn flag after 0.8 seconds.
 */
using UnityEngine;

public class dyingByNicheGiring : MonoBehaviour {
	
	bool nicheGirRahaHaiHero, startChking;
	[HideInInspector]
	public bool animStarted;

	float myTime, afterWhichChange = 0.8f;

	void Start ()
	{
		GetComponent<AudioSource> ().volume = 0.4f;
	}

	void Update ()
	{
		// The trigger only raises a flag; the next Update records the start time and hides the
		// scene through HideEverything.
		if (nicheGirRahaHaiHero) {
			myTime = Time.timeSinceLevelLoad;
			nicheGirRahaHaiHero = false;
			startChking = true;
			Camera.main.GetComponent<gameManager> ().HideEverything();
		}
		if (startChking) {
			if (Time.timeSinceLevelLoad - myTime > afterWhichChange) {//means your He Character has changed position, so now give him start postion by making reSpawn bool true
				Camera.main.GetComponent<gameManager> ().reSpawn = true;
				startChking = false;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "hero" && !animStarted && other.GetType () == typeof(BoxCollider2D)&&!startChking) {
			if (Camera.main.GetComponent<gameManager>().canPlayMusic) {

				audio.Play ();
			}

			other.gameObject.GetComponent<charachterController>().isDying = true;
			nicheGirRahaHaiHero = true;
			Camera.main.GetComponent<cameraFollowPlayer>().shouldMoveCamera = false;

			// Every sibling gets animStarted, so the other triggers in the same group ignore the
			// hero from now on.
			foreach (Transform child in transform.parent) {
				child.GetComponent<dyingByNicheGiring>().animStarted = true;
			}
		}
	}
}
