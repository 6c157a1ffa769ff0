// The host's part of Unity's editor: the three scenes built in code from the real scripts, with
// blank placeholder art (named textures, clips, materials) and plain collider sizes.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    public static void Build(string name)
    {
        if (name == "MainMenu") BuildMainMenu();
        else if (name == "ShipUpgrade") BuildShipUpgrade();
        else if (name == "Submarine") BuildSubmarine();
    }

    static Texture Tex(string name) => new Texture(name);
    static Texture[] Texs(string name, int count) => Enumerable.Range(0, count).Select(i => Tex(name + i)).ToArray();
    static AudioClip Clip(string name) => new AudioClip(name);
    static GUISkin Skin(string name) => new GUISkin { name = name };

    /// <summary>An object of the running scene.</summary>
    static GameObject Obj(string name, Vector3 position = default, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>An object outside the scene, as a prefab asset is (a child when parent is given).</summary>
    static GameObject Prefab(string name, Vector3 localPosition = default, string tag = "Untagged", Transform parent = null)
    {
        var go = Engine.Prefab(name, parent);
        go.tag = tag;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>A collider of the given size, with a renderer of the same size.</summary>
    static GameObject Body(GameObject go, float x, float y, float z)
    {
        go.AddComponent<Collider>().size = new Vector3(x, y, z);
        go.AddComponent<Renderer>().size = new Vector3(x, y, z);
        return go;
    }

    static Camera AddCamera(GameObject go)
    {
        go.AddComponent<AudioSource>();
        return go.AddComponent<Camera>();
    }
}
