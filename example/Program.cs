/*
 * Runs a scene from the command line. Main picks a builder from the single argument, builds the
 * scene, runs one frame, then reads commands line by line; Words splits each line and Run
 * dispatches it. click and call locate objects through Find, which walks the scene roots
 * depth-first. Call picks a component or static method by reflection, and Convert turns the JSON
 * arguments into its parameter types. An error in a command is printed and the loop goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays Unity's part: builds a scene, runs its frames and takes commands from standard input.
    /// </summary>
    public static class Program
    {
        static readonly Dictionary<string, Func<GameObject>> Scenes = new Dictionary<string, Func<GameObject>>
        {
            { "downpage", DownpageScene.Build }, { "game6", Game6Scene.Build }, { "game7", Game7Scene.Build },
            { "game17", Game17Scene.Build }, { "game4", Game4Scene.Build }, { "point", PointScene.Build },
            { "game42", Game42Scene.Build },
        };

        public static int Main(string[] args)
        {
            // Anything other than exactly one known scene name prints the usage, with the names
            // joined by |, and exits with 1.
            if (args.Length != 1 || !Scenes.ContainsKey(args[0]))
            {
                Console.WriteLine("usage: dotnet run --project example -- " + string.Join("|", Scenes.Keys));
                return 1;
            }
            Scenes[args[0]]();
            EngineLoop.RunFrame();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if ((line = line.Trim()).Length == 0)
                    continue;
                Console.WriteLine("> " + line);
                try
                {
                    Run(Words(line));
                }
                catch (Exception e)
                {
                    // Reflection wraps exceptions thrown inside an invoked method, so the inner
                    // message is shown when there is one. A missing word, such as click with no
                    // name, also ends up here.
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
                // One frame between commands, so that what they posted is handled.
                EngineLoop.RunFrame();
            }
            return 0;
        }

        // Words split at spaces, at most four; a name in double quotes keeps its spaces: "PlayerInfo_0 (3)".
        static string[] Words(string line)
        {
            // Quoted form: for call "PlayerInfo_0 (3)" Sit [1], w[1] is the quoted name and
            // everything after it. The name is cut out between the quotes and the rest splits into
            // at most two words, giving call, PlayerInfo_0 (3), Sit, [1].
            string[] w = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length < 2 || !w[1].StartsWith("\""))
                return line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
            // Without a closing quote, end is -1 and the Substring call below throws, which Main
            // reports as an error.
            int end = w[1].IndexOf('"', 1);
            string[] rest = w[1].Substring(end + 1).Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            return new[] { w[0], w[1].Substring(1, end - 1) }.Concat(rest).ToArray();
        }

        static void Run(string[] w)
        {
            switch (w[0])
            {
                case "click":
                    // Only a name reached through active objects can be clicked; the click invokes
                    // the button's onClick listeners directly.
                    GameObject go = Find(w[1], true);
                    if (go == null || go.GetComponent<Button>() == null)
                        Console.WriteLine("error: no active button " + w[1]);
                    else
                        go.GetComponent<Button>().onClick.Invoke();
                    break;
                case "key":
                    Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0f);
                    break;
                case "wait":
                    EngineLoop.Run(Number(w[1]));
                    break;
                case "call":
                    // With no fourth word the method is called with no arguments; when given, the
                    // fourth word must be a JSON array.
                    Call(w[1], w[2], JsonSerializer.Deserialize<JsonElement[]>(w.Length > 3 ? w[3] : "[]"));
                    break;
                case "show":
                    foreach (GameObject root in EngineLoop.SceneRoots)
                        Show(root.transform, "");
                    break;
                default:
                    Console.WriteLine("error: unknown command " + w[0]);
                    break;
            }
        }

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        // The first object, depth-first from the scene roots, named NAME (or a/b/NAME with those parents).
        static GameObject Find(string path, bool activeOnly)
        {
            string[] names = path.Split('/');
            return EngineLoop.SceneRoots.Select(r => Find(r.transform, names, activeOnly)).FirstOrDefault(g => g != null);
        }

        static GameObject Find(Transform tf, string[] names, bool activeOnly)
        {
            // With activeOnly set, an inactive object stops the search below it, so a match needs
            // every object on the way down to be active.
            if (activeOnly && !tf.gameObject.activeSelf)
                return null;
            Transform up = tf;
            int i = names.Length - 1;
            // Matches the names from the last one upward through the object's parents; i drops
            // below 0 only when the whole path matched. For example, seat2/mTalk matches an mTalk
            // whose parent is seat2, but not one under seat3.
            for (; i >= 0 && up != null && up.name == names[i]; i--)
                up = up.parent;
            // Children are searched in order, and only when this object is not itself a match.
            for (int c = 0; i >= 0 && c < tf.childCount; c++)
            {
                GameObject found = Find(tf.GetChild(c), names, activeOnly);
                if (found != null)
                    return found;
            }
            return i < 0 ? tf.gameObject : null;
        }

        // Calls METHOD of a component on the object NAME, or the static one of the type NAME.
        static void Call(string name, string methodName, JsonElement[] args)
        {
            GameObject go = Find(name, false);
            // Nested type names match with dots, because the '+' in FullName is replaced.
            Type type = typeof(UIWhirlScp).Assembly.GetTypes().FirstOrDefault(t => t.FullName.Replace('+', '.') == name);
            if (go == null && type == null)
            {
                Console.WriteLine("error: no object or type " + name);
                return;
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            // An object found by name takes precedence, and the type found by name is then unused.
            // Without an object, a single null target stands for the type's static methods. Only
            // public or internal methods qualify, and instance methods need a component.
            var candidates = (go != null ? go.GetComponents<Component>() : new Component[] { null })
                .SelectMany(c => (c == null ? type : c.GetType()).GetMethods(flags), (c, m) => (target: c, method: m))
                .Where(x => x.method.Name == methodName && (x.method.IsPublic || x.method.IsAssembly) && (x.target != null || x.method.IsStatic));
            // Overloads are tried in reflection order; the first whose parameters accept the
            // arguments is invoked, and that ends the search.
            foreach (var (target, method) in candidates)
            {
                object[] values;
                if (!Convert(method.GetParameters(), args, out values))
                    continue;
                object result = method.Invoke(target, values);
                // A coroutine runs on its component, as the game root would start it.
                if (method.ReturnType == typeof(IEnumerator) && target is MonoBehaviour)
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                else if (method.ReturnType != typeof(void))
                    Console.WriteLine(result == null ? "null" : result is UnityEngine.Object o ? o.name : result.ToString());
                return;
            }
            Console.WriteLine("error: no " + methodName + " on " + name + " takes " + JsonSerializer.Serialize(args));
        }

        // JSON arguments as the parameter types: enums by name, objects and components by object name.
        static bool Convert(ParameterInfo[] parameters, JsonElement[] args, out object[] values)
        {
            // Fields are included and enums are read by name, so a struct with public fields and
            // an enum given as a string both deserialize.
            var options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
            values = new object[args.Length];
            for (int i = 0; i < args.Length && parameters.Length == args.Length; i++)
            {
                Type t = parameters[i].ParameterType;
                try
                {
                    // An object argument names its type: {"Game7.PayoutData": {...}}.
                    if (t == typeof(object) && args[i].ValueKind == JsonValueKind.Object)
                    {
                        // Only the first property is read; its name is looked up as a full type
                        // name in the same assembly that Call uses.
                        JsonProperty typed = args[i].EnumerateObject().First();
                        values[i] = JsonSerializer.Deserialize(typed.Value.GetRawText(), typeof(UIWhirlScp).Assembly.GetType(typed.Name), options);
                    }
                    else if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()))
                    {
                        JsonElement[] names = args[i].EnumerateArray().ToArray();
                        Array items = Array.CreateInstance(t.GetElementType(), names.Length);
                        for (int n = 0; n < names.Length; n++)
                            items.SetValue(Find(names[n].GetString(), false).GetComponent(t.GetElementType()), n);
                        values[i] = items;
                    }
                    else if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
                        values[i] = JsonSerializer.Deserialize(args[i].GetRawText(), t, options);
                    else if (Find(args[i].GetString(), false) is GameObject go)
                        values[i] = t == typeof(GameObject) ? (object)go : go.GetComponent(t);
                }
                catch (Exception)
                {
                }
                // A conversion that threw or produced null rejects this method, unless the JSON
                // itself was null, in which case null is passed through.
                if (values[i] == null && args[i].ValueKind != JsonValueKind.Null)
                    return false;
            }
            return parameters.Length == args.Length;
        }

        // An active object and its active children: names, texts, sprites, slider values.
        static void Show(Transform tf, string indent)
        {
            if (!tf.gameObject.activeSelf)
                return;
            // Each depth adds two spaces before the name. An enabled Text adds its text in quotes,
            // an enabled Image adds its sprite name or [no sprite], and a Slider adds value=.
            string line = indent + tf.name;
            Text text = tf.GetComponent<Text>();
            if (text != null && text.enabled)
                line += " \"" + text.text + "\"";
            Image image = tf.GetComponent<Image>();
            if (image != null && image.enabled)
                line += " [" + (image.sprite == null ? "no sprite" : image.sprite.name) + "]";
            Slider slider = tf.GetComponent<Slider>();
            if (slider != null)
                line += " value=" + slider.value.ToString(CultureInfo.InvariantCulture);
            Console.WriteLine(line);
            for (int c = 0; c < tf.childCount; c++)
                Show(tf.GetChild(c), indent + "  ");
        }
    }
}
