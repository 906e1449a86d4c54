// The start: the host's part of the game. It registers the Menu and Gameplay scenes, loads Menu, then
// plays the commands typed on standard input, one a line, as the player's taps, touches and contacts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Host.Frame();
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    /// <summary>Plays one command: wait, tap, hit, touch, show or prefs.</summary>
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(w[1], w[2], w.Skip(3).ToArray());
                Host.Frame();
                break;
            case "hit":
                GameObject target = Find(w[1]), by = Find(w.Length > 2 ? w[2] : "Player");
                if (target && by)
                    Host.Collide(by, target);
                Host.Frame();
                break;
            case "touch":
                Input.touches = Enumerable.Range(0, (w.Length - 1) / 3).Select(i => new Touch
                {
                    position = new Vector2(float.Parse(w[3 * i + 1], CultureInfo.InvariantCulture), float.Parse(w[3 * i + 2], CultureInfo.InvariantCulture)),
                    phase = Enum.Parse<TouchPhase>(w[3 * i + 3])
                }).ToArray();
                break;
            case "show":
                Show(w[1]);
                break;
            case "prefs":
                foreach (var p in Host.Prefs.OrderBy(p => p.Key))
                    Console.WriteLine($"{p.Key} = {p.Value}");
                break;
            default:
                Console.WriteLine($"unknown command {w[0]}");
                break;
        }
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Find(string name)
    {
        var found = Host.Objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name);
        if (!found)
            Console.WriteLine($"no object {name}");
        return found;
    }

    // What a button, slider or screen event does: calls the public method of a component, or sets
    // its public field or property.
    static void Tap(string name, string member, string[] values)
    {
        var g = Find(name);
        if (!g)
            return;
        foreach (var c in g.GetComponents<Component>())
        {
            var type = c.GetType();
            var method = type.GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Length == values.Length);
            try
            {
                if (method != null)
                    method.Invoke(c, method.GetParameters().Select((p, i) => Value(values[i], p.ParameterType)).ToArray());
                else if (type.GetField(member) is FieldInfo field && values.Length == 1)
                    field.SetValue(c, Value(values[0], field.FieldType));
                else if (type.GetProperty(member) is PropertyInfo property && property.CanWrite && values.Length == 1)
                    property.SetValue(c, Value(values[0], property.PropertyType));
                else
                    continue;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
            return;
        }
        Console.WriteLine($"no member {member} on {name}");
    }

    // A value that names an object hands over that object, or its component of the wanted type.
    static object Value(string text, Type type)
    {
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            var g = Find(text);
            return type == typeof(GameObject) ? g : g?.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static string OnOff(bool on) => on ? "on" : "off";

    static void Show(string name)
    {
        var g = Find(name);
        if (!g)
            return;
        Console.WriteLine($"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")}, at {g.transform.position}, turned {g.transform.rotation.eulerAngles}");
        foreach (var c in g.GetComponents<Component>())
        {
            string state = c switch
            {
                Text x => $"text \"{x.text}\"",
                Image x => $"fill {x.fillAmount}",
                Slider x => $"slider {x.value}",
                Camera x => $"camera: field of view {x.fieldOfView}, far plane {x.farClipPlane}",
                Animator x => $"animator {OnOff(x.enabled)}, last trigger {x.lastTrigger}",
                AudioSource x => $"audio {OnOff(x.enabled)}",
                SpriteRenderer x => $"sprite {x.sprite?.name}, colour {x.color}",
                NavMeshAgent x => $"destination {x.destination}",
                Collider x => $"collider {OnOff(x.enabled)}",
                _ => null
            };
            if (state != null)
                Console.WriteLine("  " + state);
        }
    }
}
