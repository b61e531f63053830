using UnityEngine;

namespace Example {
	/// <summary>
	/// The "Loading" scene: the ExternalInterfaceHandler object, and the LoadingScreen object, which
	/// sends the launch requests and loads GamePlay.
	/// </summary>
	public static class LoadingScene {
		public static void Build() {
			// The handler of the phone's requests, kept across scenes: the build's flavour and, on
			// the same object, the AdsHandler that spaces the full-screen ads.
			GameObject external = new GameObject("ExternalInterfaceHandler");
			external.SetActive(false);
			external.AddComponent<ExternalInterfaceHandler>().BuildType = eEXTERNAL_Build_Type.Free;
			external.AddComponent<AdsHandler>()._fAdsDisplayInterval = 20f;
			external.SetActive(true);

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
