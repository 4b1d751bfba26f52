// Stand-in for BepInEx 5, the plugin loader (not served): only the members that the plugin calls.
using System.Reflection;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID = GUID, Name = Name, Version = Version;
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected Logging.ManualLogSource Logger { get; }
        protected Configuration.ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>()!;
            Logger = new(info.Name);
            Config = new(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info:{sourceName}] {data}");

        public void LogError(object data) => Console.WriteLine($"[Error:{sourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>(T value)
    {
        public T Value { get; set; } = value;
    }

    // Reads BepInEx's cfg form: a [Section] line, then Key = value lines.
    public class ConfigFile(string path)
    {
        private readonly string[] lines = File.Exists(path) ? File.ReadAllLines(path) : [];

        /// <summary>
        /// The description is ignored and nothing is ever written, unlike BepInEx, whose Bind adds
        /// a missing key with its default and description to the cfg file and saves it.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var current = "";
            foreach (var line in lines)
            {
                if (line.StartsWith('['))
                {
                    current = line.Trim('[', ']');
                }
                else if (current == section && line.Split('=', 2) is [var name, var value] && name.Trim() == key)
                {
                    return new((T)Convert.ChangeType(value.Trim(), typeof(T)));
                }
            }
            return new(defaultValue);
        }
    }
}
