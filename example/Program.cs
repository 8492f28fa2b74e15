// The example host: does the engine's part for the game on the console. It starts at Home, then
// reads a player's actions from standard input, one a line, until the input ends or the game
// quits. See the README for the actions.
using System;
using UnityEngine;

bool quit = false;
Application.quitting += delegate { quit = true; };
Player.Start();
string action;
while (!quit && (action = Console.ReadLine()) != null)
{
    // As Unity's console does, an error is printed and the game goes on.
    try
    {
        Player.Do(action);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e);
    }
}
