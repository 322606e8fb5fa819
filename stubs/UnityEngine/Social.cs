// Stand-in for the sign-in service behind the Unity engine's Social API (the platform's
// achievements). Nobody is signed in here: every report is answered false.
using System;

namespace UnityEngine {

	public static class Social {
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			callback(false);
		}

		public static void ShowAchievementsUI() {
			Console.WriteLine("social: the achievements list was asked for; nobody is signed in");
		}
	}
}
