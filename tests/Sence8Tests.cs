// Jobs 17 (transition "Sence7_1"), 18 (level 7 "Sence7", the wolf) and 19 (level 8 "Sence8", apples and sword).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Sence8Tests
{
    // what the clips of a controller would do: at a clip's end the next state plays; a trigger plays its state
    static void Clips(Animator a, params string[] fromTo)
    {
        var state = a.GetCurrentAnimatorStateInfo(0);
        for (int i = 0; i < fromTo.Length; i += 2)
        {
            if (fromTo[i] == "trigger:" + a.trigger) { a.trigger = null; a.Play(fromTo[i + 1]); return; }
            if (state.IsName(fromTo[i]) && state.normalizedTime >= 1) { a.Play(fromTo[i + 1]); return; }
        }
    }

    static Vector3 OnScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    [Fact]
    public void The_camera_moves_in_the_fortune_tellers_lines_turn_by_themselves_the_dream_fades_in_then_level_7_loads()
    {
        Scenes.Open("Sence7_1");
        Host.Scene("Sence7", () => { });
        Scenes.Mubu();
        var dream = Scenes.Obj("mengjing").Add<SpriteRenderer>();
        dream.color = new Color(1, 1, 1, 0);
        var teller = Scenes.Speaker<Sence7_1C10>("C10", "Player");
        teller.duihuaxianshishijian = 2;
        var cam = Scenes.MainCamera(0, 0, -8);
        cam.gameObject.Add<AudioSource>();
        var intro = cam.gameObject.Add<Sence7_1>();
        intro.fuxian = new AudioClip("fuxian");

        Scenes.Until(() => teller.duihua, 10);
        Assert.True(cam.transform.position.z >= -5.5f);
        for (int page = 0; page < 4; page++)
        {
            Scenes.Seconds(1);
            Assert.Equal(yuyan.S7C10[page], Scenes.BubbleText(teller));
            Assert.Equal(page >= 2, dream.color.a > 0);
            Scenes.Seconds(1);
        }
        Assert.Same(intro.fuxian, intro.mAudio.lastOneShot);
        Assert.Equal(0.42f, dream.color.a, 0.01f);
        Scenes.Until(() => Application.loadedLevelName == "Sence7", 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Three_rounds_of_apples_that_the_sword_breaks_or_that_hurt_her_grade_level_8()
    {
        Scenes.Open("Sence8");
        Host.Scene("pingfen", () => { });
        PlayerPrefs.SetInt("Sence8_shuoming", 2);
        Scenes.Mubu();
        Scenes.Ui();
        Scenes.Tutorial("Sence8_shuoming");
        var cam = Scenes.MainCamera(-12, -0.34f, -2);
        cam.gameObject.Add<AudioSource>();
        var level = cam.gameObject.Add<Sence8>();

        var swordswoman = Scenes.Speaker<C5_S8>("Sence8_C5", "Player", -12, -1);
        var c5Ani = swordswoman.GetComponent<Animator>();
        c5Ani.Play("C5_S8_Idle");
        c5Ani.length = 0.4f;
        swordswoman.EX = Host.Prefab("EX");
        var sword = Scenes.Obj("SWORD", swordswoman.transform, -11, -1).Add<BoxCollider2D>();
        sword.size = new Vector2(0.6f, 4);
        sword.gameObject.Add<Attack>();
        var body = Scenes.Obj("body", swordswoman.transform, -12, -1).Add<BoxCollider2D>();
        body.size = new Vector2(0.6f, 4);
        body.gameObject.Add<body>();

        var thrower = Scenes.Speaker<C1_S8>("Sence8_C1", x: -7, y: 0);
        var c1Ani = thrower.GetComponent<Animator>();
        Scenes.Obj("Attack", thrower.transform, -7.5f, 0.5f);
        var apple = thrower.Apple = Host.Prefab("S8_Apple");
        apple.tag = "Apple";
        apple.Add<Rigidbody2D>().mass = 0.1f;
        apple.Add<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        apple.Add<AudioSource>();
        var pieces = apple.Add<Apple>();
        pieces.Apple_l = Host.Prefab("S8_Apple_l");
        pieces.Apple_l.Add<Rigidbody2D>();
        pieces.Apple_l.Add<AudioSource>();
        pieces.Apple_l.Add<AppleR>();
        pieces.Apple_M = Host.Prefab("S8_Apple_M");
        pieces.Apple_M.Add<Rigidbody2D>();
        pieces.Apple_M.Add<AudioSource>();
        pieces.Apple_M.Add<AppleS>();
        pieces.Apple_R = Host.Prefab("S8_Apple_R");
        pieces.Apple_R.Add<Rigidbody2D>();
        pieces.Apple_R.Add<Sapple>();

        int thrown = 0, broken = 0, swings = 0;
        // one frame, with what the clips and gravity would do; the player swings at apples after the first two
        void Frame()
        {
            var flying = GameObject.FindGameObjectsWithTag("Apple").Where(g => g.name == "S8_Apple(Clone)").ToList();
            if (thrown > 2 && flying.Any(g => g.transform.position.x < -10.6f) && c5Ani.GetCurrentAnimatorStateInfo(0).IsName("C5_S8_Idle") && level.C5_Scr.kekongB)
            {
                swings++;
                Host.Pointer(100, 100);
                Host.Button(0, true);
            }
            Host.Frame();
            Host.Button(0, false);
            if (Application.loadedLevelName == "Sence8") broken += flying.Count(g => g == null);
            Clips(c5Ani, "C5_S8_Attack", "C5_S8_Idle", "C5_damger", "C5_S8_Idle");
            sword.enabled = c5Ani.GetCurrentAnimatorStateInfo(0).IsName("C5_S8_Attack");
            var touzhi = c1Ani.GetCurrentAnimatorStateInfo(0);
            bool throwing = touzhi.IsName("C1_S8_touzhi") && touzhi.normalizedTime >= 0.5f && touzhi.normalizedTime < 0.6f;
            if (throwing && thrower.Character_Sprite.sprite.name != "投掷2_3") thrown++;
            thrower.gameObject.Sprite(throwing ? "投掷2_3" : "投掷2_0");
            Clips(c1Ani, "C1_S8_touzhi", "C1_S8_Idle");
            foreach (var rb in GameObject.FindGameObjectsWithTag("Apple").Select(g => g.GetComponent<Rigidbody2D>()))
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y - 9.81f * Time.deltaTime);
        }
        void Until(Func<bool> done)
        {
            for (int i = 0; i < 12000 && !done(); i++) Frame();
            Assert.True(done(), "timed out");
        }
        void Read(Character speaker, params string[] lines)
        {
            Until(() => speaker.duihua);
            foreach (var line in lines)
            {
                for (int i = 0; i < 5; i++) Frame();
                Assert.Equal(line, Scenes.BubbleText(speaker));
                Scenes.Click();
            }
        }

        Read(swordswoman, yuyan.S8C5.Take(3).ToArray());
        Read(thrower, yuyan.S8C1[0], yuyan.S8C1[1]);
        Until(() => thrown == 6);
        Read(thrower, yuyan.S8C1[2], yuyan.S8C1[3]);
        Until(() => thrown == 14);
        Read(thrower, yuyan.S8C1[4]);
        Until(() => thrown == 24);
        Read(thrower, yuyan.S8C1[5]);
        Until(() => Application.loadedLevelName == "pingfen");
        Assert.Equal(2, swordswoman.hurt);
        Assert.Equal(22, broken);
        Assert.Equal(22, swings);
        Assert.Equal("A", MUBU.pingjia);
        Assert.Equal(2, PlayerPrefs.GetInt("Sence8State"));
        Assert.Empty(Host.Errors);
    }
}
