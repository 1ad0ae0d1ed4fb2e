// Starts the game: loads the menu, then reads the player's commands, one a line, until the input ends.
using System;
using UnityEngine;

Scenes.Start ();
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null)
	Commands.Run (line);
