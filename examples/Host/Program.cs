using System;

/// <summary>
/// The start: opens the shop, then reads typed commands from standard input and prints the screen
/// after each one, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        HostGame.Start();
        Console.Write(HostGame.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string answer = HostGame.Do(line);
            if (answer == null)
            {
                break;
            }
            if (answer.Length > 0)
            {
                Console.WriteLine(answer);
            }
            Console.Write(HostGame.Screen());
        }
    }
}
