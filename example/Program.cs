// The start: loads the scene, so that Start runs, then plays one typed line at a time and prints what
// the player sees after it.
using System;

public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        Console.WriteLine(scene.View());
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.WriteLine(scene.Press(line) ?? scene.View());
        }
    }
}
