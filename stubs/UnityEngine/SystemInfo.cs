// Stand-in for Unity's SystemInfo: the device name is the machine's name.
namespace UnityEngine {
	public static class SystemInfo {
		public static string deviceName { get { return System.Environment.MachineName; } }
	}
}
