// Stand-in for the ad service: an ad is always ready, and showing one reports at once that it was
// watched to the end. Nothing is shown.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady() {
			return true;
		}

		public static void Show(ShowOptions options) {
			Console.WriteLine("ad: watched to the end");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
