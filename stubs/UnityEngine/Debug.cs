// Stand-in for Unity's Debug: log lines go to standard output and to Engine.Log.
using System;

namespace UnityEngine {
	public static class Debug {
		static void Write(object message) {
			string line = message == null ? "Null" : message.ToString();
			Console.WriteLine(line);
			Engine.Log.Add(line);
		}

		public static void Log(object message) { Write(message); }
		public static void LogError(object message) { Write(message); }
	}
}
