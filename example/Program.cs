using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the battle, then reads lines such as "UpArrow 100" (hold the key for
/// that many frames, 1 if none is given) or "wait 50", and after each line prints both tanks and the cash.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Battle battle = new Battle();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames;
            KeyCode key;
            if (words.Length == 0 || words.Length > 2 || !int.TryParse(words.Length == 2 ? words[1] : "1", out frames))
            {
                Console.WriteLine("skipped: " + line);
                continue;
            }
            bool known = Enum.TryParse(words[0], out key) && Enum.IsDefined(key);
            if (!known && words[0] != "wait")
            {
                Console.WriteLine("unknown key: " + words[0]);
                continue;
            }
            if (known)
            {
                Engine.Press(key);
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            Engine.Release(key);
            Console.WriteLine("> " + line + ": player " + State(battle.player) + " | enemy " + State(battle.enemy) + " | cash " + Constants.currentCash);
        }
    }

    static string State(GameObject tank)
    {
        if (tank == null)
        {
            return "destroyed";
        }
        return tank.transform.position + " health " + tank.GetComponent<HealthController>().health;
    }
}
