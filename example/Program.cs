// The start: plays the game on the engine stand-in. Each line of standard input is `KEYS [FRAMES]`:
// KeyCode names joined by `+`, or `-` for none, held for FRAMES frames of 1/60 s (1 when left
// out). One line of state is printed after each line. An optional argument names the first scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Preloader");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#"))
            {
                continue;
            }
            KeyCode[] keys;
            int frames = 1;
            try
            {
                keys = parts[0] == "-" ? new KeyCode[0] : parts[0].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
                if (parts.Length > 1)
                {
                    frames = int.Parse(parts[1]);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                Console.WriteLine("? " + line + " (KEYS [FRAMES], KEYS being KeyCode names joined by + or -)");
                continue;
            }
            Host.SetKeys(keys);
            Host.Step(frames);
            Host.SetKeys();
            Console.WriteLine(Scenes.Describe());
        }
    }
}
