// The console host: does the engine's part for the game's scripts on the stand-in in stubs/. It builds
// the scenes (Scenes), runs the frames and takes the player's commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start("Splash");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line);
    }

    public static void Start(string scene)
    {
        Engine.Reset(Scenes.Build);
        Engine.Load(scene);
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        try
        {
            if (command == "wait" && words.Length == 2)
                for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); i > 0; i--)
                    Engine.Frame();
            else if (command == "click" && words.Length == 2)
            {
                GameObject button = Engine.objects.FirstOrDefault(o => o.name == words[1] && o.activeInHierarchy && o.GetComponent<Button>() && o.GetComponent<Button>().interactable);
                if (button)
                    button.GetComponent<Button>().onClick.Invoke();
                else
                    Console.WriteLine("no button " + words[1] + " to press");
            }
            else if (command == "move" && (words.Length == 3 || words.Length == 5))
            {
                Transform moved = Shown(words[1]).transform;
                moved.position = words.Length == 3 ? Shown(words[2]).transform.position : new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                Console.WriteLine(words[1] + " at " + moved.position);
            }
            else if (command == "send" && (words.Length == 3 || words.Length == 4))
            {
                object value = words.Length == 3 ? null : (object)GameObject.Find(words[3]) ?? (int.TryParse(words[3], out int number) ? (object)number : words[3]);
                Shown(words[1]).SendMessage(words[2], value);
            }
            else if (command == "show")
                Show();
            else if (command != null)
                Console.WriteLine("unknown command: " + line.Trim());
        }
        catch (Exception e)
        {
            Console.WriteLine((e.InnerException ?? e).Message);
        }
    }

    // An object shown now by name, or the one carrying that tag (the player after a change of clothes).
    static GameObject Shown(string name)
    {
        GameObject shown = GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);
        return shown ? shown : throw new ArgumentException(name + " is not shown");
    }

    static void Show(Transform t = null, int depth = 0, bool ui = false)
    {
        foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == t && o.activeInHierarchy))
        {
            string line = new string(' ', 2 * depth) + o.name;
            if (o.GetComponent<Text>())
                line += " \"" + o.GetComponent<Text>().text + "\"";
            if (o.GetComponent<Image>())
                line += (o.GetComponent<Image>().enabled ? " image " : " image off ") + o.GetComponent<Image>().alpha.ToString("0.00") + " " + o.GetComponent<Image>().sprite?.name;
            if (o.GetComponent<Button>())
                line += o.GetComponent<Button>().interactable ? " [button]" : " [button, disabled]";
            if (!ui && o.name != "Canvas")
                line += " at " + o.transform.position;
            Console.WriteLine(line.Replace("  [", " [").TrimEnd());
            Show(o.transform, depth + 1, ui || o.name == "Canvas");
        }
    }
}
