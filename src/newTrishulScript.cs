/*
 * Flies this object from its spawn point to where the "hero" stood at Start, along a quadratic
 * Bezier arc, turning it to face its direction of travel. It destroys itself when the arc ends,
 * when hero health drops to zero or below, or on touching the hero or a "BlockBullets" object.
 */
using UnityEngine;

public class newTrishulScript : MonoBehaviour {
		public float speed = 0.5f;
		private Vector3 centerPosion;
		private Vector3 startPosition;
		private Vector3 endPosition;
		private float BezierTime;
		private Vector3 oldPosition; 
		[HideInInspector]
		public bool isOpposite; 
		private  charachterController chC ;
		private bool healthKaamKiya;
		// Use this for initialization
		void Start () {
				startPosition = transform.position;
				endPosition = GameObject.FindWithTag ("hero").transform.position;
				chC =  GameObject.FindWithTag ("hero").GetComponent<charachterController> ();
				oldPosition = Vector3.zero;
				// The control point lies midway in x and 50 units above the start, so the arc
				// bulges upward: start (0,0) and end (10,0) give (5,50), with a peak height of 25
				// at t = 0.5.
				centerPosion= new Vector3 ( (startPosition.x + endPosition.x) * 0.5f , (startPosition.y+ 50f) , transform.position.z) ;
		}

		// Update is called once per frame
		void Update () {
				// With speed 0.5 the parameter reaches 1 after about two seconds.
				BezierTime += Time.deltaTime * speed;
				
				float x  = ( (1- BezierTime) * (1-BezierTime)  *  startPosition.x)  +    
						(2 * BezierTime * (1- BezierTime)  *  centerPosion.x) +    
						(BezierTime * BezierTime  *  endPosition.x);
				
				float y = ( (1-BezierTime) * (1-BezierTime)  *  startPosition.y) +    
						(2 * BezierTime * (1-BezierTime)  *  centerPosion.y) +    
						(BezierTime * BezierTime  *  endPosition.y);
				
				transform.position = new Vector3 (x , y  , transform.position.z );

				if(BezierTime >= 1)
				{
						Destroy(gameObject);
				}


				// On the first frame there is no previous position to take a direction from.
				if(oldPosition != Vector3.zero)
				{
						Vector3 diference = transform.position - oldPosition;
						float rotZ = Mathf.Atan2(diference.y , diference.x) * Mathf.Rad2Deg;
						transform.rotation = Quaternion.AngleAxis(rotZ , Vector3.forward);

						if(isOpposite)
						{
								float newZ = transform.eulerAngles.z +180f;
								transform.eulerAngles = new Vector3 (transform.eulerAngles.x , transform.eulerAngles.y, newZ);
						}

				}

				oldPosition = transform.position;

		}

		void LateUpdate()
		{
				if(chC.HeroHealth <= 0)
					Destroy(gameObject);
		}

  void OnTriggerEnter2D(Collider2D other)
  {
			if(other.gameObject.tag == "hero")
			{
					// This flag limits each projectile to one health decrement.
					if(!other.gameObject.GetComponent<giftScript>().makeInvisible && !healthKaamKiya  )
					{ 
						other.gameObject.GetComponent<charachterController>().HeroHealth--;
						// The int overload of Random.Range excludes 6, so this passes 0 to 5.
						other.gameObject.GetComponent<charachterController>().scaredHeroAudio(Random.Range( 0 , 6));
						healthKaamKiya = true;
					}
					Destroy(gameObject);
			}

			if(other.gameObject.tag == "BlockBullets")
			{
					Destroy(gameObject);


			}

  }



}
