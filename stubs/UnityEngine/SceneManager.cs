// Stand-in for the Unity engine's scene loading: at the end of the frame every root object not kept
// by DontDestroyOnLoad is destroyed, and the screen that the Player registered under the name is built.
namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.nextScreen = sceneName;
		}
	}
}
