using UnityEngine;

[RequireComponent (typeof (charachterController))]
public class giftScript : MonoBehaviour {
	
	[HideInInspector]
	public bool giftTaken=false;
	private int timeTillCanStayInvisible=30;
	public GameObject[] objectsToMakeOnOff;
	public float timeBetweenOnOFF=1;
	
	private float myTime=0;
	private float onOffTime=0;
	
	private charachterController chC;
	
	private bool visible=true;
	[HideInInspector]
	public bool makeInvisible=false;
	
	private bool keepChking=false;
	
	private Color[] fromColor;
	private Color[] toColor;
	
	void Start()
	{
		chC=GetComponent<charachterController>();
		fromColor=new Color[objectsToMakeOnOff.Length];
		toColor=new Color[objectsToMakeOnOff.Length];
	}
	
	void Update(){
		if (giftTaken) 
		{
			// gift aaya--> to kya wo hamen invisible karayga or bhi to ho sku hai-
			int ran=Random.Range(0,2); // 50-50 chance
			makeInvisible = (ran==1) ? true:false; // make invisible chaiye ya nahi
			// The random result is always overridden, so every gift gives invisibility and the
			// health branch below never runs.
			makeInvisible=true;// forcefully
			if(makeInvisible)
			{
				myTime=Time.timeSinceLevelLoad;
				keepChking=true;
				giftTaken=false;
			}
			else
					chC.HeroHealth=5;
		}
		
		if(keepChking)
		{
			// Setting makeInvisible to false elsewhere (respawn, boss music) lands in the else
			// branch and restores full opacity at once.
			if(makeInvisible && (Time.timeSinceLevelLoad-myTime)<timeTillCanStayInvisible)// for 30 secs make invinsible (waqt)
			{
				for(int i=0;i<objectsToMakeOnOff.Length;i++)
				{
					fromColor[i]=objectsToMakeOnOff[i].GetComponent<SpriteRenderer>().color; // take from
				}
				// Every timeBetweenOnOFF seconds the target flips between alpha 0.2 and 1.
				if(Time.timeSinceLevelLoad-onOffTime>timeBetweenOnOFF) // to set toColor
				{
					if(visible)
					{
						for(int i=0;i<objectsToMakeOnOff.Length;i++) // if visible turn it false
						{
							toColor[i]=new Color(fromColor[i].r,fromColor[i].g,fromColor[i].b,0.2f); // from opaque to toOpaque
						}
						visible=false;
					}
					else
					{
						for(int i=0;i<objectsToMakeOnOff.Length;i++)
						{
							toColor[i]=new Color(fromColor[i].r,fromColor[i].g,fromColor[i].b,1f);
						}
						visible=true;
					}
					onOffTime=Time.timeSinceLevelLoad;
				}
				// now the fading thing
				for(int i=0;i<objectsToMakeOnOff.Length;i++) // through this the fading can be seen
				{
					// Moves each sprite a fraction of the way to its target every frame, e.g.
					// (1+2)*0.016 ≈ 5% at 60 fps, so the blink fades rather than snapping.
					objectsToMakeOnOff[i].GetComponent<SpriteRenderer>().color =Color.Lerp(fromColor[i],toColor[i],((timeBetweenOnOFF+2)*Time.deltaTime));			
				}
			}
			else
			{
				for(int i=0;i<objectsToMakeOnOff.Length;i++)
				{
					Color currentColor=objectsToMakeOnOff[i].GetComponent<SpriteRenderer>().color;
					objectsToMakeOnOff[i].GetComponent<SpriteRenderer>().color=new Color(currentColor.r,currentColor.g,currentColor.b,1f);
				}
				visible=true;
				makeInvisible=false;
				keepChking=false;
				myTime=0;
			}
		}
	}
}
