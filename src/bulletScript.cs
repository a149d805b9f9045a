/*
 * Each frame a bullet casts two short rays sideways from the left and right edges of its circle
 * collider. On the first hit against the opposing side it deals damage once, then destroys itself
 * shortly after. Start picks the target from whoseBullet and, for villain bullets, caches the
 * hero's controller and gift components; those references decide which branch applies the damage.
 * Staying in or leaving any object tagged BlockBullets destroys the bullet at once.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class bulletScript : MonoBehaviour {

	public enum bulletType {
		hero,
		villian
	}

	CircleCollider2D circlCollider;
	string withWhomeTochkRays;
	bool healthReduced;
	charachterController charC;
	giftScript gfS;

	public bulletType whoseBullet = bulletType.villian;
	public int howMuchWillReduceOppponentsHealth = 1;

	void Start () {

		// Hero bullets live 1 second and aim at the villian tag and layer. Villain bullets live 2
		// seconds and look up the object tagged hero, so that object must exist when a villain
		// bullet spawns.
		if (whoseBullet == bulletType.hero) {
			Destroy (gameObject, 1);
			withWhomeTochkRays = "villian";
		} else {
			Destroy (gameObject, 2);
			charC = GameObject.FindWithTag ("hero").GetComponent<charachterController> ();
			gfS = GameObject.FindWithTag ("hero").GetComponent<giftScript> ();
			withWhomeTochkRays = "hero";
		}

		circlCollider = GetComponent<CircleCollider2D> ();
	}

	void Update () {
		// healthReduced turns true on the first hit, so no second hit is counted during the 0.05
		// second destroy delay.
		if (healthReduced == false) {
			rayChking ();
		}
	}

	void rayChking ()
	{
		Vector3 startRightRay = new Vector3 (transform.position.x + (circlCollider.radius * transform.localScale.z) + (circlCollider.center.x * transform.localScale.x), transform.position.y, transform.position.z);
		// The mask limits the 0.2 unit ray to the layer whose name equals the target tag, and the
		// tag check below must also match.
		RaycastHit2D rightRay = Physics2D.Raycast (startRightRay, Vector2.right, 0.2f, 1 << LayerMask.NameToLayer (withWhomeTochkRays));

		Vector3 startLeftRay = new Vector3 (transform.position.x - (circlCollider.radius * transform.localScale.z) + (circlCollider.center.x * transform.localScale.x), transform.position.y, transform.position.z);
		RaycastHit2D leftRay = Physics2D.Raycast (startLeftRay, -Vector2.right, 0.2f, 1 << LayerMask.NameToLayer (withWhomeTochkRays));
		
		if (rightRay && rightRay.collider.gameObject.tag == withWhomeTochkRays) {
			Destroy (gameObject, 0.05f);
			healthReduced = true;

			// charC is only set for villain bullets, so this branch damages the hero unless
			// giftScript.makeInvisible is on. Random.Range with ints excludes 2, so clip 7 or 8
			// plays.
			if (charC != null && gfS.makeInvisible == false) {
				charC.HeroHealth -= howMuchWillReduceOppponentsHealth;
				charC.scaredHeroAudio (Random.Range (0, 2) + 7);
			} else {
				if (withWhomeTochkRays == "villian") {//this would happen when this if hero has bullet , and opponent is villian
					rightRay.collider.gameObject.GetComponent<newVillianScript> ().health -= howMuchWillReduceOppponentsHealth;
				}
			}
			return;
		} 

		if (leftRay && leftRay.collider.gameObject.tag == withWhomeTochkRays) {
			Destroy (gameObject, 0.05f);
			healthReduced = true;

			if (charC != null && gfS.makeInvisible == false) {
				charC.HeroHealth -= howMuchWillReduceOppponentsHealth;
				charC.scaredHeroAudio (Random.Range (0, 2) + 7);
			} else {
				if (withWhomeTochkRays == "villian") {//this would happen when this if hero has bullet , and opponent is villian
					leftRay.collider.gameObject.GetComponent<newVillianScript> ().health -= howMuchWillReduceOppponentsHealth;
				}
			}
			return;
		} 
	}

	void OnTriggerStay2D (Collider2D other)
	{
		if (other.gameObject.tag == "BlockBullets") {
			Destroy (gameObject);
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "BlockBullets") {
			Destroy (gameObject);
		}
	}
}
