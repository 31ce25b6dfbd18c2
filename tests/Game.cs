// Drives the levels as the start does, through its commands, and reads their state.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static void Start(string level, RuntimePlatform platform = RuntimePlatform.WindowsPlayer) => Program.Start(level, platform);
    public static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);
    public static GameObject Get(string name) => Program.Find(name);
    public static bool Exists(string name) => Engine.objects.Exists(g => g.name == name);
    public static T Value<T>(string name, string path) => (T)Program.Resolve(Get(name), path);
    public static gamemanager Gm => Get("GameManager").GetComponent<gamemanager>();

    public static string Output(Action act)
    {
        // Console.Out is swapped for a string writer during the call and put back in finally, so
        // Debug.Log output is captured and a throwing act still restores the console.
        TextWriter was = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { act(); } finally { Console.SetOut(was); }
        return text.ToString();
    }
}
