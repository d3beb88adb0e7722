// The host: a short program that does the engine's part for the start menu. It loads the start
// scene, then reads commands from standard input, one a line, turns each into the tap or callback
// that the engine would deliver and runs one frame after it.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private const string Help = "commands: click OBJECT METHOD [ARG] | toggle OBJECT | type TEXT | wait SECONDS | adnum N | reload | show [OBJECT]";

    public static void Main()
    {
        Console.WriteLine(Help);
        Launch();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>Loads the start scene and runs its first frame.</summary>
    public static void Launch()
    {
        Engine.Load(StartScene.Build);
        Engine.Step();
    }

    public static void Execute(string line)
    {
        string[] word = line.Trim().Split(' ');
        try
        {
            switch (word[0])
            {
                case "click":
                    object arg = null;
                    if (word.Length > 3) arg = int.TryParse(word[3], out int number) ? number : word[3];
                    Find(word[1]).SendMessage(word[2], arg);
                    break;
                case "toggle":
                    Tap(Find(word[1]).GetComponent<Toggle>());
                    break;
                case "type":
                    StartUI._instance.inptuField.text = line.Length > 5 ? line.Substring(5) : "";
                    break;
                case "wait":
                    Engine.Run(double.Parse(word[1], CultureInfo.InvariantCulture));
                    break;
                case "adnum":
                    AllManager.adNum = int.Parse(word[1]);
                    break;
                case "reload":
                    Engine.Unload();
                    Engine.Load(StartScene.Build);
                    break;
                case "show":
                    foreach (GameObject root in word.Length > 1 ? new[] { Find(word[1]) } : Engine.Roots.ToArray())
                        Show(root.transform, 0);
                    break;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }
        finally
        {
            Engine.Step();
        }
    }

    private static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
    }

    /// <summary>A tap on a locked item lands on its lock cover; a tap on the toggle that is on in its group changes nothing.</summary>
    private static void Tap(Toggle toggle)
    {
        if (toggle.transform.Find("Lock")?.gameObject.activeSelf == true)
            Console.WriteLine(toggle.name + " is locked");
        else if (!(toggle.isOn && toggle.group != null))
            toggle.isOn = !toggle.isOn;
    }

    /// <summary>The renderer's stand-in: the active objects, one a line, with what each shows.</summary>
    private static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        string line = new string(' ', depth * 2) + t.name;
        if (t.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
        if (t.GetComponent<InputField>() is InputField field) line += " [" + field.text + "]";
        if (t.GetComponent<Toggle>() is Toggle toggle) line += toggle.isOn ? " on" : " off";
        if (t.GetComponent<Image>() is Image image && image.color.a == 0) line += " hidden";
        if (t.localEulerAngles.z != 0) line += " turned " + t.localEulerAngles.z + "°";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
