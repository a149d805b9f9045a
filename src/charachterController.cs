/*
 * Drives the hero. FixedUpdate reads grounding, the jump and hit requests and the gameManager's
 * arrow-key flags, then turns speedInc into horizontal velocity. Update draws the health bar and
 * raises a respawn at zero health. The trigger callbacks and moveUpAndDownOnLadder switch ladder
 * mode by turning gravity off and on. Scared and happy clips play through the object's own
 * AudioSource, while jump and shoot sounds use a second source added in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class charachterController:MonoBehaviour 
{
	public Transform groundChk;
	public LayerMask toDetectLayers;
	[HideInInspector]
	public bool hit, jump, activateLadder, isGrounded;
	[HideInInspector]
	public int speedInc;
	float ogXScale;
	movePlatformInAnyDirection upDownScript;
	gameManager gM;
	public Transform heroGun;
	[HideInInspector]
	public Vector3 isVillianCloseThenHisLoc;

	public GameObject snowBall;
	public Transform bulletPosition;

	public AudioClip[] jumpClips, shootClips;

	Animator anim;
	Vector3 mySavedPoistion;
	[HideInInspector]
	public bool inJumpingState;
	[HideInInspector]
	public int Score;
	
	public float gravityScale, HeroHealth=5, speedMultiplyer=2;
	int herosMaxHealth = 5;

	[HideInInspector]
	public bool isDying;

	public Transform greenHealthBar, healthBarFrame;
	[HideInInspector]
	public bool isInvisible;

	float oghealthFrameScale;

	public AudioClip[] scaredAudioClips, happySoundClips;
	AudioSource shootAndJumpAudioSource;

	void Start()
	{
		anim = GetComponent<Animator>();
		oghealthFrameScale = healthBarFrame.localScale.x;

		ogXScale = transform.localScale.x;

		// The inspector value is overwritten by the rigidbody's own gravity scale, which is what
		// jumps and trigger exits restore.
		gravityScale = rigidbody2D.gravityScale;
		gM = Camera.main.GetComponent<gameManager> ();


		//addidng audio Source dynamically
		shootAndJumpAudioSource = gameObject.AddComponent<AudioSource>();
		shootAndJumpAudioSource.volume = 0.5f;
		shootAndJumpAudioSource.loop = false;
		shootAndJumpAudioSource.playOnAwake = false;

	}

	void Update()
	{

		if (isDying) {
			anim.SetBool ("dying", true);
		}

		// This repeats every frame while health stays at or below zero, replaying the clip and
		// setting the respawn flag each time.
		if (HeroHealth <= 0) {
			scaredHeroAudio(6);
			gM.reSpawn = true;
		}

		if (transform.localScale.x > 0) {
			healthBarFrame.localScale = new Vector3 (oghealthFrameScale, oghealthFrameScale, 1); 
		}
		else if (transform.localScale.x < 0) {
			healthBarFrame.localScale = new Vector3 (-oghealthFrameScale, oghealthFrameScale, 1); 
		}

		// HeroHealth is a float, so the division is fractional: health 3 gives a bar width of 0.6,
		// and values outside 0 to 5 are clamped.
		greenHealthBar.localScale = new Vector3 (Mathf.Clamp01 (HeroHealth/herosMaxHealth), 1, 1);
	}
	public void scaredHeroAudio(int numb)
	{
		if (gM.canPlayMusic) {
			audio.Stop ();
			audio.PlayOneShot(scaredAudioClips[numb]);
		}
	}
	public void playHappySound(int numb)
	{
		if (gM.canPlayMusic) {
			audio.Stop();
			audio.PlayOneShot (happySoundClips[numb]);
		}
	}

	void playShootAndJumpSound (int numb)
	{
		if (gM.canPlayMusic) {
			shootAndJumpAudioSource.PlayOneShot (happySoundClips[numb]);
		}
	}

	
	void FixedUpdate()
	{	
		//check wether player is grounded or not
		isGrounded = Physics2D.Linecast(transform.position, groundChk.position, 1 << LayerMask.NameToLayer("Platforms")) || Physics2D.Linecast(transform.position, groundChk.position, 1 << LayerMask.NameToLayer("ghasarGundi"));


		//detect if charactered landed on ground and inJumping is true so inJumping = false
		if (inJumpingState && isGrounded) {
			// Landing ends the jump; if no arrow was held, the hero stops dead instead of sliding.
			inJumpingState = false;
			if (!gM.leftKeyPressed && !gM.rightKeyPressed) {//means character wasnt holding any arrow key while jumping
				rigidbody2D.velocity = Vector2.zero;
				speedInc = 0;
			}

		}
	

		if (!isGrounded && !inJumpingState) {
			anim.SetBool("walk",false);
		}
		// Standing with no key held zeroes movement at once. Because of this, the gradual slowdown
		// further down only matters while some other key is still held.
		if (isGrounded && !gM.leftKeyPressed && !gM.rightKeyPressed && !gM.upKeyPressed && !gM.downKeyPressed) {
			rigidbody2D.velocity = Vector2.zero;
			speedInc = 0;
		}
		if (!inJumpingState && isGrounded) {
			anim.SetBool("jumpAnim", false);
		}

		// Zero gravity means ladder mode, so no jump starts there. A jump pushes 1500 up and 100
		// toward the held arrow.
		if (isGrounded && jump && !inJumpingState && rigidbody2D.gravityScale != 0) {
			GetComponent<Rigidbody2D>().gravityScale = gravityScale;
			playShootAndJumpSound(5);
			if (gM.rightKeyPressed) {
				rigidbody2D.AddForce( new Vector2(100,1500));
			}else if (gM.leftKeyPressed) {
				rigidbody2D.AddForce( new Vector2(-100,1500));
			}
			else {
				rigidbody2D.AddForce( new Vector2(0,1500));
			}
			anim.SetBool("jumpAnim", true);
			inJumpingState = true;
			jump = false;
		}
		// jump is cleared every step, so a request that fails the conditions above is dropped
		// rather than kept.
		jump = false;


		if (isGrounded && speedInc == 0) {//when to show idle animation coz, not walking
			anim.SetBool("walk",false);
		}
		else if (isGrounded && speedInc != 0) {
			anim.SetBool("walk",true);
		}

		if (activateLadder && rigidbody2D.gravityScale == 0) {
			anim.SetBool("walk",false);
		}

		// The sprite faces the sign of speedInc by flipping x scale, which also sets the bullet
		// direction below.
		if (speedInc != 0) {
			if (speedInc < 0) {			
				transform.localScale = new Vector3(-ogXScale, transform.localScale.y, transform.localScale.z);
			}
			else {
				transform.localScale = new Vector3(ogXScale, transform.localScale.y, transform.localScale.z);
			}
		}

		//check wether inJumping, if yes then reduce speedMultiplyer while character is in air
		if (inJumpingState) {
			speedMultiplyer = 1.7f;
		}
		else {
			speedMultiplyer = 2;
		}


	

		//This ensures that, characters inertia is reducing after he takes his hand off the arrow key.
		if (!gM.leftKeyPressed && speedInc < 0) {
			// Speed steps one unit toward zero per physics step, so speedInc 3 takes three steps
			// to stop. In the air and off a ladder it is kept.
			if (isGrounded || activateLadder) {//also check for --if hes on ladder
				speedInc++;
			}
		}
		if (!gM.rightKeyPressed && speedInc > 0) {
			if (isGrounded || activateLadder) {//also check for --if hes on ladder
				speedInc--;
			}
		}

		//This moves character by giving him velocity
		rigidbody2D.velocity = new Vector2(speedInc*speedMultiplyer, rigidbody2D.velocity.y);


		//This creates bullet
		if (hit) {
			// The force is localScale.x times 4000 along x, so facing left fires left and the push
			// scales with the sprite's size.
			GameObject bulletTemp = Instantiate(snowBall, bulletPosition.position, transform.rotation) as GameObject;
			playShootAndJumpSound(6);
			bulletTemp.rigidbody2D.AddForce( (transform.localScale.x) * Vector2.right * 4000);
			hit = false;
		}
		else {
			hit = false;	
		}
	}

	public void makeVelocityZero ()
	{
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.angularVelocity = 0;
	}

	public void moveUpAndDownOnLadder(int speedInUpDown)
	{
		// While on a ladder with up or down held, gravity is removed and vertical speed becomes
		// speedInUpDown times 10, so 1 climbs at 10 units per second and -1 descends.
		if (activateLadder) {
			if (gM.upKeyPressed || gM.downKeyPressed) {
				speedInc = 0;
				anim.SetBool("jumpAnim",false);
				rigidbody2D.velocity = Vector2.zero;
				rigidbody2D.angularVelocity = 0;
            GetComponent<Rigidbody2D>().gravityScale = 0;
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, speedInUpDown*10);
			}
		}


		// With neither key held on the ladder, the hero hangs still because gravity stays zero.
		if (activateLadder && !gM.upKeyPressed && !gM.downKeyPressed) {
			speedInc = 0;
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.angularVelocity = 0;			
		}
		
	}

	void OnTriggerExit2D(Collider2D other)
	{
        // Leaving any trigger, not only a bridge, restores gravity and ends ladder mode.
        GetComponent<Rigidbody2D>().gravityScale = gravityScale;
		activateLadder = false;
	}
	void OnTriggerStay2D(Collider2D other)
	{
		// Ladder mode starts only inside a bridge trigger with up or down held.
		if (other && other.collider2D.gameObject.tag == "bridge") {
			if (gM.upKeyPressed || gM.downKeyPressed) {
				activateLadder = true;
				GetComponent<Rigidbody2D>().gravityScale = 0;
			}	
		}
	}

}
