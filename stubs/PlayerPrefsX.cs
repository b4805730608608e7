// Stand-in for an outside helper the scripts use (not its original code): keeps Vector3 and Quaternion
// values in PlayerPrefs, each under its own key (the scripts test and delete that key with HasKey and
// DeleteKey), as its components written out.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetVector3(string key, Vector3 v) { return SetFloats(key, v.x, v.y, v.z); }

    public static Vector3 GetVector3(string key)
    {
        var f = GetFloats(key, 3);
        return f == null ? Vector3.zero : new Vector3(f[0], f[1], f[2]);
    }

    public static bool SetQuaternion(string key, Quaternion q) { return SetFloats(key, q.x, q.y, q.z, q.w); }

    public static Quaternion GetQuaternion(string key)
    {
        var f = GetFloats(key, 4);
        return f == null ? Quaternion.identity : new Quaternion(f[0], f[1], f[2], f[3]);
    }

    static bool SetFloats(string key, params float[] f)
    {
        PlayerPrefs.SetString(key, string.Join(" ", f.Select(x => x.ToString("R", CultureInfo.InvariantCulture))));
        return true;
    }

    static float[] GetFloats(string key, int n)
    {
        var parts = PlayerPrefs.GetString(key).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return parts.Length == n ? parts.Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray() : null;
    }
}
