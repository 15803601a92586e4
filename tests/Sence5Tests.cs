// Level 5 "Sence5" (the mecha), the transition "Sence6_1" and level 6 "Sence6" (the nails).
using System.Linq;
using UnityEngine;
using Xunit;

public class Sence5Tests
{
    // a screen point that the camera sees at the given world point (distance 10)
    static void ClickAt(float x, float y)
    {
        // The camera sits at z = -10, so a world point at z = 0 is 10 units in front of it.
        var p = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        Scenes.Click(p.x, p.y);
    }

    [Fact]
    public void The_crane_takes_the_track_away_then_sets_each_part_where_clicked_and_the_parts_in_place_grade_level_5()
    {
        Scenes.Level("Sence5");
        var c6 = Scenes.Speaker<Sence5_C6>("C6", "Player", 2);
        var cam = Scenes.MainCamera();
        cam.gameObject.Add<AudioSource>();
        var level = cam.gameObject.Add<Sence5>();
        var crane = Scenes.Obj("diaobi", x: -2, y: 3.5f);
        crane.Sprite("diaobi");
        // The telescoping arm is 0.1 by 1, and the hook hangs below it at y = 2.5.
        Scenes.Obj("diaobishensuogan", crane.transform, -2, 3.5f).Sprite("diaobishensuogan", 0.1f, 1);
        Scenes.Obj("diaogou", crane.transform, -2, 2.5f).Sprite("diaogou");
        var track = Scenes.Obj("lvdai", x: 0, y: 0.5f);
        level.zhijia = Scenes.Obj("zhijia");
        // the seven parts and where each sits in place (the middle of its place in Sence5.pingfen)
        var places = new (string name, float x, float y)[]
        {
            ("qiantui", -0.75f, 0.935f), ("houtui", -0.5f, 0.935f), ("houshou", -0.45f, 1.06f), ("qianshou", -0.85f, 0.96f),
            ("dun", -0.95f, 0.96f), ("houerduo", -0.85f, 1.22f), ("qianerduo", -0.6f, 1.22f),
        };
        // Seven prefabs tagged zujian, kinematic and with trigger colliders; the level hands them
        // to the crane in array order, as the clone names show.
        level.zujian = places.Select(p =>
        {
            var g = Host.Prefab(p.name);
            g.tag = "zujian";
            g.Sprite(p.name, 0.1f, 0.1f);
            g.Add<AudioSource>();
            g.Add<Rigidbody2D>().isKinematic = true;
            g.Add<BoxCollider2D>().isTrigger = true;
            g.Add<Zujian>();
            return g;
        }).ToArray();

        Scenes.Until(() => c6.duihua, 3);
        for (int page = 0; page < 4; page++) Scenes.Click();
        // Part 1 begins once the track has been taken away and the frame has risen.
        Scenes.Until(() => level.part == 1, 30);
        // A destroyed object compares equal to null.
        Assert.True(track == null);
        Assert.True(level.zhijia.transform.position.y >= 0.6f);
        for (int i = 0; i < 7; i++)
        {
            Scenes.Until(() => level.zuzhuangReady, 30);
            var part = level.mWUTI;
            Assert.Equal(places[i].name + "(Clone)", part.name);
            var hook = level.diaogou.transform.position;
            // 0.2 left of the hook and 1 below it: the click is ignored, and assembly does not
            // start.
            ClickAt(hook.x - 0.2f, hook.y - 1); // left of the hook: ignored
            Assert.True(level.zuzhuangReady && !level.kaishizuzhuang);
            // The first five go to their places. The sixth goes to (-0.3, 0.5) and the seventh to
            // (-0.3, -0.5), so five are in place, the score checked below.
            var (x, y) = i < 5 ? (places[i].x, places[i].y) : (-0.3f, i == 5 ? 0.5f : -0.5f); // the last two out of place, the last low
            ClickAt(x, y);
            Assert.True(level.kaishizuzhuang);
            // Once released from the hook, the part rests within 0.02 of the clicked point.
            Scenes.Until(() => part.transform.parent == null, 30);
            Assert.Equal(x, part.transform.position.x, 0.02f);
            Assert.Equal(y, part.transform.position.y, 0.02f);
        }
        Scenes.Until(() => Application.loadedLevelName == "pingfen", 30);
        // Five of the seven parts in place still grades A.
        Assert.Equal(5, Sence5.fenshu);
        Assert.Equal("A", MUBU.pingjia);
        Assert.Equal(1, PlayerPrefs.GetInt("Sence6State"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_hammer_sounds_on_its_frame_in_the_intro_then_level_6_loads()
    {
        Scenes.Open("Sence6_1");
        Host.Scene("Sence6", () => { });
        Scenes.Mubu();
        Scenes.Ui();
        var c5 = Scenes.Obj("C5", tag: "Player");
        var looks = c5.Sprite("dingding_0");
        var audio = c5.Add<AudioSource>();
        var intro = Scenes.MainCamera().gameObject.Add<Sence6_1>();
        intro.chuizi = new AudioClip("chuizi");
        // With the sprite on dingding_0 for five frames, no sound plays.
        Scenes.Frames(5);
        Assert.Null(audio.lastOneShot);
        c5.Sprite("dingding_2"); // the hammer's frame
        // One frame with the hammer's sprite plays chuizi as a one-shot on her AudioSource.
        Host.Frame();
        Assert.Same(intro.chuizi, audio.lastOneShot);
        Scenes.Until(() => Application.loadedLevelName == "Sence6", 10);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Clicks_drive_the_nail_nearest_her_head_or_hurt_her_hand_or_dent_the_board_and_level_6_grades_the_mistakes()
    {
        Scenes.Level("Sence6");
        var c5 = Scenes.Speaker<Sence6_C5>("C5", "Player", -4.35f);
        // Her head sits 0.5 above her and starts on face2; a hurt hand turns it to face1.
        var head = Scenes.Obj("head", c5.transform, -4.35f, 0.5f).Sprite("face2");
        var hand = Scenes.Obj("youshou", c5.transform, -4.6f, 0);
        var cam = Scenes.MainCamera(-4.35f, 0);
        cam.gameObject.Add<AudioSource>();
        // This camera script follows C5 as she moves from nail to nail.
        cam.gameObject.Add<cam>().C5 = c5.gameObject;
        var level = cam.gameObject.Add<Sence6>();
        level.C5 = c5.gameObject;
        level.youshou = hand;
        level.face1 = new Sprite("face1", new Vector2(1, 1));
        level.face2 = head.sprite;
        level.shenzhishoubi = Scenes.Obj("shenzhishoubi");
        level.shenzhishoubi.Sprite("shenzhishoubi");
        level.wanquanshoubi = Host.Prefab("wanquanshoubi");
        level.wanquanshoubi.Add<Animator>();
        level.wanquanshoubi.Sprite("wanquanshoubi");
        level.shang = Host.Prefab("shang");
        level.keng = Host.Prefab("keng");
        // three nails, each a little farther from her head once she has moved on to it than the last was
        var nails = new[] { -4.40f, -4.62f, -4.84f }.Select(x =>
        {
            // Each nail has a cap at 0.2, a 0.05 by 0.4 shaft at -0.2 and a point 0.15 to its
            // right.
            var nail = Scenes.Obj("dingzi", x: x, tag: "dingzi");
            nail.Add<BoxCollider2D>().size = new Vector2(0.1f, 0.4f);
            Scenes.Obj("dingmao", nail.transform, x, 0.2f);
            Scenes.Obj("dingshen", nail.transform, x, -0.2f).Sprite("dingshen", 0.05f, 0.4f);
            Scenes.Obj("nullpos", nail.transform, x + 0.15f, 0);
            return nail;
        }).ToArray();
        // The shaft whose height the hits reduce.
        Transform Shaft(GameObject nail) => nail.transform.FindChild("dingshen");
        // The next click waits until the arm animation's clone is gone, for up to 2 seconds.
        void WaitArm() => Scenes.Until(() => GameObject.Find("wanquanshoubi(Clone)") == null, 2);

        Scenes.Until(() => c5.duihua, 3);
        for (int page = 0; page < 3; page++) Scenes.Click();
        Scenes.Until(() => level.ui.start, 1);
        // 0.1 left of the first nail hits her hand: one mistake.
        ClickAt(nails[0].transform.position.x - 0.1f, 0); // left of the nail: her hand
        Assert.Equal(1, level.shiwu);
        Scenes.Frames(5);
        Assert.Same(level.face1, head.sprite);
        WaitArm();
        ClickAt(nails[0].transform.position.x + 0.1f, 0); // right of it: the board
        WaitArm();
        ClickAt(nails[0].transform.position.x + 0.1f, 0);
        // The clicks right of the nail, with the hand hit, leave two mistakes and a single dent
        // clone.
        Assert.Equal(2, level.shiwu);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "keng(Clone)");
        foreach (var nail in nails)
        {
            // The level has to move on to this nail's shaft before it is hit.
            Scenes.Until(() => level.dingshen == Shaft(nail).gameObject, 5);
            for (int hit = 1; Shaft(nail).localScale.y >= 0.2f; hit++)
            {
                WaitArm();
                ClickAt(nail.transform.position.x, 0);
                // Each hit shrinks the shaft's y scale by 0.2: after hit n it is 1 - 0.2n, e.g.
                // 0.6 after two hits.
                Assert.Equal(1 - 0.2f * hit, Shaft(nail).localScale.y, 0.001f);
            }
        }
        Scenes.Until(() => Application.loadedLevelName == "pingfen", 5);
        // By the end she has moved left to at least -4.73, past the second nail at -4.62.
        Assert.True(c5.transform.position.x <= -4.73f);
        Assert.Equal(2, level.shiwu);
        Assert.Equal("A", MUBU.pingjia);
        Assert.Equal(1, PlayerPrefs.GetInt("Sence7State"));
        Assert.Empty(Host.Errors);
    }
}
