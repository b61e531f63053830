// Stand-in for Unity's Time: game time advanced by Engine.FrameTime each frame.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)Engine.sTime; } }
		// the stand-in has no wall clock: real time is game time
		public static float realtimeSinceStartup { get { return (float)Engine.sTime; } }
	}
}
