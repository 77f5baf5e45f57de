// Stand-in for the Unity engine, which does not run here: the console is the screen.
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public class Object
{
    /// <summary>
    /// Runs OnDestroy at once, where Unity defers destruction until the frame ends.
    /// </summary>
    public static void Destroy(Object obj)
    {
        foreach (var behaviour in MonoBehaviour.live.Where(behaviour => behaviour.gameObject == obj).ToList())
        {
            MonoBehaviour.live.Remove(behaviour);
            behaviour.Send("OnDestroy");
        }
    }

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object
{
    internal bool kept;

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        var component = new T { gameObject = this };
        MonoBehaviour.live.Add(component);
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(field => field.IsDefined(typeof(SerializeField))))
        {
            field.SetValue(component, Activator.CreateInstance(field.FieldType));
        }
        component.Send("Awake");
        return component;
    }
}

public class MonoBehaviour : Object
{
    internal static readonly List<MonoBehaviour> live = new();
    private bool started;

    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() => live.Where(behaviour => behaviour.gameObject == gameObject).OfType<T>().FirstOrDefault();

    // One frame; true when all on screen have started.
    public static bool RunFrame()
    {
        foreach (var behaviour in live.ToList().Where(live.Contains))
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            behaviour.Send("Update");
        }
        return live.All(behaviour => behaviour.started);
    }

    /// <summary>
    /// Only non-public methods are found, though Unity calls these messages whatever their access.
    /// </summary>
    internal void Send(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}
