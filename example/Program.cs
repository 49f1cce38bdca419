/*
 * Does Unity's part for the game's scripts: registers the scenes with the stand-in engine, loads
 * "Menu" (or the scene named as the argument), then reads one command a line from standard input
 * until the game quits or the input ends. After each command it steps the engine past the code's
 * delays and prints the screen.
 *   Type.member... args   calls a public method, or sets a field or property, on the active
 *                         component of that type (Type#n: the n-th one; static members too)
 *   key Escape            that key is down for one frame
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using PelsaDex.MivaFen.ModalWindow;
using PelsaDex.UndercoverID;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    // Each scene: its objects, each named after its last component. The stand-in fills the rest.
    private static readonly Dictionary<string, Type[][]> sceneTable = new Dictionary<string, Type[][]>
    {
        [SceneName.menu] = new[] { new[] { typeof(MenuController) }, new[] { typeof(PanelGameSetting) }, new[] { typeof(ModalPanel) } },
        [SceneName.game] = new[] { new[] { typeof(GameController) }, new[] { typeof(ModalPanel) }, new[] { typeof(Renderer), typeof(WebCamTextureController) } },
        [SceneName.wordStore] = new[] { new[] { typeof(WordStoreController) } },
        [SceneName.tutorial] = new Type[0][],
    };

    public static void Main(string[] args)
    {
        Console.WriteLine(Start(args.Length > 0 ? args[0] : SceneName.menu));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0) Console.WriteLine(Execute(line.Trim()));
        }
    }

    public static string Start(string sceneName)
    {
        foreach (var scene in sceneTable)
            SceneManager.scenes[scene.Key] = () =>
            {
                foreach (Type[] components in scene.Value)
                {
                    var gameObject = new GameObject(components.Last().Name);
                    foreach (Type component in components) gameObject.AddComponent(component);
                }
            };
        SceneManager.LoadScene(sceneName);
        return Execute(null);
    }

    /// <summary>Runs one command, steps past the delays and returns the screen, or why it failed.</summary>
    public static string Execute(string command)
    {
        try
        {
            if (command == null) { }
            else if (command.StartsWith("key ")) Engine.Press(Enum.Parse<KeyCode>(command.Substring(4)));
            else Call(command);
            Engine.Run();
            return Screen();
        }
        catch (Exception e)
        {
            return "! " + e.Message;
        }
    }

    private static void Call(string command)
    {
        int space = command.IndexOf(' ');
        string argument = space < 0 ? null : command.Substring(space + 1);
        string[] path = (space < 0 ? command : command.Substring(0, space)).Split('.');
        string[] typeAndIndex = path[0].Split('#');
        Type type = typeof(GameController).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
            .FirstOrDefault(t => t.Name == typeAndIndex[0]) ?? throw new ArgumentException("no type " + typeAndIndex[0]);
        object target = null;
        if (path.Length < 2 || type.GetMember(path[1], BindingFlags.Public | BindingFlags.Static).Length == 0)
        {
            int index = typeAndIndex.Length > 1 ? int.Parse(typeAndIndex[1]) : 0;
            target = UnityEngine.Object.FindObjectsOfType(type).ElementAtOrDefault(index) ?? throw new ArgumentException("no active " + path[0]);
        }
        for (int i = 1; i < path.Length; i++)
        {
            Type current = target?.GetType() ?? type;
            FieldInfo field = current.GetField(path[i], Members);
            PropertyInfo property = current.GetProperty(path[i], Members);
            if (i < path.Length - 1)
            {
                target = (field != null ? field.GetValue(target) : property?.GetValue(target)) ?? throw new ArgumentException("no value at " + path[i]);
                continue;
            }
            if (field != null || property != null)
            {
                Type valueType = field?.FieldType ?? property.PropertyType;
                if (field != null) field.SetValue(target, Convert(argument, valueType)); else property.SetValue(target, Convert(argument, valueType));
                return;
            }
            string[] arguments = argument == null ? new string[0] : new[] { argument };
            MethodInfo method = current.GetMethods(Members).Where(m => m.Name == path[i])
                .FirstOrDefault(m => m.GetParameters().Length == arguments.Length)
                ?? current.GetMethods(Members).FirstOrDefault(m => m.Name == path[i] && m.GetParameters().Length > 1);
            if (method == null) throw new ArgumentException("no member " + path[i] + " taking " + arguments.Length + " argument(s)");
            if (method.GetParameters().Length > 1) arguments = argument.Split(' ');
            object[] values = method.GetParameters().Select((p, k) => Convert(arguments[k], p.ParameterType)).ToArray();
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
    }

    private static object Convert(string value, Type type)
    {
        if (value == null) throw new ArgumentException("a value is missing");
        if (type == typeof(PointerEventData)) return new PointerEventData { clickCount = int.Parse(value) };
        if (type.IsEnum) return Enum.Parse(type, value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Each active text by its object path, and each button that can't be pressed.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            Print(root, root.name, screen);
        return screen.ToString().TrimEnd();
    }

    private static void Print(GameObject gameObject, string path, StringBuilder screen)
    {
        if (!gameObject.activeInHierarchy) return;
        string text = gameObject.GetComponent<TextMeshProUGUI>()?.text ?? gameObject.GetComponent<TMP_InputField>()?.text;
        if (text != null) screen.AppendLine(path + ": " + text.Replace("\n", " / "));
        if (gameObject.GetComponent<Button>() is Button button && !button.interactable) screen.AppendLine(path + " (tidak bisa ditekan)");
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject child = gameObject.transform.GetChild(i).gameObject;
            bool repeated = Enumerable.Range(0, gameObject.transform.childCount).Count(k => gameObject.transform.GetChild(k).name == child.name) > 1;
            Print(child, path + "/" + child.name + (repeated ? "#" + i : string.Empty), screen);
        }
    }
}
