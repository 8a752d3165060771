// The host's part: registers the scenes and resources, then plays the commands read from standard input.
using System;
using UnityEngine;

Scenes.Register();
new Player(Console.Out).Run(Console.In, args.Length > 0 ? args[0] : "MainMenu");
