using UnityEngine;

namespace Example {
	/// <summary>
	/// The "Loading" scene: the LoadingScreen object, which sends the launch requests and loads
	/// GamePlay.
	/// </summary>
	public static class LoadingScene {
		public static void Build() {
			GameObject go = new GameObject("LoadingScreen");
			go.SetActive(false);
			LoadingScreen loading = go.AddComponent<LoadingScreen>();
			loading.loadingScreen = new Texture2D(4, 4);
			loading.loadingScreen.name = "LoadingScreen";
			loading.loadingBar = new Texture2D(4, 4);
			loading.loadingBar.name = "LoadingBar";
			loading.loadTime = 0.1f;
			loading.loadingBarStartPosX = 63f;
			loading.loadingBarStartPosY = 260f;
			loading.loadingBarWidth = 300f;
			loading.loadingBarHeight = 10f;
			go.SetActive(true);
		}
	}
}
