// Starts the game the way the engine would: registers its scenes, loads the menu, then runs frames
// from the commands read on standard input until its end or a quit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
    Commands.Run(line);
