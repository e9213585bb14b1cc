// The start: the host's part, what the Unity player and the scene files would do. It builds the
// game's scenes with the Engine API, loads GameScene and StartGameScene, then reads the player's
// commands from standard input: call Type.Method [args], key KeyName, wait seconds, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        GameScenes.Start();
        PrintScreen();

        string line;
        // Reads until standard input ends or a quit line comes; blank lines are skipped with no
        // echo and no screen print.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            Console.WriteLine("> " + line);
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown by the called method, so the inner
                // exception's message is shown when there is one. A missing argument word also
                // ends up here.
                Console.WriteLine("Command failed: " + (e.InnerException ?? e).Message);
            }
            PrintScreen();
        }
        return 0;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "call":
                Call(words[1], words.Skip(2).ToArray());
                // Each call or key advances one frame of 1/30 second, so its effects show before
                // the screen is printed; wait runs the engine for the given seconds instead.
                Engine.Frame(1f / 30);
                break;
            case "key":
                // An unknown key name makes Enum.Parse throw, which Main reports as a failed
                // command.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame(1f / 30);
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0] + " (call, key, wait, quit)");
                break;
        }
    }

    /// <summary>
    /// Calls a public method of the first active object of that type, or a static one, as a UI
    /// button calls its handler.
    /// </summary>
    static void Call(string target, string[] args)
    {
        // The last dot splits the type from the method, so "GameManager.SetGameState" gives
        // "GameManager" and "SetGameState"; with no dot, Substring throws.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot);
        // Only the assembly holding GameManager is searched, matching the short or full type name;
        // the first match wins.
        Type type = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
        if (type == null)
        {
            Console.WriteLine("No type " + typeName);
            return;
        }
        // Overloads are told apart only by their argument count, and the first method with that
        // count is used.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Console.WriteLine("No method " + target + " taking " + args.Length + " arguments");
            return;
        }
        object instance = null;
        if (!method.IsStatic)
        {
            instance = UnityEngine.Object.FindObjectOfType(type);
            if (instance == null)
            {
                Console.WriteLine("No active " + typeName);
                return;
            }
        }
        // Each word is converted to its parameter's type, so "call GameManager.SetGameState
        // Playing" passes the enum value Playing.
        object[] values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
        object result = method.Invoke(instance, values);
        if (method.ReturnType != typeof(void))
            Console.WriteLine(target + " returned " + result);
    }

    static object Parse(string text, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, text);
        // The invariant culture makes "0.5" read as one half whatever the machine's locale is.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void PrintScreen()
    {
        Console.WriteLine("Scenes: " + string.Join(", ", Engine.LoadedScenes));
        // Only enabled Text components are printed, each shown with its object name in brackets.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            Console.WriteLine("  [" + text.name + "] " + text.text);
    }
}
