using UnityEngine;

/// <summary>
/// A villain: switched off once its health is gone (gameManager keeps it off until a respawn heals
/// it); while the hero is near it throws its weapon, a trishul or a bullet, at him.
/// </summary>
public class newVillianScript : MonoBehaviour {

	public int health=3;
	public int maxHealth=3;
	public GameObject weapon;
	public float throwAfter=2;
	public float nearDistance=15;

	private float lastThrow;
	private Transform hero;

	void Start()
	{
		hero=GameObject.FindWithTag("hero").transform;
	}

	void Update()
	{
		if(health<=0)
		{
			gameObject.SetActive(false);
			return;
		}
		if(!hero.gameObject.activeInHierarchy || Vector3.Distance(hero.position,transform.position)>nearDistance || Time.timeSinceLevelLoad-lastThrow<throwAfter)
		{
			return;
		}
		lastThrow=Time.timeSinceLevelLoad;
		GameObject thrown=Instantiate(weapon,transform.position,Quaternion.identity) as GameObject;
		float toHero=Mathf.Sign(hero.position.x-transform.position.x);
		if(thrown.GetComponent<newTrishulScript>())
		{
			thrown.GetComponent<newTrishulScript>().isOpposite=toHero<0;
		}else
		{
			// Pushed the way charachterController pushes the snowball.
			thrown.rigidbody2D.AddForce(toHero*Vector2.right*4000);
		}
	}
}
