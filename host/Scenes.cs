// The scene table: for each scene the objects, their components and tags, which start
// inactive, and what each prefab carries. Fields the table does not name are filled plainly: a
// public field of a UnityEngine object type left null gets a child object named after the field
// carrying that type (its own fields filled the same way), arrays one per element, sprites blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Set by each build. obj with a null parent uses it, so objects must be made during a build.
    /// </summary>
    static Transform canvas;
    // "type.field" of fields the game sets itself while it runs (a scene leaves them empty): fill skips them
    public static HashSet<string> unfilled = new HashSet<string>();

    public static void build(string scene)
    {
        GameObject root = new GameObject("Canvas");
        root.AddComponent<Canvas>();
        canvas = root.transform;
        switch (scene)
        {
            case "mainMenu": mainMenu(); break;
            case "gameStart": gameStart(); break;
            case "gameEnd": gameEnd(); break;
            case "gameLevel": gameLevel(); break;
            case "Battlefield": Battlefield(); break;
            case "AllCardShow": AllCardShow(); break;
            // An unknown scene throws after the Canvas has been made.
            default: throw new ArgumentException("no scene " + scene);
        }
        // true includes inactive objects. The list is copied because fill adds children.
        foreach (GameObject go in canvas.gameObject.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList()) fill(go);
    }

    // an object under parent (the Canvas if null) carrying the given components
    public static GameObject obj(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent ?? canvas);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    // a component on its own object under the Canvas, named after its type
    public static T add<T>(Transform parent = null) where T : Component
    {
        return obj(typeof(T).Name, parent, typeof(T)).GetComponent<T>();
    }

    // a prefab: not in the scene, only instantiated; its fields are filled inside it
    public static GameObject prefab(string name, params Type[] types)
    {
        // The flag is reset to false rather than restored, so prefab must not be called while a
        // caller has it on. finally resets it even when fill throws.
        Engine.buildingAssets = true;
        try
        {
            GameObject go = new GameObject(name);
            foreach (Type t in types) go.AddComponent(t);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) fill(t.gameObject);
            return go;
        }
        finally { Engine.buildingAssets = false; }
    }

    // a toggle under parent (off), wired as the scene wires it: every change calls changed with the new value
    public static Toggle toggle(string name, Transform parent, Action<bool> changed)
    {
        Toggle t = obj(name, parent, typeof(Toggle)).GetComponent<Toggle>();
        t.onValueChanged += changed;
        return t;
    }

    // a tab: a toggle of the group (under it) that starts its method when it turns on
    public static Toggle tab(string name, ToggleGroup group, Action turnedOn)
    {
        // Fires only on true, so a tab turned off by its group calls nothing.
        Toggle t = toggle(name, group.transform, on => { if (on) turnedOn(); });
        t.group = group;
        return t;
    }

    // the scene's music; its music and sound toggles (on, as made) start changeMusic and changeVoice
    static void music(int musicType)
    {
        musicControl m = add<musicControl>();
        m.musicType = musicType;
        // fill makes mt and vt. Turning them on before wiring them keeps changeMusic and
        // changeVoice from running during the build.
        fill(m.gameObject);
        m.mt.isOn = m.vt.isOn = true;
        m.mt.onValueChanged += on => m.changeMusic();
        m.vt.onValueChanged += on => m.changeVoice();
    }

    public static List<Sprite> sprites(int count)
    {
        List<Sprite> list = new List<Sprite>();
        // Numbered names tell the blank sprites apart, for example sprite0 to sprite2.
        for (int i = 0; i < count; i++) list.Add(new Sprite { name = "sprite" + i });
        return list;
    }

    public static void fill(GameObject go)
    {
        foreach (Component c in go.components.ToList())
        {
            // Only game components are filled. Unity's own, such as Toggle and Text, are left as
            // made.
            if (c.GetType().Assembly != typeof(mainMenuControl).Assembly) continue;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetCustomAttribute<HideInInspector>() != null || unfilled.Contains(c.GetType().Name + "." + f.Name)) continue;
                object v = f.GetValue(c);
                // An array is filled only if it already exists, is one-dimensional and holds
                // UnityEngine objects. A null array stays null. Elements are named after the field
                // plus their index, for example itemList0.
                if (f.FieldType.IsArray && v is Array a && a.Rank == 1 && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
                {
                    for (int i = 0; i < a.Length; i++)
                        if ((UnityEngine.Object)a.GetValue(i) == null) a.SetValue(make(f.FieldType.GetElementType(), f.Name + i, go), i);
                }
                else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && (UnityEngine.Object)v == null)
                    f.SetValue(c, make(f.FieldType, f.Name, go));
            }
        }
    }

    static UnityEngine.Object make(Type type, string name, GameObject parent)
    {
        // Sprites and clips are made as loose objects, not children.
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        if (type == typeof(GameObject)) return child;
        // A Transform field gets the child's own transform instead of a new component.
        if (type == typeof(Transform) || type == typeof(RectTransform)) return child.transform;
        Component c = child.AddComponent(type);
        if (c is AudioSource audio) audio.clip = new AudioClip { name = name };
        // The child's fields are filled the same way, one level down.
        fill(child);
        return c;
    }

    static void mainMenu()
    {
        mainMenuControl m = add<mainMenuControl>();
        // Set before fill, so the three sprites stay. fill then makes the panels hidden below.
        m.pImage = sprites(3).ToArray();
        fill(m.gameObject);
        m.newGamePanel.SetActive(false);
        m.settingPanel.SetActive(false);
        music(1);
    }

    static void gameStart()
    {
        gameStart g = add<gameStart>();
        // A List is not an array, so fill leaves it and it is set here.
        g.jojoList = sprites(3);
    }

    static void gameEnd()
    {
        gameEnd g = add<gameEnd>();
        g.jojoList = sprites(3);
    }
}
