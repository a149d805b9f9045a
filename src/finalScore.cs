/*
 * Runs the end-of-level and pause panel. doSetting shows one of three panels and one of four
 * button sets based on the state flags and saved progress, and fills in the coin count and best
 * time. Update turns a mouse click or first touch into a world point and finds the collider under
 * it by name. Depending on the button, it loads the home, current or next scene, or resumes play.
 */
using UnityEngine;

public class finalScore : MonoBehaviour {

	[HideInInspector]
	public bool gameOver;
	[HideInInspector]
	public bool levelCompleted;
	[HideInInspector]
	public bool paused;
	[HideInInspector]
	public int totalCoins;
	[HideInInspector]
	public int collectedCoins;

	// Imported Objects from Editor --- Start
	[SerializeField]
	private GameObject gameOverGO;
	[SerializeField]
	private GameObject pausedGO;
	[SerializeField]
	private GameObject levelCompltedGO;
	
	[SerializeField]
	private GameObject[] buttonsGO;
	
	[SerializeField]
	private GameObject scoreTxt;
	[SerializeField]
	private GameObject timeTxt;

	[SerializeField]
	private Camera myCam;

	public void doSetting ()
	{
		// levelCompleted takes priority over gameOver, and with neither set the pause panel shows.
		if (levelCompleted) {
			levelCompltedGO.SetActive(true);
			pausedGO.SetActive(false);
			gameOverGO.SetActive(false);
		}
		else if (gameOver) {
			levelCompltedGO.SetActive(false);
			pausedGO.SetActive(false);
			gameOverGO.SetActive(true);
		}
		else {
			levelCompltedGO.SetActive(false);
			pausedGO.SetActive(true);
			gameOverGO.SetActive(false);
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so a next level that was never unlocked
		// counts as closed. The key uses the scene two indices ahead, the same one Next Level
		// loads.
		int nxtLevelOpen = PlayerPrefs.GetInt("level" + (Application.loadedLevel + 2));
		if (gameOver || levelCompleted) {
			// Buttons 0 and 1 are the finished-level sets and 2 and 3 the paused sets, each split
			// on whether the next level is open; exactly one is shown.
			if (nxtLevelOpen == 1) {
				buttonsGO[0].SetActive(true);
				buttonsGO[1].SetActive(false);
				buttonsGO[2].SetActive(false);
				buttonsGO[3].SetActive(false);
			}
			else {
				buttonsGO[1].SetActive(true);
				buttonsGO[3].SetActive(false);
				buttonsGO[2].SetActive(false);
				buttonsGO[0].SetActive(false);
			}
		}
		else {
			if (nxtLevelOpen == 1) {
				buttonsGO[2].SetActive(true);
				buttonsGO[1].SetActive(false);
				buttonsGO[0].SetActive(false);
				buttonsGO[3].SetActive(false);
			}
			else {
				buttonsGO[3].SetActive(true);
				buttonsGO[1].SetActive(false);
				buttonsGO[2].SetActive(false);
				buttonsGO[0].SetActive(false);
			}
		}
	

		//This below set text for collectedCoins and totalCoins

		scoreTxt.GetComponent<TextMesh>().text = "Coins: " + collectedCoins + "/" + totalCoins;//this is coins
		
		//This below calculates time in appropiate format	
		float bestTimeInFloat = (float)System.Math.Round(PlayerPrefs.GetFloat("time" + Application.loadedLevel),2);
		// A saved 125.456 rounds to 125.46, then to 125 seconds, which displays as 2 min and 5
		// sec.
		float bestTimeInSeconds = (float)System.Math.Round(bestTimeInFloat,0);
		
		float minuteShouldBe = Mathf.Floor(bestTimeInSeconds / 60.0f);
		
		if ((bestTimeInSeconds / 60.0f) < 1){
			minuteShouldBe = 0;
		}
		
		float secondsShouldBe = (bestTimeInSeconds % 60.0f);
		
		// A missing time reads as 0, so the best time line stays hidden until one above 1 second
		// is saved.
		if (bestTimeInFloat > 1) {//means player has finished this level at least once
			timeTxt.SetActive(true);			
			timeTxt.GetComponent<TextMesh>().text = "Best Time: " + minuteShouldBe + " min " + secondsShouldBe + " sec";	
		}
		else {
			timeTxt.SetActive(false);			
		}
	}
	
	void Update ()
	{
		Vector3 pointPos = Vector3.zero;
		
		if (Input.GetMouseButtonDown (0)) {
			pointPos = myCam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 5.0f));
		}
		
		// A touch overrides a mouse click in the same frame; the zero-length ray then picks the
		// collider at that point.
		if (Input.touchCount > 0) {
			pointPos = myCam.ScreenToWorldPoint (new Vector3 (Input.touches[0].position.x, Input.touches[0].position.y, 5.0f));
		}
		
		RaycastHit2D onButtonHit = Physics2D.Raycast (pointPos, Vector2.zero);
		
		if (onButtonHit.collider != null) {
			
			if (onButtonHit.collider.name == "Home") {
				GameObject[] allObjects = FindObjectsOfType<GameObject>();
				for(int i = 0; i < allObjects.Length; i++)
				{
					// Every object outside the three listed tags is deactivated before the loading
					// screen shows and the scene loads.
					if(!allObjects[i].CompareTag("MainCamera") && !allObjects[i].CompareTag("NelsonPlayMusic") && !allObjects[i].CompareTag("loading"))
						allObjects[i].SetActive(false);
				}
				LoadingScreen.show();
				musicScript.hideSoundBtn();
				Application.LoadLevel(0);
			}

			if (onButtonHit.collider.name == "Restart") {
				GameObject[] allObjects = FindObjectsOfType<GameObject>();
				for(int i = 0; i < allObjects.Length; i++)
				{
					if(!allObjects[i].CompareTag("MainCamera") && !allObjects[i].CompareTag("NelsonPlayMusic") && !allObjects[i].CompareTag("loading"))
						allObjects[i].SetActive(false);
				}
				LoadingScreen.newShow (Application.loadedLevel);
				musicScript.hideSoundBtn();
				Application.LoadLevel(Application.loadedLevel);
			}

			if (onButtonHit.collider.name == "Next Level") {
				// Scene indices 9 and 10 load nothing here.
				if (Application.loadedLevel != 9 && Application.loadedLevel != 10) {
					GameObject[] allObjects = FindObjectsOfType<GameObject>();
					for(int i = 0; i < allObjects.Length; i++)
					{
						if(!allObjects[i].CompareTag("MainCamera") && !allObjects[i].CompareTag("NelsonPlayMusic") && !allObjects[i].CompareTag("loading"))
							allObjects[i].SetActive(false);
					}
					LoadingScreen.newShow (Application.loadedLevel + 2);
					musicScript.hideSoundBtn();
					Application.LoadLevel(Application.loadedLevel + 2);
				}
			}

			if (onButtonHit.collider.name == "Resume") {
				// Resume hands control back by setting gameManager.showButtons and hiding this
				// panel.
				Camera.main.GetComponent<gameManager>().showButtons = true;
				gameObject.SetActive(false);
			}
		}				
	}
}
