// Stand-in for the Google Tag Manager plugin: remote config values come from a local `key=value` container file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class GoogleTagManagerPlugin : MonoBehaviour
{
    /// <summary>
    /// The container file; tests may point it at their own file, which is read on the next Get.
    /// </summary>
    public static string ContainerPath = Path.Combine(AppContext.BaseDirectory, "GTMContainer.txt");

    private static string loadedPath;
    private static Dictionary<string, string> values = new Dictionary<string, string>();

    public string GetString(string key, bool refresh)
    {
        string value;
        return Container(refresh).TryGetValue(key, out value) ? value : "";
    }

    public int GetInt(string key, bool refresh)
    {
        return Get(key, refresh, "an int", (string s, out int r) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out r));
    }

    public float GetFloat(string key, bool refresh)
    {
        return Get(key, refresh, "a float", (string s, out float r) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out r));
    }

    public bool GetBool(string key, bool refresh)
    {
        return Get<bool>(key, refresh, "a bool", bool.TryParse);
    }

    private delegate bool Parser<T>(string value, out T result);

    /// <summary>
    /// The parsed value, or the type's default with a warning when a present value does not parse.
    /// </summary>
    private T Get<T>(string key, bool refresh, string kind, Parser<T> parse)
    {
        T result;
        string value = GetString(key, refresh);
        if (!parse(value, out result) && value.Length > 0)
            Debug.LogWarning("GTM: '" + key + "' is not " + kind + ": " + value);
        return result;
    }

    /// <summary>
    /// Reads the file when ContainerPath has changed since the last read, or when asked to refresh.
    /// A missing file gives an empty container.
    /// </summary>
    private static Dictionary<string, string> Container(bool refresh)
    {
        if (!refresh && ContainerPath == loadedPath)
            return values;

        loadedPath = ContainerPath;
        values = new Dictionary<string, string>();

        if (!File.Exists(ContainerPath))
        {
            Debug.LogWarning("GTM: no container file at " + ContainerPath);
            return values;
        }

        foreach (string line in File.ReadAllLines(ContainerPath))
        {
            int eq = line.IndexOf('=');
            if (eq > 0)
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        return values;
    }
}
