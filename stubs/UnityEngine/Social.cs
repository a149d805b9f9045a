// Stand-in for the engine's Social API and Game Center, not the service: signing in always
// succeeds, and each reported score or achievement is logged and answered as done.
using System;

namespace UnityEngine {

	public class LocalUser {
		public bool authenticated;
		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			Debug.Log("Game Center: signed in");
			callback(true);
		}
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser();

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Debug.Log("Game Center: score " + score + " on " + board);
			callback(true);
		}

		public static void ReportProgress (string achievement, double progress, Action<bool> callback) {
			Debug.Log("Game Center: achievement " + achievement + " at " + progress + "%");
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {

	public class GameCenterPlatform {
		public static void ShowDefaultAchievementCompletionBanner (bool value) { }
	}
}
