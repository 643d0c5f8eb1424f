using System;
using UnityEngine;

// The start: loads the first scene, then runs the commands read from standard input, one a line.
public static class Program {

	public static void Main () {
		Host.Echo = Console.WriteLine;
		Host.Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Host.Run (line);
		}
	}
}
