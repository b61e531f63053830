using System;
using UnityEngine;

namespace Example {
	/// <summary>
	/// The start: boots the game, then takes one command a line from standard input until its end.
	/// </summary>
	public static class Program {
		public static void Main(string[] args) {
			Host.Boot();
			string line;
			while ((line = Console.ReadLine()) != null) {
				if (line.Trim() == "quit") {
					break;
				}
				Host.Execute(line);
			}
			Engine.Quit();
		}
	}
}
