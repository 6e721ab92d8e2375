using System;
using UnityEngine;

// Starts build index 0 and reads commands, one a line, until quit, the end of input or Application.Quit().
public static class Program {
	public static void Main () {
		Game.Start ();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Game.Command (line);
	}
}
