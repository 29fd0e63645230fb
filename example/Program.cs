/*
 * Prints the scene, then runs each input line and prints it again.
 */
using System;

Scene scene = new Scene();
Console.WriteLine(scene);
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
	scene.Run(line);
	Console.WriteLine(scene);
}
