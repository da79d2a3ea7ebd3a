using System;
using System.Globalization;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Builds the scene the scripts expect, then runs frames and
/// takes touches from standard input until it ends: "tap X", "drag X1 X2", "wait S".
/// </summary>
public static class Program
{
    const float FingerY = 300;

    /// <summary>The camera and "Main" with every inspector field it reads.</summary>
    public static Main BuildScene()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var main = new GameObject("Main").AddComponent<Main>();
        main.HeartBullet = Resources.Load("Prefabs/HeartBullet") as GameObject;
        main.BasicHeart = Resources.Load("Prefabs/BasicHeart") as GameObject;
        main.Dagger = Resources.Load("Prefabs/Dagger") as GameObject;
        main.fullHeart = new Material { name = "fullHeart" };
        main.levelManager = new GameObject("levelManager").AddComponent<LevelManager>();
        main.levelDisplay = new GameObject("levelDisplay");
        main.levelDisplay.AddComponent<TextMeshProUGUI>();
        main.m_Text = new GameObject("m_Text").AddComponent<Text>();
        return main;
    }

    /// <summary>An object with Benchmark03, a blank font and the given spawn type and count.</summary>
    public static Benchmark03 BuildBenchmark(string[] args)
    {
        var benchmark = new GameObject("Benchmark03").AddComponent<Benchmark03>();
        benchmark.SpawnType = int.Parse(args[1]);
        if (args.Length > 2) benchmark.NumberOfNPC = int.Parse(args[2]);
        benchmark.TheFont = new Font();
        return benchmark;
    }

    static Touch Finger(TouchPhase phase, float x) => new Touch { phase = phase, position = new Vector2(x, FingerY) };

    /// <summary>One line of input: a tap is lifted on the next frame; a drag moves over 0.5 s, then lifts.</summary>
    public static void Command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var n = Array.ConvertAll(w, s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0);
        if (w.Length > 1 && w[0] == "tap")
        {
            Host.Frame(Finger(TouchPhase.Began, n[1]));
            Host.Frame(Finger(TouchPhase.Ended, n[1]));
        }
        else if (w.Length > 2 && w[0] == "drag")
        {
            Host.Frame(Finger(TouchPhase.Began, n[1]));
            for (int i = 1; i <= 30; i++) Host.Frame(Finger(TouchPhase.Moved, n[1] + (n[2] - n[1]) * i / 30));
            Host.Frame(Finger(TouchPhase.Ended, n[2]));
        }
        else if (w.Length > 1 && w[0] == "wait") Host.Run(n[1]);
        else Console.WriteLine("? tap X | drag X1 X2 | wait S");
    }

    static void Main(string[] args)
    {
        if (args.Length > 1 && args[0] == "Benchmark03")
        {
            BuildBenchmark(args);
            Host.Frame();
            return;
        }
        BuildScene();
        Host.Frame();
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }
}
