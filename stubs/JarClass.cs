// Stand-in for the native Android plugin: the Java class that MultiplayerCommunicator names and that
// AndroidJavaClass reaches. It stands for the phone's ads, sign-in, analytics, store rating and
// microphone, and for the other device of a WiFi/Bluetooth game. It logs each call and answers as a
// signed-out, unpaid phone with no other device near; the host's `peer` command plays the other
// device, and only a test's own call makes a video or a rating answer "true".
using System.Collections.Generic;
using UnityEngine;

public class JarClass : IJavaClassStandIn
{
	public const string ClassName = "com.galrirel.unityandroid.JarClass";

	// Seconds a startMultiPlayer searches for the other device before it answers "false".
	public const float DiscoveryTime = 5f;

	static string mVideoAnswer = "false";
	static string mRatingAnswer = "false";
	static bool mIsPeerPresent = false;
	// Counts the searches, so that the time-out of an earlier search does not answer a later one.
	static int mDiscovery = 0;

	/// <summary>Registers the stand-in under the Java class name, answering as a fresh phone.</summary>
	public static void Install()
	{
		mVideoAnswer = "false";
		mRatingAnswer = "false";
		mIsPeerPresent = false;
		mDiscovery++;
		Engine.RegisterJavaClass(ClassName, new JarClass());
	}

	/// <summary>What the next rewarded videos answer ("true": watched to the end).</summary>
	public static void SetVideoAnswer(string answer)
	{
		mVideoAnswer = answer;
	}

	/// <summary>What the next rating requests answer ("true": the app was rated).</summary>
	public static void SetRatingAnswer(string answer)
	{
		mRatingAnswer = answer;
	}

	/// <summary>
	/// The other device's message to MultiplayerCommunicator (Receiver, NameReceiver, DataReceiver,
	/// ConnectionLost). The other device is then present.
	/// </summary>
	public static void Peer(string method, string text)
	{
		Debug.Log("JarClass: peer " + method + "(" + text + ")");
		mIsPeerPresent = true;
		Engine.UnitySendMessage("MultiplayerCommunicator", method, text);
	}

	public object CallStatic(string method, object[] args)
	{
		List<string> lArgs = new List<string>();
		foreach (object lArg in args) {
			if (!(lArg is AndroidJavaObject)) {
				lArgs.Add(lArg + "");
			}
		}
		Debug.Log("JarClass: " + method + "(" + string.Join(", ", lArgs) + ")");

		switch (method) {
			// The other device.
			case "startMultiPlayer":
				// The search times out with "false" unless the other device answers first.
				mIsPeerPresent = false;
				int lDiscovery = ++mDiscovery;
				Engine.After(DiscoveryTime, () => {
					if (lDiscovery == mDiscovery && !mIsPeerPresent) {
						Debug.Log("JarClass: no device found");
						Engine.UnitySendMessage("MultiplayerCommunicator", "Receiver", "false");
					}
				});
				break;
			case "quitGameSession":
				// The phone closes the session and reports the connection lost.
				mIsPeerPresent = false;
				mDiscovery++;
				Engine.UnitySendMessage("MultiplayerCommunicator", "ConnectionLost", lArgs[1]);
				break;
			// The phone's services.
			case "SignIn":
				Answer(method, "false");
				break;
			case "Show_Video_Ads":
				Answer(method, mVideoAnswer);
				break;
			case "RateApplication":
			case "DirectRateApplication":
				Answer(method, mRatingAnswer);
				break;
			case "MicStatus":
				Answer(method, lArgs[0]);
				break;
			default:
				// sendCurrentPlayerName, sendShotScore and the other requests get no answer.
				break;
		}
		return null;
	}

	public object GetStatic(string field)
	{
		Debug.Log("JarClass: get " + field);
		return null;
	}

	// The Java side answers a request as "RequestType|response" to ExternalInterfaceHandler.
	static void Answer(string method, string response)
	{
		Engine.UnitySendMessage("ExternalInterfaceHandler", "ResponseReceiver", method + "|" + response);
	}
}
