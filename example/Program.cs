using System;
using UnityEngine;

// The start: lays out the scenes, opens MainMenu and plays the engine's part for the commands
// typed on standard input, one a line, until the input ends or the game quits.
var shell = new Shell();
Console.WriteLine("scene " + Engine.SceneName);
string line;
while (!Engine.Quitted && (line = Console.ReadLine()) != null)
{
    Console.Write(shell.Run(line));
}
