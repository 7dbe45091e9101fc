// The start: builds the main scene, lets the title slide in, then plays typed commands.
using System;

public static class Program
{
    public static void Main()
    {
        SceneBuilder.Build();
        Player.Frames(30);
        Player.Run(Console.In);
    }
}
