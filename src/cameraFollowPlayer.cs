/*
 * Keeps the camera locked to the player by shifting it each LateUpdate by however far the player
 * moved since the last frame, but only while shouldMoveCamera is true.
 */
using UnityEngine;

public class cameraFollowPlayer : MonoBehaviour {

	public Transform player;
	Vector3 oldPost;
	[HideInInspector]
	public bool shouldMoveCamera = true;

	void Start () {
		oldPost = player.position;
		transform.position = new Vector3 (player.position.x + 2, (player.position.y - 5), transform.position.z);
	}

	void LateUpdate ()
	{
		if (shouldMoveCamera) {
			// If the player moves from x 3 to x 4, updatePost.x is -1 and the camera x rises by 1.
			Vector3 updatePost = oldPost - player.position;
			transform.position = new Vector3 (transform.position.x - updatePost.x, transform.position.y - updatePost.y, transform.position.z);
			oldPost = player.position;
		}
	}
}
