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
        int result;
        string value = GetString(key, refresh);
        if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) && value.Length > 0)
            Debug.LogWarning("GTM: '" + key + "' is not an int: " + value);
        return result;
    }

    public float GetFloat(string key, bool refresh)
    {
        float result;
        string value = GetString(key, refresh);
        if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) && value.Length > 0)
            Debug.LogWarning("GTM: '" + key + "' is not a float: " + value);
        return result;
    }

    public bool GetBool(string key, bool refresh)
    {
        bool result;
        string value = GetString(key, refresh);
        if (!bool.TryParse(value, out result) && value.Length > 0)
            Debug.LogWarning("GTM: '" + key + "' is not a bool: " + value);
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
