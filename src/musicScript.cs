using UnityEngine;

/// <summary>
/// On the music object tagged "NelsonPlayMusic": plays the normal, boss or game-over music, owns the
/// sound button that turns all sound off and on, and loads and shows interstitial ads.
/// </summary>
public class musicScript : MonoBehaviour {

	public AudioClip[] musicClips; // 0 normal, 1 boss, 2 game over
	public GUITexture soundBtn;

	public static bool soundOn=true;
	public static bool loadingAd;
	public static bool recviedAd;

	private static musicScript instance;

	void Awake()
	{
		instance=this;
	}
	void OnEnable()
	{
		AdmobAdAgent.OnReceiveAdInterstitial+=adReceived;
	}
	void OnDisable()
	{
		AdmobAdAgent.OnReceiveAdInterstitial-=adReceived;
	}

	public void changeMusic(int which)
	{
		audio.clip=musicClips[which];
		audio.loop=true;
		if(soundOn)
		{
			audio.Play();
		}
	}

	/// <summary>
	/// The sound button acts on release: a mouse click in the editor and web player, a touch
	/// elsewhere.
	/// </summary>
	void Update()
	{
		if(!soundBtn.enabled)
		{
			return;
		}
		bool pressed=false;
		if(Application.platform==RuntimePlatform.OSXEditor||Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.WindowsWebPlayer||Application.platform==RuntimePlatform.OSXWebPlayer)
		{
			pressed=Input.GetMouseButtonUp(0) && soundBtn.HitTest(Input.mousePosition);
		}
		else
		{
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase==TouchPhase.Ended && soundBtn.HitTest(touch.position))
				{
					pressed=true;
				}
			}
		}
		if(pressed)
		{
			soundOn=!soundOn;
			if(soundOn)
			{
				audio.Play();
			}else
			{
				audio.Stop();
			}
		}
	}

	public static void showSoundBtn()
	{
		instance.soundBtn.enabled=true;
	}
	public static void hideSoundBtn()
	{
		instance.soundBtn.enabled=false;
	}

	public static void loadAd()
	{
		loadingAd=true;
		AdmobAdAgent.LoadInterstitialAd();
	}
	public static void showAd()
	{
		recviedAd=false;
		AdmobAdAgent.ShowInterstitialAd();
	}
	static void adReceived()
	{
		loadingAd=false;
		recviedAd=true;
	}
}
