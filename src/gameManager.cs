/*
 * Runs one level in Unity. Start caches the hero and its controller, stores the hero's position as
 * the respawn point, collects the villains and measures the screen. FixedUpdate periodically
 * switches villains, grouped children and timing platforms on or off by their distance from the
 * hero. Update reads keyboard, mouse or touch input into the controller and the public pressed
 * flags, and performs a respawn when reSpawn is set. Game over, level completion and pause
 * activate finalScoareGO and pass it the coin counts. showButtons gates input and the time scale,
 * gameOver blocks pause and touch input, and lives and livesPointer change together.
 */
using UnityEngine;
using System.Collections.Generic;
using String = System.String;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// The scene must hold an object tagged "hero" with charachterController, Animator and giftScript,
/// and an object tagged "NelsonPlayMusic" with musicScript. Start and Update fetch these by tag,
/// and FindWithTag returns null when nothing matches.
/// </summary>
public class gameManager : MonoBehaviour {
	
	[HideInInspector]
	public int lives=5;
	private charachterController charC; 
	public GUITexture jumpBtn;
	public GUITexture hitBtn;
	public GUITexture upBtn;
	public GUITexture DownBtn;
	public GUITexture rightBtn;
	public GUITexture leftBtn;
	
	/// <summary>
	/// Optional. On respawn, every child must carry dyingByNicheGiring, because its animStarted
	/// flag is cleared there.
	/// </summary>
	public Transform nicheGiring;
	[HideInInspector]
	public Vector3 checkPointPoistion;
	
	private Rect leftBtnFrame;
	private Rect rightBtnFrame;
	private Rect upBtnFrame;
	private Rect downBtnFrame;
	[HideInInspector]
	public bool downKeyPressed;
	[HideInInspector]
	public bool upKeyPressed;
	[HideInInspector]
	public bool leftKeyPressed;
	[HideInInspector]
	public bool rightKeyPressed;
	
	/// <summary>
	/// Total coins in the level. It is compared with charC.Score for the all-coins event and handed
	/// to finalScore as totalCoins.
	/// </summary>
	public int numberOfCoins;
	
	public GUIStyle myStyle;
	
	[HideInInspector]
	public bool gameOver;
	
	[HideInInspector]
	public bool reSpawn;
	
	private GameObject[] myVillians;
	private GameObject player;
	public GameObject[] thingsToActiveDeactive;
	public Transform timingPlatforms;
	private float myTime;
	public float timeAfterWeShouldChk=0.5f;// hamen batata hai ki kitne time bad hamen yeh check karayga ki villian active karna hai ki nahi
	
	public GameObject[] thingsToHide;
	/// <summary>
	/// Set by HideEverything and cleared by respawn. While it is true, the FixedUpdate distance
	/// checks are skipped and objects keep their last on/off state.
	/// </summary>
	private bool nicheGirGaya;
	
	/// <summary>
	/// normalMusic and BossMusic switch only when the other track is current, so repeated calls do
	/// not restart the music.
	/// </summary>
	private bool playingNormalMuisc=true;
	private bool playingBossMuisc;
	[HideInInspector]
	public bool showButtons=true;
	
	[HideInInspector]
	public bool canPlayMusic=true;
	
	private float screenSize;
	
	public GameObject[] livesGameObject;
	
	/// <summary>
	/// Index of the next life icon to hide. Respawn moves it up and addLives moves it down.
	/// </summary>
	private int livesPointer;
	
	/// <summary>
	/// Starts at 1 so the first checkpoint is reported as number 1.
	/// </summary>
	private int checkPointPointer=1;
	
	public GUITexture homeTexture;
	public GUITexture pauseTexture;
	public GameObject myAllBtns;
	
	public GameObject finalScoareGO;
	
	/// <summary>
	/// Counts frame time only while showButtons is true, so paused and finished time is left out.
	/// LevelComplted stores it as a best time and iosPart reports it.
	/// </summary>
	private float playTime;
	
	bool exit=false;

	void OnEnable()
	{
		// Subscribed here and removed in OnDisable, so the ad agent does not call a disabled
		// manager. A full-screen interstitial pauses the game.
		AdmobAdAgent.OnPresentScreenInterstitial+=OnPresentScreenInterstitial;

	}
	void OnDisable()
	{
		AdmobAdAgent.OnPresentScreenInterstitial-=OnPresentScreenInterstitial;
	}

	void OnApplicationPause(bool wentBehinde)
	{
		// Returning to the foreground does nothing here, so the game stays paused.
		if(wentBehinde)
		{
			pauseTheGame();
		}
	}
	
	
	void Start(){
		// Time.timeScale is global and survives scene loads, and game over and pause leave it at
		// 0, so it is reset before the level starts.
		Time.timeScale=1;
		lives=5;
		musicScript.showSoundBtn();

		if (!musicScript.recviedAd && !musicScript.loadingAd) {
						musicScript.loadAd ();
				}

		// Level number from the scene index using integer division. For example, loadedLevel 6
		// gives 6/2+1 = 4, or 3 when the screen is under 810 pixels tall. checkPoint, game over,
		// LevelComplted and iosPart repeat the same rule.
		int MyLevel = Application.loadedLevel/2 + 1;
		if (Screen.height < 810) {
			MyLevel = Application.loadedLevel/2;
		}
		if(Application.platform==RuntimePlatform.IPhonePlayer ||Application.platform==RuntimePlatform.Android)
		{
		FlurryAnalytics.Instance().LogEvent ("Playing "+MyLevel);
		}
		
		// In the editor and web players the on-screen touch buttons are hidden, because keyboard
		// and mouse drive the hero there.
		if(Application.platform==RuntimePlatform.OSXEditor||Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.WindowsWebPlayer||Application.platform==RuntimePlatform.OSXWebPlayer)
		{
			upBtn.enabled=false;
			DownBtn.enabled=false;
			leftBtn.enabled=false;
			rightBtn.enabled=false;
			hitBtn.enabled=false;
			jumpBtn.enabled=false;
		}
		finalScoareGO.SetActive(false);
		GameObject.FindWithTag("NelsonPlayMusic").GetComponent<musicScript>().changeMusic(0);
		Camera.main.GetComponent<cameraFollowPlayer>().shouldMoveCamera=true;
		
		charC=GameObject.FindWithTag("hero").GetComponent<charachterController>(); // hamen hero ke bare me sab kuch pta chal rha ho yaha
		checkPointPoistion=GameObject.FindWithTag("hero").transform.position; // check pos found here
		// FindGameObjectsWithTag returns only active objects, so villains that are inactive at
		// this moment are never handled by the distance checks.
		myVillians=GameObject.FindGameObjectsWithTag("villian"); // have to store all villiand
		player=GameObject.FindWithTag("hero");
		myTime=Time.timeSinceLevelLoad; // start time
		// Diagonal in pixels divided by dots per inch. For example, 1280x720 gives
		// sqrt(1638400+518400) ≈ 1468.6 pixels. At 320 dpi that is about 4.59 inches and the field
		// of view stays; at 400 dpi it is about 3.67 inches and the field of view becomes 70.
		float w=Screen.width*Screen.width;
		float h=Screen.height*Screen.height;
		float c=w+h;
		c=Mathf.Sqrt(c);
		screenSize=c/Screen.dpi;
		if(screenSize<4)
		{
			Camera.main.fieldOfView=70;
		}
	}
	
	
	void FixedUpdate()
	{

				// Retried every fixed step until an ad is loaded or a load is in progress.
				if (!musicScript.recviedAd && !musicScript.loadingAd) {
						musicScript.loadAd ();
				}
				// Runs at most once per timeAfterWeShouldChk seconds of level time, and not at all
				// after HideEverything until a respawn.
				if (Time.timeSinceLevelLoad - myTime > timeAfterWeShouldChk && !nicheGirGaya) {
						for (int i=0; i<myVillians.Length; i++) {	
								// A villain within 80 units is switched on only if its health is
								// above 0, so a beaten villain stays off when the hero comes back.
								// Any villain farther away is switched off whatever its health.
								if (Vector3.Distance (player.transform.position, myVillians [i].transform.position) < 80) {
										if (!myVillians [i].activeSelf) { // if it is off and distance between player and villian is under 80 then on it
												if (myVillians [i].GetComponent<newVillianScript> ().health > 0) {
														myVillians [i].SetActive (true);
												}
										}
								} else {
										myVillians [i].SetActive (false);//if distance is not okay and it is active then off it
								}
						}
						// With no groups in thingsToActiveDeactive and no timing platforms this
						// returns early, so myTime is not reset and the check then runs on every step.
						if (thingsToActiveDeactive.Length == 0 && timingPlatforms == null) {
								return;
						} else {
								for (int i1=0; i1<thingsToActiveDeactive.Length; i1++) {
										foreach (Transform child in thingsToActiveDeactive[i1].transform) {
												// Uses full 3D distance with a range of 90 for every
												// child of each listed group.
												if (Vector3.Distance (player.transform.position, child.position) < 90) {
														child.gameObject.SetActive (true);
												} else {
														child.gameObject.SetActive (false);
												}
										}
								}
						
						foreach (Transform child in timingPlatforms)
						{
							// Timing platforms compare only x, so height is ignored. A platform at
							// x=100 stays on for a hero at x=20 (80 < 90) at any y.
							if (Mathf.Abs(player.transform.position.x - child.position.x) < 90) {
								child.gameObject.SetActive (true);
							} else {
								child.gameObject.SetActive (false);
							}
						}

						// The timer restarts only after a full pass over all three sets.
						myTime = Time.timeSinceLevelLoad;
				}
				}
	}
	
	/// <summary>
	/// Reverses one respawn step. With lives 3 and livesPointer 2 after two respawns, a call gives
	/// lives 4 and livesPointer 1, and shows icon 1 again. At 5 lives it does nothing.
	/// </summary>
	public void addLives(){
		if (lives < 5) {
			lives++;
			livesPointer--;
			livesGameObject [livesPointer].SetActive (true);
		}
	}
	
	/// <summary>
	/// Sends an analytics event for the next checkpoint number and advances the counter; it does
	/// not move the respawn position. For example, a second call with MyLevel 3 sends key "Level3"
	/// with value "Crossed_CheckPoint_2".
	/// </summary>
	public void checkPoint(){
		
		int MyLevel = Application.loadedLevel/2 + 1;
		if (Screen.height < 810) {
			MyLevel = Application.loadedLevel/2;
		}

		Dictionary<String, String> mySetting= new Dictionary<String, String> ();
		mySetting.Add("Level"+MyLevel,"Crossed_CheckPoint_"+checkPointPointer);
		FlurryAnalytics.Instance().LogEvent("CheckPoints",mySetting,false);
		checkPointPointer++;
	}
	
	void Update(){
		
		
		if(!Application.isLoadingLevel)
		{
			LoadingScreen.hide();
		}

		// Returns to scene 0. Every active object except those tagged MainCamera, NelsonPlayMusic
		// and loading is switched off first, so only those stay visible during the load. The
		// return skips the rest of this frame, and the home buttons below repeat the same
		// sequence.
		if(Input.GetKey(KeyCode.Escape))
		{
						GameObject[] gos;
			gos=(GameObject[])FindObjectsOfType(typeof(GameObject));
			for(int i=0;i<gos.Length;i++)
			{
				if(gos[i].tag!="MainCamera" && gos[i].tag!="NelsonPlayMusic" && gos[i].tag!="loading")
				{
					gos[i].SetActive(false);
				}
			} 
			LoadingScreen.show();
			musicScript.hideSoundBtn();
			Application.LoadLevel(0);
			return;
		}
		
		if (showButtons) {
			Time.timeScale=1;
						myAllBtns.SetActive (true);
				musicScript.showSoundBtn();
						playTime=playTime+Time.deltaTime;
				} else {
						myAllBtns.SetActive (false);
				}
		if(musicScript.soundOn)
		{
			canPlayMusic=true;
		}else
		{
			canPlayMusic=false;
		}
		
		if (reSpawn) { // abhi reSpawn krna hai ya nahi?
			
			nicheGirGaya=false;
			Camera.main.GetComponent<cameraFollowPlayer>().shouldMoveCamera=true;
			// Trace from lives 5 and livesPointer 0: each respawn hides icon livesPointer and adds
			// one to it. The fifth respawn finds livesPointer at 4, hides nothing, and brings
			// lives to 0, which starts game over.
			if(livesPointer<4)
			{
				livesGameObject[livesPointer].SetActive(false);
			}
			livesPointer++;
			GameObject.FindGameObjectWithTag("hero").GetComponent<Animator>().SetBool("dying",false);
			GameObject.FindGameObjectWithTag("hero").GetComponent<giftScript>().makeInvisible=false;
			for(int i=0;i<thingsToHide.Length;i++)
			{
				thingsToHide[i].SetActive(true);
			}
			// Unlike FixedUpdate, this switches on villains in range regardless of health, and it
			// refills every villain to maxHealth, so beaten ones come back.
			for (int i=0; i<myVillians.Length; i++) {
					if (Vector3.Distance (player.transform.position, myVillians [i].transform.position) < 80) {
							myVillians [i].SetActive (true);// opening again villians if the distance is less than 80
					} else {
							myVillians [i].SetActive (false);// also chk if villian kee distance hai ki nahi{do u understood XD}
					}
					myVillians [i].GetComponent<newVillianScript> ().health = myVillians [i].GetComponent<newVillianScript> ().maxHealth;
			}
			
			if(nicheGiring)
			{
				foreach(Transform child in nicheGiring)
				{
					child.GetComponent<dyingByNicheGiring>().animStarted=false;
				}
			}
			GameObject.FindGameObjectWithTag("hero").transform.position=checkPointPoistion;
			// Velocity and speedInc are cleared after the move, so the hero does not keep momentum
			// from before the death.
			charC.makeVelocityZero();
			charC.speedInc=0;
			reSpawn=false;
			charC.isDying=false;
			charC.HeroHealth=5; // as new life hai to helth bhi full honi chaiye na
			lives--;
			
			if(lives<=0) // if lives are over then this means that the GameOver
			{
								
								if(musicScript.recviedAd)
								{
										musicScript.showAd ();
								}else if(!musicScript.loadingAd)
								{
										musicScript.loadAd ();
								}
				// Time stays at 0 because showButtons is set false below; otherwise the next
				// Update would set timeScale back to 1.
				Time.timeScale=0;
				int MyLevel = Application.loadedLevel/2 + 1;
			if (Screen.height < 810) {
				MyLevel = Application.loadedLevel/2;
			}
			
				if(Application.platform==RuntimePlatform.IPhonePlayer ||Application.platform==RuntimePlatform.Android)
				{
				FlurryAnalytics.Instance().LogEvent("Game OVer "+MyLevel);
				}
				gameOver=true;
				playLastMusic();
				musicScript.hideSoundBtn();
				showButtons=false;
				finalScoareGO.SetActive(true);
				finalScoareGO.GetComponent<finalScore>().gameOver=true;
				finalScoareGO.GetComponent<finalScore>().totalCoins=numberOfCoins;
				finalScoareGO.GetComponent<finalScore>().collectedCoins=charC.Score;
				finalScoareGO.GetComponent<finalScore>().doSetting();
				// The hero is switched off last, after its score has been read; charC still refers
				// to its controller.
				GameObject.FindGameObjectWithTag("hero").SetActive(false);
			}
		}
		
		// While the hero is dying, no input is read. The respawn above clears isDying, so input
		// resumes on the respawn frame.
		if (charC.isDying) {
			return;
		}
		
		
		//################## for Win and Mac editor and web player ###########
		if(Application.platform==RuntimePlatform.OSXEditor ||Application.platform==RuntimePlatform.WindowsEditor || Application.platform==RuntimePlatform.WindowsWebPlayer ||Application.platform==RuntimePlatform.OSXWebPlayer)
		{
			if(showButtons)
			{
				if(Input.GetKey(KeyCode.A)|| Input.GetKeyDown(KeyCode.A)|| Input.GetKey(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.LeftArrow))
				{
					leftKeyPressed=true;
					// speedInc changes by one per frame while a direction is held and stays within
					// -10 to 10. For example, holding right from 0 for 12 frames leaves it at 10,
					// and holding both directions leaves it unchanged.
					if(charC.speedInc>-10)
					{
						charC.speedInc-=1;
					}
				}
				if(Input.GetKey(KeyCode.D)||Input.GetKeyDown(KeyCode.D)||Input.GetKey(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.RightArrow))
				{
					rightKeyPressed=true;
					if(charC.speedInc<10)
					{
						charC.speedInc+=1;
					}
				}
				
				if(Input.GetKey(KeyCode.W)|| Input.GetKeyDown(KeyCode.W)|| Input.GetKey(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.UpArrow)){
					upKeyPressed=true;
					// moveUpAndDownOnLadder takes 1 for up, -1 for down and 0 to stop; releasing
					// W, S or the arrow keys sends 0.
					charC.moveUpAndDownOnLadder(1);
				}
				
				if(Input.GetKey(KeyCode.S)||Input.GetKeyDown(KeyCode.S)||Input.GetKey(KeyCode.DownArrow)||Input.GetKeyDown(KeyCode.DownArrow))
				{
					downKeyPressed=true;
					charC.moveUpAndDownOnLadder(-1);
				}
				if(Input.GetKeyDown(KeyCode.Space)) // jump on space
				{
					charC.jump=true;
				}
				
				if(Input.GetKeyUp(KeyCode.W)|| Input.GetKeyUp(KeyCode.UpArrow))
				{
					charC.moveUpAndDownOnLadder(0);
					upKeyPressed=false;
				}
				
				if(Input.GetKeyUp(KeyCode.S)||Input.GetKeyUp(KeyCode.DownArrow))
				{
					charC.moveUpAndDownOnLadder(0);
					downKeyPressed=false;
				}
				if(Input.GetKeyUp(KeyCode.P))
				{
					//pouse button
					pauseTheGame();
				}
				if(Input.GetKeyUp(KeyCode.A)|| Input.GetKeyUp(KeyCode.LeftArrow))
				{
					leftKeyPressed=false;
				}
				if(Input.GetKeyUp(KeyCode.D)||Input.GetKeyUp(KeyCode.RightArrow))
				{
					rightKeyPressed=false;
				}
				if(Input.GetMouseButtonDown(0)||Input.GetKeyDown(KeyCode.RightControl)||Input.GetKeyDown(KeyCode.LeftControl))
				{
					charC.hit=true;
					
					// right control and left control for attack as well as mouse left button
				}
			} // if show btn is open 
			else
			{
				// With the buttons hidden, ladder movement stops and all four pressed flags are
				// cleared every frame.
				charC.moveUpAndDownOnLadder(0);
				rightKeyPressed=false;
				leftKeyPressed=false;
				upKeyPressed=false;
				downKeyPressed=false;// if no show button then no key touched at all
			}
			
			// Home and pause react when the mouse button is released over their GUITextures, and
			// only while the buttons are shown.
			if(Input.GetMouseButtonUp(0) && showButtons)
			{
				
				if(homeTexture.HitTest(Input.mousePosition))
				{
					GameObject[] gos;
					gos=(GameObject[])FindObjectsOfType(typeof(GameObject));
					for(int i=0;i<gos.Length;i++)
					{
						if(gos[i].tag!="MainCamera" && gos[i].tag!="NelsonPlayMusic" && gos[i].tag!="loading")
						{
							gos[i].SetActive(false);
						}
					}
					LoadingScreen.show();
					musicScript.hideSoundBtn();
					Application.LoadLevel(0);
				}
				
				if(pauseTexture.HitTest(Input.mousePosition))
				{
					
					// Shows an ad if one is loaded, otherwise starts loading one, then pauses.
					// pauseTheGame's guard makes a second pause from the interstitial event do
					// nothing.
					if(musicScript.recviedAd)
					{
						musicScript.showAd ();
					}else if(!musicScript.loadingAd)
					{
						musicScript.loadAd ();
					}

					pauseTheGame();
					
				}
			}
		}
		//###################### FOR ANDROID IOS ##############
		// same dekho jaise hero ke jab kuch bhi nhi touch kiya to kuch nahi hoga ok
		if(Application.platform==RuntimePlatform.Android||Application.platform==RuntimePlatform.IPhonePlayer||Application.platform==RuntimePlatform.WindowsPlayer||Application.platform==RuntimePlatform.WP8Player)
		{
		// we are using touches here 
		if(Input.touchCount>0 && !gameOver)
		{
			//############################### init section #####################
			//initialize all var{iables} to false :)
				bool jumpContact=false;
				// The contact flags are rebuilt every frame from all touches and applied after the
				// loop, so several fingers can combine, for example moving left while jumping.
				bool upContact=false;
				bool downContact=false;
				bool leftContact=false;
				bool rightContact=false;
				bool hitContact=false;
				//***************#################*************#############*************
			
			//################################# Logic Part ########################
				
				foreach(Touch touch in Input.touches){
							// Jump and hit count only in the Began phase, so a held finger
							// triggers once per tap.
							if(jumpBtn.HitTest(touch.position))
							{
								if(touch.phase==TouchPhase.Began)
								{
									jumpContact=true;
								}
							}
							if(hitBtn.HitTest(touch.position))
							{
								if(touch.phase==TouchPhase.Began)
								{
									hitContact=true;
								}
							}
							if(upBtn.HitTest(touch.position))
							{
									// Up and down count while the touch has just begun or is
									// still. A touch that moves or ends on the button stops the
									// ladder.
									if(touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Stationary){
											upContact=true;
									}
									else
										{
											upContact=false;
											charC.moveUpAndDownOnLadder(0);
											upKeyPressed=false;
										}
							}
							if(DownBtn.HitTest(touch.position))
							{
									if(touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Stationary){
											downContact=true;
									}
									else{
										
										downContact=false;
										charC.moveUpAndDownOnLadder(0);
										downKeyPressed=false;
									}
							}
							if(leftBtn.HitTest(touch.position))
							{
									// Left and right also accept Moved, so a sliding finger keeps
									// walking. Only Ended clears them; a cancelled touch changes
									// nothing.
									if(touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Stationary||touch.phase==TouchPhase.Moved)
									{
											leftContact=true;
									}
									else if (touch.phase==TouchPhase.Ended)
									{
											leftContact=false;
											leftKeyPressed=false;
									}
							}
							if(rightBtn.HitTest(touch.position))
							{
									if(touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Stationary|| touch.phase==TouchPhase.Moved)
									{
											rightContact=true;
									}
									else if(touch.phase==TouchPhase.Ended)
									{
											rightContact=false;
											rightKeyPressed=false;
									}
							}
							//**********************************************************************
							if(showButtons) {
								// Home reacts to a touch over it in any phase; pause reacts only
								// to a touch ending over it.
								if(homeTexture.HitTest(touch.position))
								{
									GameObject[] gos;
					gos=(GameObject[])FindObjectsOfType(typeof(GameObject));
					for(int i=0;i<gos.Length;i++)
					{
						if(gos[i].tag!="MainCamera" && gos[i].tag!="NelsonPlayMusic" && gos[i].tag!="loading")
						{
							gos[i].SetActive(false);
						}
					}
					LoadingScreen.show();
					musicScript.hideSoundBtn();
									Application.LoadLevel(0);
								}
								if(pauseTexture.HitTest(touch.position) && touch.phase==TouchPhase.Ended)
								{
						if(musicScript.recviedAd)
						{
											musicScript.showAd ();
						}else if(!musicScript.loadingAd)
						{
											musicScript.loadAd ();
						}

									pauseTheGame();
									
								}
							} else {
								charC.moveUpAndDownOnLadder(0);
								rightKeyPressed=false;
								leftKeyPressed=false;
								upKeyPressed=false;
								downKeyPressed=false;
							}
							
				}
						
				// now controlling
				//btn control & hitControl & jump control
				if(upContact)
				{
					
					upKeyPressed=true;
					charC.moveUpAndDownOnLadder(1);
				}
				if(downContact)
				{
					downKeyPressed=true;
					charC.moveUpAndDownOnLadder(-1);
				}else
					downKeyPressed=false;
				
				if(leftContact)
				{
					leftKeyPressed=true;
					if(charC.speedInc>-10)
					{
						charC.speedInc-=1;
					}
				}
				if(rightContact)
				{
					rightKeyPressed=true;
					if(charC.speedInc<10)
					{
						charC.speedInc+=1;
					}
				}
				if(jumpContact)
				{
					// jump is only ever raised here; the no-touch branch below clears it.
					charC.jump=jumpContact;
				}
				// Unity's bool test on hitBtn is false when the texture is missing; otherwise hit
				// follows this frame's taps and is true only on a Began frame.
				if(hitBtn)
				{
					charC.hit=hitContact;
				}
		}//out if loop for checking no touch
		else
		{
			// all btns are set to stop if no touch :)
			leftKeyPressed=false;
			// With no touches, only the left and right flags, jump and hit are cleared; ladder
			// state and the up and down flags keep their values.
			rightKeyPressed=false;
			charC.jump=false;
			charC.hit=false;
		}
		}
	}
	
	public void playLastMusic() {
		GameObject.FindWithTag("NelsonPlayMusic").GetComponent<musicScript>().changeMusic(2); // it is saying that play last music
	}
	public void normalMusic(){
		if (playingBossMuisc) {
			GameObject.FindWithTag("NelsonPlayMusic").GetComponent<musicScript>().changeMusic(0);
			playingNormalMuisc=true;
			playingBossMuisc=false;
		}
	}
	
	public void BossMusic()
	{
		if (playingNormalMuisc) {
			// Clearing makeInvisible makes giftScript restore full alpha on its next Update and
			// stop flashing; respawn does the same.
			GameObject.FindGameObjectWithTag("hero").GetComponent<giftScript>().makeInvisible=false;
		GameObject.FindWithTag("NelsonPlayMusic").GetComponent<musicScript>().changeMusic(1); // boss music play hogi
			playingNormalMuisc=false;
			playingBossMuisc=true;
		}
					// when boss come make its visible if it is gond
	}
	/// <summary>
	/// Sets nicheGirGaya, which freezes the FixedUpdate distance checks, and hides thingsToHide.
	/// The next respawn undoes both.
	/// </summary>
	public void HideEverything(){
		nicheGirGaya = true;
		for(int i=0;i<thingsToHide.Length;i++)
		{
			thingsToHide[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Order of steps: ad, analytics, Game Center reports on iPhone, then the final panel, the
	/// unlock and the best time. doSetting is called after the prefs are written.
	/// </summary>
	public void LevelComplted()
	{

				if(musicScript.recviedAd)
				{
						musicScript.showAd ();
				}else if(!musicScript.loadingAd)
				{
						musicScript.loadAd ();
				}

		int MyLevel = Application.loadedLevel/2 + 1;
		if (Screen.height < 810) {
			MyLevel = Application.loadedLevel/2;
		}
		
		if(Application.platform==RuntimePlatform.IPhonePlayer ||Application.platform==RuntimePlatform.Android)
		{
		FlurryAnalytics.Instance().LogEvent("Level "+MyLevel+" Cleared");
		}
		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			iosPart();
		}
		if(charC.Score==numberOfCoins)
		{
			FlurryAnalytics.Instance().LogEvent("All Coins Collected In "+MyLevel);
		}
		
		gameOver=true;
		finalScoareGO.SetActive(true);
				musicScript.hideSoundBtn();
		showButtons=false;
		finalScoareGO.GetComponent<finalScore>().levelCompleted=true;
		finalScoareGO.GetComponent<finalScore>().totalCoins=numberOfCoins;
		finalScoareGO.GetComponent<finalScore>().collectedCoins=charC.Score;
		if (Application.loadedLevel!=9 && Application.loadedLevel!=10) {
			// Unlocks the scene two indexes ahead; for example, loadedLevel 4 writes "level6" = 1.
			// Scene indexes 9 and 10 write nothing.
			PlayerPrefs.SetInt("level"+(Application.loadedLevel+2),1);
				}
		// A stored time of 1 or less counts as no record. Otherwise the value is overwritten only
		// when the new time is smaller, so the best time is kept.
		float localBestTime=PlayerPrefs.GetFloat("time"+Application.loadedLevel);
		if(localBestTime<=1)
		{
			PlayerPrefs.SetFloat("time"+Application.loadedLevel,playTime);
		}else if(localBestTime>playTime)
		{
			PlayerPrefs.SetFloat("time"+Application.loadedLevel,playTime);
		}
		finalScoareGO.GetComponent<finalScore>().doSetting();
	}
	
			/// <summary>
			/// playTime is cut to whole seconds for the board "lvl"+level+"BT"; for example, 83.7
			/// seconds in level 3 reports 83 to "lvl3BT". If the local user is not authenticated,
			/// it authenticates first and reports from the callback. The all-coins achievement
			/// "CLvl"+level and "CGame" for level 5 follow the same pattern at 100 percent.
			/// </summary>
			void iosPart()
			{
					
							int currentLvl=Application.loadedLevel/2+1;
							if (Screen.height < 810) {
					currentLvl = Application.loadedLevel/2;
							}
							if(Social.localUser.authenticated)
							{
							Social.ReportScore((long)playTime,"lvl"+currentLvl+"BT",(bool scuess)=>{
									if(scuess){
											Debug.Log("Reported Best time for "+currentLvl);
									}
							});
							
							}else
							{
						Social.localUser.Authenticate((bool sucess)=>{
									if(sucess){
							Social.ReportScore((long)playTime,"lvl"+currentLvl+"BT",(bool scuess)=>{
									if(scuess){
											Debug.Log("Reported Best time for "+currentLvl);
									}
							});
							}
							});
							
							}
							
							
							
							if(charC.Score==numberOfCoins)
							{
							if(Social.localUser.authenticated)
							{
							Social.ReportProgress("CLvl"+currentLvl,100f,(bool scuess)=>{
									if(scuess)
											{
											Debug.Log("all coins collected for lvl "+currentLvl);
									}
							});
							
							}else
							{
						Social.localUser.Authenticate((bool sucess)=>{
									if(sucess){
							// The completion banner is enabled only on the path that has to
							// authenticate first.
							GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
							Social.ReportProgress("CLvl"+currentLvl,100f,(bool scuess)=>{
									if(scuess)
											{
											Debug.Log("all coins collected for lvl "+currentLvl);
									}
							});
							}
							});
							
							}
							} 
							
							if(currentLvl==5)
							{
							if(Social.localUser.authenticated)
							{
							Social.ReportProgress("CGame",100f,(bool scuess)=>{
									if(scuess)
											{
											Debug.Log("game Complted Reported");
									}
							});
							
							}else
							{
						Social.localUser.Authenticate((bool sucess)=>{
									if(sucess){
							GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
							Social.ReportProgress("CGame",100f,(bool scuess)=>{
									if(scuess)
											{
											Debug.Log("game Complted Reported");
									}
							});
							}
							});
							
							}				
							}
	
				
	}

	private void OnPresentScreenInterstitial()
	{
		pauseTheGame ();
	}

	private void pauseTheGame()
	{
		// The guard stops a pause after game over or while the final panel is already up, so the P
		// key, the app going to the background and an interstitial can each call this without
		// repeating the setup.
		if (!gameOver && !finalScoareGO.activeInHierarchy) {
						Time.timeScale=0;
						finalScoareGO.SetActive(true);
						musicScript.hideSoundBtn();
						finalScoareGO.GetComponent<finalScore>().paused=true;
						finalScoareGO.GetComponent<finalScore>().totalCoins=numberOfCoins;
						finalScoareGO.GetComponent<finalScore>().collectedCoins=charC.Score;
						finalScoareGO.GetComponent<finalScore>().doSetting();
						// showButtons is cleared too, because Update would otherwise put timeScale
						// back to 1 on the next frame.
						showButtons=false;
						
				}
	}
}
