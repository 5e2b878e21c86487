// The host's part: loads the scene, runs its frames and reads the player's commands. The name of
// an active button clicks it (a toggle flips), `wait N` runs N seconds, `quit` ends, and so does
// the game's own exit. After each command the active objects are printed with their texts.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SchoolProject.Example;

public static class Program
{
    public static void Main(string[] _args)
    {
        Scene.Load(Array.IndexOf(_args, "--development") >= 0);
        Scene.Run(Scene.FrameTime);
        Print();
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            line = line.Trim();
            if (line.StartsWith("wait "))
            {
                Scene.Run(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
            }
            else if (Scene.Click(line))
            {
                Scene.Run(Scene.FrameTime);
            }
            else
            {
                Console.WriteLine("No active button named " + line);
                continue;
            }
            if (!Application.isQuitting)
            {
                Print();
            }
        }
    }

    private static void Print()
    {
        Console.WriteLine("----");
        foreach (GameObject root in Host.Roots)
        {
            Print(root.transform, 0);
        }
        Console.Write("> ");
    }

    private static void Print(Transform _transform, int _depth)
    {
        GameObject gameObject = _transform.gameObject;
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        string line = new string(' ', _depth * 2) + gameObject.name;
        if (gameObject.GetComponent<Toggle>() != null)
        {
            line += gameObject.GetComponent<Toggle>().isOn ? " [on]" : " [off]";
        }
        else if (gameObject.GetComponent<Button>() != null)
        {
            line += " [button]";
        }
        if (gameObject.GetComponent<TextMeshProUGUI>() != null)
        {
            line += ": " + gameObject.GetComponent<TextMeshProUGUI>().text.Replace("\n", " ");
        }
        else if (gameObject.GetComponent<Text>() != null)
        {
            line += ": " + gameObject.GetComponent<Text>().text;
        }
        if (gameObject.GetComponent<Image>() != null && gameObject.GetComponent<Image>().sprite != null)
        {
            line += " (" + gameObject.GetComponent<Image>().sprite.name + ")";
        }
        Console.WriteLine(line);
        for (int i = 0; i < _transform.childCount; i++)
        {
            Print(_transform.GetChild(i), _depth + 1);
        }
    }
}
