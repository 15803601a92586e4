// Level 3 ("Sence3", "Sence3_1", "Sence3_2"), the transition "Sence3to4" and level 4 "Sence4".
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Sence3Tests
{
    // a door (tagged "door") or the stairs ("louti") at her height
    static void Trigger(string name, float x, string tag = "door") =>
        Scenes.Obj(name, x: x, y: 2.46f, tag: tag).Add<BoxCollider2D>().isTrigger = true;

    // the drunk girl: walks left (right when flipped) on her walk clip's frames
    static GameObject Girl(bool asset, float x, float facing)
    {
        // With asset true it is the prefab the level spawns; otherwise it is an object already in
        // the scene, which the Sence3_1 and Sence3_2 builders set as mC1.
        var g = asset ? Host.Prefab("C1") : Scenes.Obj("C1");
        g.transform.position = new Vector3(x, 2.46f, 0);
        // Facing -1 mirrors her on x; the height 2.46 matches the camera and the triggers.
        g.transform.localScale = new Vector3(facing, 1, 1);
        g.Sprite("heizuimove2gai_1");
        g.Add<Animator>();
        g.Add<AudioSource>();
        g.Add<Rigidbody2D>();
        g.Add<BoxCollider2D>();
        var c1 = g.Add<C1>();
        c1.duihuakuang = Scenes.Bubble();
        c1.texiao = Host.Prefab("texiao");
        c1.texiao.Add<Sencetexiao>();
        return g;
    }

    /// <summary>
    /// The part of each level 3 scene that all three share: curtain, pause menu, a camera with the
    /// level script T at camX, the throw sign and the apple prefab.
    /// </summary>
    static T Part<T>(float camX, GameObject girlPrefab) where T : Sence3, new()
    {
        Scenes.Mubu();
        Scenes.Ui();
        var cam = Scenes.MainCamera(camX, 2.46f);
        cam.gameObject.Add<AudioSource>();
        var s = cam.gameObject.Add<T>();
        s.C1 = girlPrefab;
        s.Throw = Host.Prefab("Throw");
        s.Throw.Add<Animator>();
        s.apple = Host.Prefab("Apple");
        s.apple.tag = "Apple";
        s.apple.Add<Rigidbody2D>().mass = 0.1f;
        s.apple.Add<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        var pieces = s.apple.Add<S3APPLE>();
        // All three piece fields share one prefab, so the AudioSource, Rigidbody2D and AppleR
        // added next are on whichever piece is spawned.
        pieces.Apple_l = pieces.Apple_M = pieces.Apple_R = Host.Prefab("piece");
        pieces.Apple_l.Add<AudioSource>();
        pieces.Apple_l.Add<Rigidbody2D>();
        pieces.Apple_l.Add<AppleR>();
        return s;
    }

    [Fact]
    public void Apples_get_the_fallen_girl_up_the_stairs_lead_on_and_her_own_door_ends_level_3()
    {
        Scenes.Open("Sence3");
        Host.Scene("pingfen", () => { });
        PlayerPrefs.SetInt("Sence3_shuoming", 2);
        // Frame reads level; the scene builders below reassign it, so it always points at the part
        // that is loaded.
        Sence3 level = Part<Sence3>(7, Girl(true, 0, 1));
        Scenes.Tutorial("Sence3_shuoming");
        level.C11 = Scenes.Speaker<C11>("C11", "Player", 8).gameObject;
        Trigger("C-1", 2.5f);
        Trigger("louti", 1.5f, "Untagged");
        Host.Scene("Sence3_1", () =>
        {
            // In Sence3_1 both girls face -1, toward the stairs trigger at x = -2.
            level = Part<Sence3_1>(-3, Girl(true, 0, -1));
            level.mC1 = Girl(false, -3, -1);
            Trigger("louti", -2, "Untagged");
        });
        Host.Scene("Sence3_2", () =>
        {
            // In Sence3_2 the girl faces right, toward her door C-2 at x = 4.5.
            level = Part<Sence3_2>(5.5f, Girl(true, 0, 1));
            level.mC1 = Girl(false, 5.5f, 1);
            Trigger("C-2", 4.5f);
        });

        // one frame, with what the girl's and the throw sign's clips would do
        void Frame()
        {
            Host.Frame();
            // Plays Throw2 on the throw sign on every frame that it exists.
            if (level.mThrow != null) level.mThrow.GetComponent<Animator>().Play("Throw2");
            // Nothing more to do until the level has put the girl in.
            if (level.mC1 == null) return;
            var ani = level.mC1.GetComponent<Animator>();
            var state = ani.GetCurrentAnimatorStateInfo(0);
            // When the fall clip has played through, the lying state follows.
            if (state.IsName("C1_shuaidao") && state.normalizedTime >= 1) ani.Play("C1_daodi");
            // Her sprite follows her state: the walk frame while in C1_hezuiMove, the lying frame
            // otherwise.
            level.mC1.Sprite(state.IsName("C1_hezuiMove") ? "heizuimove2gai_1" : "C1_daodi_0");
        }
        // Capped at 50 seconds, that is 3000 frames per wait.
        void Until(Func<bool> done) => Scenes.Until(done, 50, Frame);
        void Throw(int frames)
        {
            Host.Pointer(100, 100);
            Host.Button(0, true);
            for (int i = 0; i < frames; i++) Frame();
            Host.Button(0, false);
            Frame();
        }

        var keeper = level.C11.GetComponent<C11>();
        Until(() => keeper.duihua);
        // The keeper has five pages of dialogue.
        for (int page = 0; page < 5; page++) Scenes.Click();
        Until(() => level.mC1 != null);
        var girl = level.mC1.GetComponent<C1>();
        // She has to be lying down before she says her first S3C1 line.
        Until(() => girl.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"));
        Assert.Equal(yuyan.S3C1[0], Scenes.BubbleText(girl));
        Host.Pointer(100, 100);
        Host.Button(0, true); // released before the throw sign shows: no apple
        Host.Frame();
        Host.Button(0, false);
        Host.Frame();
        // AppleCount is static on Sence3, so it still counts across parts; a one-frame press adds
        // no apple.
        Assert.Equal(0, Sence3.AppleCount);
        // A 60-frame hold throws exactly one apple.
        Throw(60);
        Assert.Equal(1, Sence3.AppleCount);
        Until(() => girl.chongxinMoveB);
        Until(() => Application.loadedLevelName == "Sence3_1");
        Until(() => Application.loadedLevelName == "Sence3_2");
        // After Sence3_2 loads, level is the new part and mC1 the new girl.
        girl = level.mC1.GetComponent<C1>();
        Until(() => girl.home);
        Frame();
        // One frame after she is home, the bubble shows S3C1[5].
        Assert.Equal(yuyan.S3C1[5], Scenes.BubbleText(girl));
        Until(() => Application.loadedLevelName == "pingfen");
        Assert.Equal("A", MUBU.pingjia);
        // The grade is recorded under the last part's name, Sence3_2.
        Assert.Equal("Sence3_2", MUBU.pingjiaguankamingcheng);
        Assert.Equal(1, PlayerPrefs.GetInt("Sence4State"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_alchemist_says_her_lines_then_level_4_loads()
    {
        Scenes.Open("Sence3to4");
        Host.Scene("Sence4", () => { });
        Scenes.Mubu();
        Scenes.Ui();
        Scenes.MainCamera().gameObject.Add<Sence3_4>();
        var alchemist = Scenes.Speaker<C9_Sence4>("C9", "Player");
        Scenes.Until(() => alchemist.duihua, 3);
        // She is already in Witch_peiyao when the dialogue starts.
        Assert.True(alchemist.Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Witch_peiyao"));
        for (int page = 0; page < 5; page++)
        {
            // Five frames before each check so that the bubble holds the current page.
            Scenes.Frames(5);
            Assert.Equal(yuyan.C9[page], Scenes.BubbleText(alchemist));
            Scenes.Click();
        }
        Scenes.Until(() => Application.loadedLevelName == "Sence4", 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Drops_that_fall_in_the_lower_tube_fill_it_and_nine_end_level_4()
    {
        Scenes.Level("Sence4");
        Scenes.Speaker<C9_Sence4>("C9", "Player");
        var cam = Scenes.MainCamera();
        // The test later checks this clip as the last one-shot, which shows that the first drop
        // missed.
        var hiss = new AudioClip("zilasheng");
        cam.gameObject.Add<AudioSource>();
        var level = cam.gameObject.Add<Sence4>();
        level.zilasheng = hiss;
        level.C9_Sprite = new[] { new Sprite("C9_0", new Vector2(1, 1)), new Sprite("C9_1", new Vector2(1, 1)) };
        level.shoubishiguan = Scenes.Obj("shoubishiguan", x: -0.2f, y: 1);
        // The spout is a child of the arm at (-0.2, 0.8), just 0.03 from the tube's x of -0.17 at
        // the start.
        var spout = Scenes.Obj("diluoweizhi", level.shoubishiguan.transform, -0.2f, 0.8f);
        // The arm starts hidden; the test waits up to 3 seconds for the level to show it.
        level.shoubishiguan.SetActive(false);
        level.yao = Host.Prefab("yao");
        level.yao.tag = "yao";
        level.yao.Add<Rigidbody2D>();
        level.yao.Add<BoxCollider2D>().size = new Vector2(0.05f, 0.05f);
        level.yao.Add<shuidi>();
        // A 0.1 by 0.2 trigger at (-0.17, -0.5); a drop must fall inside it to count as filling.
        var tube = Scenes.Obj("xiashiguan", x: -0.17f, y: -0.5f);
        tube.Add<SpriteRenderer>();
        var box = tube.Add<BoxCollider2D>();
        box.size = new Vector2(0.1f, 0.2f);
        box.isTrigger = true;
        var filling = tube.Add<xiashiguan>();
        // Ten fill sprites, shiguan_0 to shiguan_9, for the fill levels.
        filling.shiguanSprite = Enumerable.Range(0, 10).Select(i => new Sprite("shiguan_" + i, new Vector2(1, 1))).ToArray();
        level.Gxiashiguan = tube;
        // The table trigger spans x from -2 to 2 at y = -1.5, below the tube, for drops that miss.
        var table = Scenes.Obj("zuozi", y: -1.5f).Add<BoxCollider2D>();
        table.size = new Vector2(4, 0.2f);
        table.isTrigger = true;

        // a click, then the drop falls as gravity would move it, until it is gone
        void Drop()
        {
            Host.Pointer(100, 100);
            Host.Button(0, true);
            Host.Frame();
            Host.Button(0, false);
            // A click makes exactly one drop, which the test sends down at 4 units per second.
            var drop = GameObject.FindGameObjectsWithTag("yao").Single();
            drop.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -4);
            // Waits up to 2 seconds for the drop to be destroyed, whether it hit the tube or the
            // table.
            Scenes.Until(() => drop == null, 2);
            Host.Frame();
        }

        Scenes.Until(() => level.shoubishiguan.activeSelf, 3);
        // The first drop goes while the spout is more than 0.15 from the tube, so it misses: the
        // hiss plays and the fill stays at 0.
        Scenes.Until(() => Math.Abs(spout.transform.position.x - tube.transform.position.x) > 0.15f);
        Drop();
        Assert.Same(hiss, level.mAudio.lastOneShot);
        Assert.Equal(0, filling.zhuangtai);
        for (int i = 1; i <= 9; i++)
        {
            // Within 0.04 of the tube, each drop lands and raises the fill by one.
            Scenes.Until(() => Math.Abs(spout.transform.position.x - tube.transform.position.x) < 0.04f);
            Drop();
            Assert.Equal(i, filling.zhuangtai);
        }
        // Ten drops in all, one miss and nine hits.
        Assert.Equal(10, level.pingfenjishu);
        Scenes.Until(() => Application.loadedLevelName == "pingfen", 2);
        Assert.Equal("A", MUBU.pingjia);
        Assert.Equal(1, PlayerPrefs.GetInt("Sence5State"));
        Assert.Empty(Host.Errors);
    }
}
