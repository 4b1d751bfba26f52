// Plain stand-in for the Unity engine: only the members that the plugin and the game's stand-ins call.
using System.Reflection;

namespace UnityEngine;

public class Component
{
    public GameObject gameObject { get; internal set; } = null!;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component;

public class GameObject
{
    private readonly List<Component> components = [];

    // Calls the new component's Awake, as Unity does.
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault()!;
}
