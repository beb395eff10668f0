// The start: plays Unity's part (Scenes.cs) and passes the typed commands (Commands.cs) to the game.
using System;

Scenes.Start();
string line;
while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
