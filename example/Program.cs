// The host's part: starts the menu, then plays the commands typed one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register();
// Register fills Engine.Scenes in build order, so index 0 is MainMenu.
Player.Run("load " + Engine.Scenes[0]);
string line;
// Ends at end of input, or once Application.Quit sets Engine.Stopped.
while (!Engine.Stopped && (line = Console.ReadLine()) != null)
{
    try
    {
        Player.Run(line);
    }
    catch (Exception e)
    {
        // Missing words or bad numbers throw. A clicked method's exception arrives wrapped, so its
        // inner exception gives the message.
        Console.WriteLine("Can't do \"" + line + "\": " + (e.InnerException ?? e).Message);
    }
}

/// <summary>
/// A player at the keyboard and mouse: prefs that other screens save, scene loads, waiting,
/// button presses, keys and driving the chosen bus.
/// </summary>
public static class Player
{
    public static void Run(string line)
    {
        // A blank line gives no words, so FirstOrDefault returns null.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case null:
                return;
            case "pref":
                PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
                return;
            case "load":
                Engine.Load(word[1]);
                // Load has already sent Awake and OnEnable; this frame sends Start and Update.
                Engine.Frame();
                return;
            case "wait":
                // 50 frames of 0.02 s make a second, so "wait 1.5" runs 75 frames.
                for (int i = (int)Math.Round(double.Parse(word[1], CultureInfo.InvariantCulture) * 50); i > 0; i--) Engine.Frame();
                return;
            case "click":
                Click(word[1]);
                return;
            case "key":
                // The key is down for this one frame only; Frame clears held keys at its end.
                Input.Hold(Enum.Parse<KeyCode>(word[1]));
                Engine.Frame();
                return;
            case "drive":
                Drive(word[1]);
                return;
            case "show":
                Show();
                return;
        }
        Console.WriteLine("Unknown command: " + line);
    }

    /// <summary>Presses a button wired to Class.Method on the active object of that class.</summary>
    static void Click(string button)
    {
        // The text before the first dot names the class, and the text after the last dot names the
        // method.
        var part = button.Split('.');
        // GetMethod finds public methods only.
        var type = typeof(GameStart).Assembly.GetType(part[0]);
        var target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        var method = type?.GetMethod(part[^1]);
        if (target == null || method == null)
        {
            Console.WriteLine("No button " + button + " here.");
            return;
        }
        method.Invoke(target, null);
        Engine.Frame();
    }

    /// <summary>Drives the chosen bus straight to the named place, 0.4 m a frame.</summary>
    static void Drive(string name)
    {
        // Takes the first active BsController in object order.
        var bus = UnityEngine.Object.FindObjectOfType(typeof(BsController)) as BsController;
        // Hidden objects count too; the first with the name wins.
        var goal = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (bus == null || goal == null)
        {
            Console.WriteLine(bus == null ? "No bus here." : "No " + name + " here.");
            return;
        }
        bus.transform.LookAt(goal.transform);
        // At 0.4 m a step, a goal 10 m off takes 25 frames; MoveTowards lands exactly on the goal,
        // which ends the loop.
        while (Vector3.Distance(bus.transform.position, goal.transform.position) > 0)
        {
            // Checked before every step, as game scripts may disable the controller or freeze the
            // body mid-trip.
            if (!bus.GetComponent<RCC_CarControllerV3>().enabled || bus.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll)
            {
                Console.WriteLine("The bus can't move.");
                return;
            }
            bus.transform.position = Vector3.MoveTowards(bus.transform.position, goal.transform.position, 0.4f);
            Engine.Frame();
        }
    }

    static void Show()
    {
        Console.WriteLine($"{Engine.Scene}: time scale {Time.timeScale}, volume {AudioListener.volume}, prefs "
            + string.Join(", ", PlayerPrefs.Saved.Select(p => p.Key + " " + p.Value)));
        // Only active objects are listed, each with what Describe says of its components.
        foreach (var shown in Engine.Objects.Where(o => o.activeInHierarchy))
            Console.WriteLine($"  {shown.name} at {shown.transform.position} facing {shown.transform.forward}"
                + string.Concat(shown.GetComponents<Component>().Select(Describe)));
    }

    /// <summary>
    /// Cases are tried in order, so a disabled Text or Image only reports being off; a component
    /// matching no case, such as Transform, adds nothing.
    /// </summary>
    static string Describe(Component part) => part switch
    {
        Behaviour off when !off.enabled => ", " + part.GetType().Name + " off",
        UnityEngine.UI.Text text => ", text \"" + text.text + "\"",
        UnityEngine.UI.Image image => (", fill " + image.fillAmount + " " + image.sprite?.name).TrimEnd(),
        Animator animator when animator.state != null => ", playing " + animator.state,
        Rigidbody body => ", " + body.constraints,
        _ => ""
    };
}
