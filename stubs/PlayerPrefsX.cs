// Stand-in for an outside helper the scripts use (not its original code): keeps Vector3 and Quaternion
// values in PlayerPrefs, one float key per component.
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetVector3(string key, Vector3 v)
    {
        PlayerPrefs.SetFloat(key + "_x", v.x);
        PlayerPrefs.SetFloat(key + "_y", v.y);
        PlayerPrefs.SetFloat(key + "_z", v.z);
        return true;
    }

    public static Vector3 GetVector3(string key)
    {
        return new Vector3(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"), PlayerPrefs.GetFloat(key + "_z"));
    }

    public static bool SetQuaternion(string key, Quaternion q)
    {
        PlayerPrefs.SetFloat(key + "_x", q.x);
        PlayerPrefs.SetFloat(key + "_y", q.y);
        PlayerPrefs.SetFloat(key + "_z", q.z);
        PlayerPrefs.SetFloat(key + "_w", q.w);
        return true;
    }

    public static Quaternion GetQuaternion(string key)
    {
        if (!PlayerPrefs.HasKey(key + "_w")) return Quaternion.identity;
        return new Quaternion(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"), PlayerPrefs.GetFloat(key + "_z"), PlayerPrefs.GetFloat(key + "_w"));
    }
}
