// Plays a level: the scene's name (default level1), then one line at a time from standard input.
using System;

Level level = Level.Load(args.Length > 0 ? args[0] : "level1");
for (string line; (line = Console.ReadLine()) != null;) {
	Console.WriteLine("> " + line);
	level.Do(line);
}
