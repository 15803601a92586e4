// Level 1 "Sence1", the bridge.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Sence1Tests
{
    /// <summary>
    /// Creates the named prefab through the host, then applies each part to it in argument order,
    /// so a later part sees the components an earlier one added; with no parts the bare prefab
    /// comes back.
    /// </summary>
    static GameObject Prefab(string name, params Action<GameObject>[] parts)
    {
        var g = Host.Prefab(name);
        foreach (var part in parts) part(g);
        return g;
    }

    /// <summary>
    /// The box is w by h and shifted ox along its local x. For the bar, 1.23 long with offset 0.615
    /// (half of 1.23), the box runs from the pivot out to one end rather than being centred on it.
    /// </summary>
    static Action<GameObject> Box(float w, float h, float ox = 0, bool trigger = false) => g =>
    {
        var box = g.Add<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.offset = new Vector2(ox, 0);
        box.isTrigger = trigger;
    };

    static Action<GameObject> Looks(string sprite) => g => { g.Sprite(sprite, 10, 4); g.Add<Animator>(); g.Add<AudioSource>(); };

    [Fact]
    public void Planks_laid_across_each_gap_lead_the_witch_to_the_road_and_grade_the_level()
    {
        var ui = Scenes.Level("Sence1");
        var ground = Prefab("dimian", Box(1, 1), g => g.tag = "dimian", g => g.Sprite("dimian"));
        var bar = Prefab("bar", Box(1.23f, 0.2f, 0.615f, trigger: true));
        // Euler(0, 0, 90) turns local x onto world y, so the bar's 1.23-long box starts out
        // standing upright from its pivot.
        bar.transform.rotation = Quaternion.Euler(0, 0, 90);
        var ex = Prefab("EX", Looks("mofatexiao_0"), g => g.Add<EX>());
        var ex2 = Prefab("EX2", g => g.Add<Animator>(), g => g.Add<EX2>());

        var canvas = ui.gameObject.Add<Canvas>();
        // A floor 100 wide at y = -3, far below the witch's start at y = 0.5; a fall onto it
        // leaves her below -1, which is what the short-plank check asserts.
        Scenes.Obj("Cube", y: -3).Add<BoxCollider2D>().size = new Vector2(100, 1);
        var cam = Scenes.MainCamera(-11, 1);
        var dimian = cam.gameObject.Add<dimianshengcheng>();
        dimian.dimian = ground;
        // Four grounds to cross; the last plank is laid only after this count has reached -2.
        dimian.guankashuliang = 4;
        dimian.UI = canvas;
        cam.gameObject.Add<camera>();
        var bg = Scenes.Obj("beijing").Add<beijing>();
        bg.qianshu = Prefab("qianshu", g => g.Sprite("qianshu", 10, 4));
        bg.houshu = Prefab("houshu", g => g.Sprite("houshu", 10, 4));
        bg.shifougundong = true;
        Scenes.Obj("dixia").Add<dixia>();

        // She starts at (-11.5, 0.5) and is tagged Player; Frame's fall check casts 0.55 below
        // this position.
        var witch = Scenes.Speaker<Witch>("Witch", "Player", -11.5f, 0.5f);
        var body = witch.gameObject.Add<Rigidbody2D>();
        witch.gameObject.Add<CircleCollider2D>().radius = 0.3f;
        witch.bar = bar;
        witch.mUI = canvas;
        witch.zhuandongsudu = 90;
        var sister = Scenes.Speaker<WitchS>("WitchS", x: -12, y: 1.5f);
        sister.EX = ex;
        sister.EX2 = ex2;
        sister.dimian = ground;
        sister.gaoshipai = Prefab("gaoshipai", g => g.Sprite("gaoshipai"));
        sister.UI = canvas;
        var sisterAni = sister.GetComponent<Animator>();
        var sisterSprite = sister.GetComponent<SpriteRenderer>();

        // one frame, with what the animation clips and gravity would do
        void Frame()
        {
            Host.Frame();
            if (sisterAni.trigger == "SCDM")
            {
                // Cleared so the trigger starts the ground-making state only once rather than on
                // every following frame.
                sisterAni.trigger = null;
                sisterAni.Play("WitchS_shengchengdimian");
                sisterSprite.sprite = new Sprite("C10_Final_ATTACK_5", new Vector2(1, 1));
            }
            if (sisterAni.GetCurrentAnimatorStateInfo(0).IsName("WitchS_BigAttack"))
                sisterSprite.sprite = new Sprite("FINAL_C10_shifa_8", new Vector2(1, 1));
            // Every spawned EX clone is set to the effect's ninth frame on each frame, not only on
            // the frame it appears.
            foreach (var e in GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "EX(Clone)"))
                e.GetComponent<SpriteRenderer>().sprite = new Sprite("mofatexiao_9", new Vector2(1, 1));
            // She falls only if her body is not kinematic, she has no parent (she is parented to
            // her sister while carried) and nothing lies within 0.55 below. She then drops 4 units
            // per second of Time.deltaTime, about 0.067 at 1/60 s.
            if (!body.isKinematic && witch.transform.parent == null && !Physics2D.Raycast(witch.transform.position, -Vector3.up, 0.55f))
                witch.transform.position += new Vector3(0, -4 * Time.deltaTime, 0);
        }
        // Capped at 20 seconds, that is 1200 calls of this Frame.
        void Until(Func<bool> done) => Scenes.Until(done, 20, Frame);
        // A click that runs this Frame on both the press and the release, so the clip and fall
        // steps keep going while clicking.
        void Click(float x = 100, float y = 100)
        {
            Host.Pointer(x, y);
            Host.Button(0, true);
            Frame();
            Host.Button(0, false);
            Frame();
        }
        // holds until the plank, once laid, reaches the given share of the way to the next ground's middle
        void Lay(float share)
        {
            Host.Pointer(100, 100);
            Host.Button(0, true);
            Frame();
            // Reading witch.mbar needs the plank to exist after the first pressed frame. The hold
            // assumes the plank grows 1.23 units per second: a reach of 2.46 at share 1 gives 120
            // frames, and at share 0.5 gives 60.
            float reach = (dimian.lastdimian.transform.position.x - witch.mbar.transform.position.x) * share;
            int frames = (int)Math.Round(reach / 1.23f * 60);
            // Starts at 1 because the press frame above already counts as one held frame.
            for (int i = 1; i < frames; i++) Frame();
            Host.Button(0, false);
            Frame();
        }

        Until(() => witch.duihua);
        for (int page = 0; page < 3; page++)
        {
            Assert.Equal(yuyan.witch[page], Scenes.BubbleText(witch));
            Click();
        }
        Until(() => witch.shengchengshuliang == 1);
        // The button sits at Screen.width - 40 and Screen.height - 40, so this point lies 10
        // pixels right of and above it.
        Click(Screen.width - 30, Screen.height - 30); // the pause button's corner
        ui.menu();
        Click();
        ui.menu();
        // Neither the corner click nor the click between the two menu calls may have started a
        // plank.
        Assert.True(witch.mbar == null && witch.shengchengshuliang == 1);

        // a plank to the middle of the next ground: she walks over it, it scores
        Lay(1);
        Until(() => witch.yidong);
        Until(() => witch.mbar == null);
        Assert.Equal(1, dimian.A);

        // a short plank: she falls, her sister catches her and sets her on the next ground
        Until(() => witch.shengchengshuliang == 1);
        // Taken before laying, because the check after her rescue compares her x with this ground,
        // not with a later one.
        var next = dimian.lastdimian.transform.position;
        Lay(0.5f);
        Until(() => witch.helped);
        Assert.True(witch.transform.position.y < -1);
        Until(() => witch.transform.parent == sister.transform);
        Until(() => !witch.helped);
        Assert.Equal(next.x, witch.transform.position.x, 0.2f);
        // Still 1: the short plank did not add to the score.
        Assert.Equal(1, dimian.A);

        // two more good planks, the last to the road that forms after the last ground
        Until(() => witch.shengchengshuliang == 1);
        Lay(1);
        Until(() => witch.mbar == null);
        Until(() => witch.shengchengshuliang == 1 && dimian.guankashuliang == -2);
        // Counts the last ground and every ground piece to the right of it; 21 of them means the
        // road has formed.
        Assert.Equal(21, GameObject.FindGameObjectsWithTag("dimian").Count(g => g.transform.position.x >= dimian.lastdimian.transform.position.x));
        Lay(1);
        Until(() => Application.loadedLevelName == "pingfen");
        Assert.Equal(3, dimian.A);
        Assert.Equal("A", MUBU.pingjia);
        Assert.Equal("Sence1", MUBU.pingjiaguankamingcheng);
        Assert.Equal(2, PlayerPrefs.GetInt("Sence1State"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sence2State"));
        Assert.Empty(Host.Errors);
    }
}
