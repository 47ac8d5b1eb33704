// Starts the game as Unity would: loads "menu", then runs frames on typed commands, one a line:
//   frames N | joy X Y | click OBJECT METHOD [ARG] | show
// The optional argument is the PlayerPrefs file (PlayerPrefs.txt by default), saved at the end.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            PlayerPrefs.Path = args[0];
        Scenes.Register();
        Engine.Load("menu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Run(line));
        PlayerPrefs.Save();
    }

    // Runs one command and returns what it prints; a mistyped number is answered with what was wrong.
    public static string Run(string line)
    {
        try
        {
            return Command(line);
        }
        catch (Exception e) when (e is FormatException || e is OverflowException)
        {
            return e.Message + "\n";
        }
    }

    static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "frames" when words.Length == 2:
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Engine.Frame();
                return "";
            case "joy" when words.Length == 3:
                var gm = UnityEngine.Object.FindObjectOfType<GameManager>();
                if (gm == null)
                    return "no joystick in this scene\n";
                gm.SetJoy(new Vector2(Number(words[1]), Number(words[2])));
                return "";
            case "click" when words.Length >= 3:
                return Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
            case "show":
                return string.Concat(Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents()).Select(Shown));
            case null:
                return "";
            default:
                return "commands: frames N | joy X Y | click OBJECT METHOD [ARG] | show\n";
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static string Shown(Component c) => c is Behaviour b && !b.enabled ? "" : c switch
    {
        Text t => t.name + ": " + t.text + "\n",
        Image i => i.name + ": fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + ", " + i.color + "\n",
        Button p => p.name + ": interactable " + p.interactable + "\n",
        _ => "",
    };

    // What a button does: calls the public METHOD of the component that has it on OBJECT (open or
    // closed), or the object's own SetActive.
    static string Click(string name, string method, string arg)
    {
        var go = Engine.Objects.FirstOrDefault(g => g.name == name);
        if (go == null)
            return "no object " + name + "\n";
        if (method == "SetActive")
        {
            go.SetActive(arg == "true");
            return "";
        }
        foreach (var c in go.GetComponents())
        {
            var m = c.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (m != null)
            {
                var args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                m.Invoke(c, args);
                return "";
            }
        }
        return "no method " + method + " on " + name + "\n";
    }
}
