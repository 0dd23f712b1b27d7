/*
 * Drives the loaded scene from text commands. The constructor registers the scenes, loads one and
 * runs a frame. Run splits each line, starts pending scripts before any input-like command, and
 * lets Do act. A further frame follows only when Do reports that it acted, and scene changes and
 * quitting are then printed. Bad input surfaces as a CommandException, whose message Run prints in
 * place of output.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for typed commands: input, contacts, what physics would produce and a
/// look at the scene. Each command that acts runs one frame after it.
/// </summary>
public class Shell
{
    /// <summary>
    /// Numbers parse the same on any system locale, so 0.5 is always read with a dot.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    /// <summary>
    /// Quitted is reset before loading, and one frame runs so the new scene's scripts can start
    /// before the first command.
    /// </summary>
    public Shell(string scene = "MainMenu")
    {
        Scenes.Register();
        Engine.Quitted = false;
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Runs one command line and gives what it prints.</summary>
    public string Run(string line)
    {
        var output = new StringWriter();
        // Runs of spaces collapse, and an empty or blank line returns nothing without running a
        // frame.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string scene = Engine.SceneName;
        if (words.Length == 0) return "";
        // As in the engine, scripts that became active start before the next input reaches them.
        if (new[] { "click", "type", "key", "press", "lift", "touch", "crash", "set" }.Contains(words[0])) Engine.StartPending();
        try
        {
            // Commands that run their own frames, such as wait and frames, return false so no
            // extra frame is added.
            if (Do(words, line, output)) Engine.Frame();
        }
        catch (CommandException e)
        {
            // Only CommandException is caught and printed; any other exception leaves Run.
            output.WriteLine(e.Message);
        }
        // The scene name is compared with its value before the command, so a load during the
        // command is reported once.
        if (Engine.SceneName != scene) output.WriteLine("scene " + Engine.SceneName);
        if (Engine.Quitted) output.WriteLine("quit");
        return output.ToString();
    }

    class CommandException : Exception
    {
        public CommandException(string message) : base(message) { }
    }

    /// <summary>Does the command; true when it acts, so that a frame follows.</summary>
    bool Do(string[] w, string line, TextWriter output)
    {
        // Commands are keyed by their first word and word count: "click Play 2" becomes "click/3".
        switch (w[0] + "/" + w.Length)
        {
            case "click/2":
            case "click/3":
                Click(w[1], w.Length == 3 ? Number(w[2]) : 1);
                return true;
            case "key/2":
                // The key is held for one frame, then released before the frame that Run adds.
                Input.Press(Key(w[1]));
                Engine.Frame();
                Input.Release(Key(w[1]));
                return true;
            // The key stays down across later frames until a release command.
            case "hold/2":
                Input.Press(Key(w[1]));
                return true;
            case "release/2":
                Input.Release(Key(w[1]));
                return true;
            case "press/2":
                // Calls every pointer-down handler on the object; Shown refuses hidden objects.
                foreach (IPointerDownHandler h in Shown(w[1]).GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
                return true;
            case "lift/2":
                foreach (IPointerUpHandler h in Shown(w[1]).GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
                return true;
            case "wait/2":
                // Seconds become frames by dividing by Engine.Step: with a step of 0.02, "wait 1"
                // runs 50 frames.
                Frames((int)Math.Round(Float(w[1]) / Engine.Step));
                return false;
            case "frames/2":
                Frames(Number(w[1]));
                return false;
            case "touch/3":
            case "crash/3":
                // Contacts come from the physics step, which does not run while time is frozen.
                if (Time.timeScale == 0) throw new CommandException("no contact: time is frozen");
                // Only crash passes true, so touch and crash differ only in that flag.
                if (!Engine.Touch(Find(w[1]), Find(w[2]), w[0] == "crash"))
                {
                    throw new CommandException("no contact: each needs an enabled collider on an active object");
                }
                return true;
            case "set/4":
                // For example, "set WheelFL WheelCollider.rpm 300" writes rpm on that object's
                // WheelCollider.
                Set(Find(w[1]), w[2], w[3]);
                return true;
            case "screen/3":
                Screen.width = Number(w[1]);
                Screen.height = Number(w[2]);
                return true;
            case "show/2":
                foreach (GameObject g in FindAll(w[1])) Show(g, output);
                return false;
            case "prefs/1":
                foreach (var pair in PlayerPrefs.All()) output.WriteLine(pair.Key + " = " + pair.Value);
                return false;
            case "scene/1":
                output.WriteLine("scene " + Engine.SceneName);
                // Only root objects are listed here; Tree descends through their children.
                foreach (GameObject g in Engine.Objects.Where(g => g.transform.parent == null)) Tree(g, "  ", output);
                return false;
            case "select/2":
                foreach (MonoBehaviour b in Find(w[1]).GetComponents<MonoBehaviour>()) Engine.Message(b, "OnDrawGizmosSelected");
                return false;
            case "server/2":
                if (w[1] == "drop") PhotonNetwork.Server.Drop();
                else if (w[1] == "on" || w[1] == "off") PhotonNetwork.Server.Reachable = w[1] == "on";
                else throw Usage(line);
                return true;
            case "server/4":
            case "server/5":
                // The fifth word may only be "closed", and its presence alone marks the room as
                // closed.
                if (w[1] != "room" || (w.Length == 5 && w[4] != "closed")) throw Usage(line);
                PhotonNetwork.Server.OpenRoom(w[2], Number(w[3]), w.Length == 5);
                return true;
            case "peer/2":
                if (w[1] != "join") throw Usage(line);
                if (!PhotonNetwork.Server.PeerJoin()) throw new CommandException("this client is in no room, or it is closed or full");
                return true;
            case "peer/6":
                if (w[1] == "spawn")
                {
                    output.WriteLine("view " + PhotonNetwork.Server.PeerSpawn(w[2], new Vector3(Float(w[3]), Float(w[4]), Float(w[5]))));
                    return true;
                }
                // Other peer forms fall through to the commands below, which take any number of
                // words.
                break;
        }
        if (w[0] == "type" && w.Length >= 2)
        {
            // Takes everything after the object name, spaces inside included, so "type NameField
            // Big Red" sets "Big Red". With no text, the field is cleared.
            Find(w[1]).GetComponent<InputField>().text = w.Length == 2 ? "" : line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[2];
            return true;
        }
        if (w[0] == "peer" && w.Length >= 4 && w[1] == "rpc")
        {
            // Arguments after the method name reach the RPC as strings.
            PhotonNetwork.Server.PeerRpc(Number(w[2]), w[3], w.Skip(4).ToArray<object>());
            return true;
        }
        if (w[0] == "peer" && w.Length >= 4 && w[1] == "send")
        {
            // Every value after the view number must parse as a number.
            PhotonNetwork.Server.PeerSend(Number(w[2]), w.Skip(3).Select(v => (object)Float(v)).ToArray());
            return true;
        }
        throw Usage(line);
    }

    static CommandException Usage(string line)
    {
        return new CommandException("unknown command: " + line.Trim());
    }

    static void Frames(int count)
    {
        // Stops early once the game quits, so no frames run after quitting.
        for (int i = 0; i < count && !Engine.Quitted; i++) Engine.Frame();
    }

    static int Number(string word)
    {
        if (!int.TryParse(word, NumberStyles.Integer, Invariant, out int n)) throw new CommandException("not a whole number: " + word);
        return n;
    }

    static float Float(string word)
    {
        if (!float.TryParse(word, NumberStyles.Float, Invariant, out float f)) throw new CommandException("not a number: " + word);
        return f;
    }

    static KeyCode Key(string word)
    {
        // Key names ignore case, so "space" gives KeyCode.Space.
        if (!Enum.TryParse(word, true, out KeyCode key)) throw new CommandException("no key named " + word);
        return key;
    }

    /// <summary>An object of the scene, active or not, by name or by a path such as Parent/Child.</summary>
    public static GameObject Find(string path)
    {
        // Active objects come first in FindAll, so an active match wins over a hidden one of the
        // same name.
        return FindAll(path).First();
    }

    /// <summary>Every object at the path, active ones first.</summary>
    static GameObject[] FindAll(string path)
    {
        string[] names = path.Split('/');
        // The path is matched from its end: the last name must be the object and each earlier name
        // its ancestor one more step up. Higher ancestors are free, so "Store_Menu/NotEnoughCoins"
        // needs no root. The sort is stable, so equal objects keep Engine's order.
        GameObject[] found = Engine.Objects
            .Where(g => Enumerable.Range(0, names.Length).All(i => Up(g, names.Length - 1 - i)?.name == names[i]))
            .OrderBy(g => g.activeInHierarchy ? 0 : 1).ToArray();
        if (found.Length == 0) throw new CommandException("no object named " + path);
        return found;
    }

    static GameObject Shown(string path)
    {
        GameObject g = Find(path);
        if (!g.activeInHierarchy) throw new CommandException(path + " is hidden");
        return g;
    }

    static GameObject Up(GameObject g, int steps)
    {
        Transform t = g.transform;
        // Stepping past the root gives null, so a path deeper than the object fails the name test.
        for (int i = 0; i < steps && t != null; i++) t = t.parent;
        return t?.gameObject;
    }

    /// <summary>A button's click: the public method on the n-th active script that has it.</summary>
    static void Click(string method, int n)
    {
        // Only public methods without parameters count. The number n is 1-based over matching
        // scripts, in object order and then component order.
        var scripts = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Where(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null).ToList();
        if (n < 1 || n > scripts.Count) throw new CommandException("no active script number " + n + " has " + method);
        try
        {
            scripts[n - 1].GetType().GetMethod(method, Type.EmptyTypes).Invoke(scripts[n - 1], null);
        }
        catch (TargetInvocationException e)
        {
            // Reports the script's own exception message rather than the reflection wrapper.
            throw new CommandException(method + " failed: " + e.InnerException.Message);
        }
    }

    /// <summary>What physics would produce: a component's field or property, such as a wheel's rpm.</summary>
    static void Set(GameObject g, string member, string value)
    {
        string[] parts = member.Split('.');
        // The member must be exactly Type.member; the first component whose class name matches is
        // used.
        Component c = parts.Length == 2 ? g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[0]) : null;
        if (c == null) throw new CommandException("no component " + member + " on " + g.name);
        FieldInfo field = c.GetType().GetField(parts[1]);
        PropertyInfo property = c.GetType().GetProperty(parts[1]);
        // A field is preferred; a property is used only when it can be written.
        Type type = field?.FieldType ?? (property?.CanWrite == true ? property.PropertyType : null);
        if (type == null) throw new CommandException("no member " + member + " to set");
        object parsed;
        if (type == typeof(Vector3))
        {
            // A vector is written as "1,0.5,2", each part parsed invariantly.
            float[] xyz = value.Split(',').Select(Float).ToArray();
            if (xyz.Length != 3) throw new CommandException("a vector is x,y,z");
            parsed = new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        else if (type.IsEnum)
        {
            parsed = Enum.Parse(type, value, true);
        }
        else
        {
            try
            {
                // Converts with the invariant culture, so "300" fits a float field and "true" a
                // bool.
                parsed = Convert.ChangeType(value, type, Invariant);
            }
            catch (FormatException)
            {
                throw new CommandException("not a " + type.Name + ": " + value);
            }
        }
        if (field != null) field.SetValue(c, parsed); else property.SetValue(c, parsed);
    }

    static void Show(GameObject g, TextWriter output)
    {
        output.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", tag " + g.tag
            + ", position " + g.transform.position + ", rotation " + g.transform.eulerAngles);
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Public instance fields are listed, inherited ones included, each formatted by
            // Format.
            var values = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Format(f.GetValue(c)));
            string state = c is Behaviour b && !b.enabled ? " (disabled)" : "";
            output.WriteLine("  " + c.GetType().Name + state + ": " + string.Join(", ", values));
        }
    }

    static string Format(object value)
    {
        if (value == null) return "null";
        if (value is UnityEngine.Object o) return o.name;
        // Floats keep up to three decimals, so 0.30000001 shows as 0.3; Unity objects show by
        // name, and lists are formatted item by item.
        if (value is float f) return f.ToString("0.###", Invariant);
        if (value is IList list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return value.ToString();
    }

    static void Tree(GameObject g, string indent, TextWriter output)
    {
        // Marks only objects switched off themselves, unlike Show, which reports objects hidden
        // through a parent as inactive.
        output.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)"));
        for (int i = 0; i < g.transform.childCount; i++) Tree(g.transform.GetChild(i).gameObject, indent + "  ", output);
    }
}
