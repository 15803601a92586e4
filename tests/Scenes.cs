// The tests' host part: builds the objects a scene would hold (names, tags, wiring as the scripts look them up)
// and drives frames through the stand-in's host calls.
using System;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every helper acts on the one static Host, which is why the assembly runs its tests one at a
/// time.
/// </summary>
static class Scenes
{
    // a fresh engine, the texts of a language, and the scene's name as LoadLevel would set it
    public static void Open(string scene, string language = "English")
    {
        Host.Clear();
        yuyan.neizhiyuyan = language;
        // Fills yuyan's arrays for the language, so tests can compare shown text with them.
        yuyan.huoquyuyan();
        Host.Scene(scene, () => { });
        // The scene is registered empty, so loading it only sets the level name.
        Host.Load(scene);
    }

    // a level's scene: its curtain, pause menu and tutorial (seen already), and the rating screen to load at its end
    public static UI Level(string scene)
    {
        Open(scene);
        Host.Scene("pingfen", () => { });
        // A tutorial flag of 2 marks it as seen, so it does not hold up the level.
        PlayerPrefs.SetInt(scene + "_shuoming", 2);
        Mubu();
        Tutorial(scene + "_shuoming");
        return Ui();
    }

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x and y are always world coordinates.
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    public static T Add<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();

    public static SpriteRenderer Sprite(this GameObject g, string name, float w = 1, float h = 1)
    {
        // An existing SpriteRenderer is reused, so a second call replaces the sprite rather than
        // adding a renderer.
        var r = g.GetComponent<SpriteRenderer>() ?? g.AddComponent<SpriteRenderer>();
        r.sprite = new Sprite(name, new Vector2(w, h));
        return r;
    }

    public static Camera MainCamera(float x = 0, float y = 0, float z = -10)
    {
        var g = Obj("Main Camera", tag: "MainCamera");
        g.transform.position = new Vector3(x, y, z);
        return g.AddComponent<Camera>();
    }

    // a speaking character: sprite, animator, audio, and the speech-bubble prefab
    public static T Speaker<T>(string name, string tag = "Untagged", float x = 0, float y = 0) where T : Character, new()
    {
        var g = Obj(name, x: x, y: y, tag: tag);
        g.Sprite(name + "_0");
        g.Add<Animator>();
        g.Add<AudioSource>();
        var c = g.Add<T>();
        c.duihuakuang = Bubble();
        return c;
    }

    // the speech bubble as duihuaceshi.cs builds it: a root with a child "Image" holding a child "Text"
    public static GameObject Bubble()
    {
        var root = Host.Prefab("duihuakuang");
        var image = Obj("Image", root.transform).Add<Image>();
        // The Image starts inactive; the bubble script has to show it.
        image.gameObject.SetActive(false);
        var text = Obj("Text", image.transform).Add<Text>();
        // 300 is the wrap width behind the 350-wide bubble that CoreTests expects.
        text.rectTransform.sizeDelta = new Vector2(300, 0);
        var q = root.Add<duihuaqiqiu>();
        q.qipao = image;
        q.wenben = text;
        return root;
    }

    public static string BubbleText(Character c) =>
        c.mDuihuakuang == null ? null : c.mDuihuakuang.transform.FindChild("Image").FindChild("Text").GetComponent<Text>().text;

    public static MUBU Mubu() => Obj("mubu").Add<MUBU>();

    // the pause menu: its button at the screen's top right, the panel hidden
    public static UI Ui()
    {
        var ui = Obj("UI").Add<UI>();
        // 40 pixels in from the top right corner, so a click at width−30, height−30 lands on it.
        ui.mbutton = Obj("menuButton", x: Screen.width - 40, y: Screen.height - 40).Add<Button>();
        ui.A = Obj("menuPanel");
        ui.A.SetActive(false);
        return ui;
    }

    // the tutorial: a canvas with three pictures and three texts
    public static UO Tutorial(string saveName, string name = "shuoming")
    {
        var canvas = Obj(name + "Canvas").Add<Canvas>();
        canvas.enabled = false;
        for (int i = 1; i <= 3; i++)
        {
            Obj("Image" + i, canvas.transform).Add<Image>().enabled = false;
            Obj("Text" + i, canvas.transform).Add<Text>().enabled = false;
        }
        var uo = Obj(name).Add<UO>();
        uo.A = canvas;
        uo.SaveSenceName = saveName;
        return uo;
    }

    public static void Frames(int n, float dt = 1 / 60f)
    {
        for (int i = 0; i < n; i++) Host.Frame(dt);
    }

    /// <summary>
    /// Rounds up: 1.5 s is 90 frames and 4.5 s is 270.
    /// </summary>
    public static void Seconds(float s) => Frames((int)Math.Ceiling(s * 60));

    // runs frames (the host's, or a test's own that adds what clips and gravity would do) until the condition
    // holds; fails after the given seconds
    public static void Until(Func<bool> done, float seconds = 60, Action frame = null)
    {
        // The condition is checked before each frame, so one that already holds costs no frame.
        // The wait is at most seconds × 60 frames.
        for (int i = 0; i < seconds * 60; i++)
        {
            if (done()) return;
            (frame ?? (() => Host.Frame()))();
        }
        // The condition is checked once more after the last frame.
        Xunit.Assert.True(done(), "timed out");
    }

    public static void Press(float x = 100, float y = 100)
    {
        Host.Pointer(x, y);
        Host.Button(0, true);
        Host.Frame();
    }

    public static void Release()
    {
        Host.Button(0, false);
        Host.Frame();
    }

    public static void Click(float x = 100, float y = 100)
    {
        Press(x, y);
        Release();
    }
}

