// Level 2 "Sence2" (the bar) and the transition "Sence2-3".
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Sence2Tests
{
    /// <summary>
    /// Each guest starts at (5, 0.3) with jiuliang 2; the first cup served lowers it to 1.
    /// </summary>
    static GameObject Guest(string name)
    {
        var g = Host.Prefab(name);
        g.transform.position = new Vector3(5, 0.3f, 0);
        g.Sprite("walk_1");
        g.Add<Animator>();
        g.Add<AudioSource>();
        g.Add<Rigidbody2D>();
        g.Add<BoxCollider2D>();
        g.Add<hejiuNPC>().jiuliang = 2;
        return g;
    }

    /// <summary>
    /// Four guests with two cups each make 8 cups, which grade A; adding 12 cups that no guest
    /// calls for makes 20, which grade B.
    /// </summary>
    [Theory]
    [InlineData(0, "A")]
    [InlineData(12, "B")]
    public void Guests_come_sit_call_drink_the_pushed_cups_and_fall_asleep_and_the_cups_grade_the_level(int wasted, string grade)
    {
        Scenes.Level("Sence2");
        var cam = Scenes.MainCamera(1, 0);
        cam.gameObject.Add<AudioSource>();
        var bar = cam.gameObject.Add<Sence2>();
        bar.jiutong = Scenes.Obj("jiutong");
        bar.jiutong.Add<Animator>();
        bar.jiutong.Add<AudioSource>();
        bar.C1 = Guest("C1");
        bar.C5 = Guest("C5");
        bar.C6 = Guest("C6");
        bar.C8 = Guest("C8");
        // Four chairs tagged yizi at x = 0, 0.8, 1.6 and 2.4; the first guest must take the one at
        // 0.
        var chairs = Enumerable.Range(0, 4).Select(i => Scenes.Obj("yizi" + i, x: i * 0.8f, tag: "yizi").Add<yizi>()).ToArray();

        var girl = Scenes.Speaker<CrowGirl>("CrowGirl", "Player");
        var girlBody = girl.gameObject.Add<Rigidbody2D>();
        var girlAni = girl.GetComponent<Animator>();
        // Starts her in Idle, so the songjiu check in Frame only fires once the level plays that
        // state.
        girlAni.Play("CrowGirl_Idle");
        var cupPrefab = Host.Prefab("Cup");
        cupPrefab.tag = "Cup";
        cupPrefab.Add<Animator>().Play("Cup_Move");
        var cupBox = cupPrefab.Add<BoxCollider2D>();
        cupBox.size = new Vector2(0.2f, 0.2f);
        cupBox.isTrigger = true;
        cupPrefab.Add<CUP>();
        girl.Cup = cupPrefab;

        // Every untagged object that carries hejiuNPC, which here means the spawned guests.
        hejiuNPC[] Guests() => GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<hejiuNPC>()).Where(n => n != null).ToArray();
        // one frame, with what the animation clips and the floor's friction would do
        void Frame()
        {
            Host.Frame();
            // Stops her at x = -1.08, the spot the test checks she reaches when the bar is ready.
            if (girl.transform.position.x <= -1.08f) girlBody.velocity = new Vector2(0, 0);
            if (girlAni.GetCurrentAnimatorStateInfo(0).IsName("CrowGirl_songjiu"))
            {
                // Songjiu lasts two frames: the first sets tuijiubei_3, and the next sees that
                // sprite, goes back to Idle and restores CrowGirl_0.
                bool pushing = girl.Character_Sprite.sprite.name == "tuijiubei_3";
                if (pushing) girlAni.Play("CrowGirl_Idle");
                girl.gameObject.Sprite(pushing ? "CrowGirl_0" : "tuijiubei_3");
            }
            foreach (var n in Guests())
            {
                var ani = n.GetComponent<Animator>();
                // Seated guests are held still each frame.
                if (n.Sitted) n.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                // Once the drinking clip has played through (normalizedTime of 1 or more), the
                // guest goes back to sitting.
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("Char_hejiu") && ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                    ani.Play("Char_sit");
            }
        }
        void Until(Func<bool> done, float seconds = 20) => Scenes.Until(done, seconds, Frame);
        // holds, releases, and waits until the cup has stopped
        CUP Push(float to)
        {
            // The hold time grows with the distance, 0.777 units per second past a 0.1 margin.
            // From -1.08 to 0 that is 0.98 / 0.777 ≈ 1.26 s, or 76 frames; Max keeps at least one
            // pressed frame.
            int frames = Math.Max(1, (int)Math.Round((to - girl.transform.position.x - 0.1f) / 0.777f * 60));
            int cups = girl.CupCount;
            Host.Pointer(100, 100);
            Host.Button(0, true);
            for (int i = 0; i < frames; i++) Frame();
            Host.Button(0, false);
            // Waits for the count to rise so that mCup is the cup just pushed.
            Until(() => girl.CupCount > cups);
            var cup = girl.mCup.GetComponent<CUP>();
            // A destroyed cup compares equal to null, so a cup that gets drunk also ends the wait.
            Until(() => cup == null || !cup.moveB);
            Frame();
            return cup;
        }

        Until(() => girl.duihua, 10);
        for (int page = 0; page < 4; page++) Scenes.Click();
        Until(() => bar.GameReady);
        Assert.Equal(-1.08f, girl.transform.position.x, 0.05f);
        // Pushed before any guest sits; it must still exist until the first guest calls for a
        // drink.
        var early = Push(0); // no guest calls yet: the cup waits at the first chair
        var first = Guests().Single();
        Until(() => first.Sitted);
        Assert.Same(chairs[0].gameObject, first.Targetyizi);
        Assert.True(early != null && first.jiuliang == 2);
        Until(() => first.dengjiuState);
        Frame();
        // Once the guest called, the waiting cup was used up, and the guest's jiuliang dropped
        // from 2 to 1.
        Assert.True(early == null);
        Assert.Equal(1, first.jiuliang);

        // Each pass serves the guest who is calling, else pushes one of the wasted cups, else just
        // runs a frame; 10000 passes is a hard stop.
        for (int i = 0; i < 10000 && Application.loadedLevelName == "Sence2"; i++)
        {
            // At most one guest may be walking at any time.
            Assert.True(Guests().Count(n => !n.Sitted) <= 1);
            var calling = Guests().FirstOrDefault(n => n.dengjiuState);
            if (calling != null) Push(calling.Targetyizi.transform.position.x);
            else if (wasted > 0)
            {
                wasted--;
                Push(-0.9f); // a cup no guest calls for
            }
            else Frame();
            Assert.True(girl.CupCount < 40, "too many cups");
        }
        Assert.Equal("pingfen", Application.loadedLevelName);
        Assert.Equal(grade == "A" ? 8 : 20, girl.CupCount);
        Assert.Equal(grade, MUBU.pingjia);
        Assert.Equal(grade == "A" ? 1 : 0, PlayerPrefs.GetInt("Sence3State"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_drunk_girl_walks_to_the_apartment_then_level_3_loads_through_Load()
    {
        Scenes.Open("Sence2-3");
        // The Load scene's builder adds the Loading script, which then loads the scene named in
        // Loading.SenceName.
        Host.Scene("Load", () => Scenes.Obj("Load").Add<Loading>());
        Host.Scene("Sence3", () => { });
        Scenes.Mubu();
        Scenes.Ui();
        var girl = Scenes.Speaker<C1_2_3>("C1");
        girl.gameObject.Sprite("heizuimove2gai_1"); // the walk clip's frame
        var cam = Scenes.MainCamera();
        var s = cam.gameObject.Add<Sence2_3>();
        s.C1 = girl.gameObject;
        s.gongyu = Scenes.Obj("gongyu", x: 1);
        // Up to 10 seconds, while she walks toward the apartment at x = 1.
        Scenes.Until(() => Application.loadedLevelName == "Load", 10);
        Assert.True(girl.transform.position.x > 0.5f);
        Assert.Equal("Sence3", Loading.SenceName);
        // One frame in Load is enough for it to load Sence3.
        Host.Frame();
        Assert.Equal("Sence3", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }
}
