using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for a test: a fresh scene and save folder, and small builders for the
/// named objects a job finds.</summary>
public abstract class Scene : IDisposable
{
    protected readonly string dataDir;

    protected Scene()
    {
        dataDir = Path.Combine(Path.GetTempPath(), "zdtest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataDir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataDir);
        Host.Reset();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }

    /// <summary>An object by name, with the given components and an optional parent.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, params Type[] comps)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        foreach (var c in comps) g.AddComponent(c);
        return g;
    }
    protected static Text Txt(string name, GameObject parent = null) { return Obj(name, parent, typeof(Text)).GetComponent<Text>(); }
    protected static Image Img(string name, GameObject parent = null) { return Obj(name, parent, typeof(Image)).GetComponent<Image>(); }
    protected static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    /// <summary>Presses a UI button: selects it, then calls the handler.</summary>
    protected static void Press(string button, Action handler)
    {
        EventSystem.current.SetSelectedGameObject(GameObject.Find(button) ?? new GameObject(button));
        handler();
    }

    /// <summary>The audio object every scene holds, with one source per effect.</summary>
    protected static AudioEffects_Scr Audio()
    {
        var g = new GameObject("Audio_Effects");
        foreach (var f in typeof(AudioEffects_Scr).GetFields())
            if (f.FieldType == typeof(AudioSource)) g.AddComponent<AudioSource>();
        return g.AddComponent<AudioEffects_Scr>();
    }

    protected static void Frames(int n) { for (int i = 0; i < n; i++) Host.RunFrame(1f / 60f); }
}
