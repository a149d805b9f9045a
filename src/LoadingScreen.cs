using UnityEngine;

/// <summary>
/// The loading screen on the object tagged "loading", which stays on across level changes: shown
/// when a level change starts, hidden by gameManager once play runs.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public GameObject screen;

	private static LoadingScreen instance;

	void Awake()
	{
		instance=this;
	}

	public static void show()
	{
		instance.screen.SetActive(true);
	}
	/// <summary>
	/// Every level shares the one loading screen.
	/// </summary>
	public static void newShow(int level)
	{
		show();
	}
	public static void hide()
	{
		instance.screen.SetActive(false);
	}
}
