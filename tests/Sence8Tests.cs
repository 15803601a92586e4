// The transition "Sence7_1", level 7 "Sence7" (the wolf) and level 8 "Sence8" (apples and sword).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives three scenes through the Scenes and Host helpers: the Sence7_1 transition, level Sence7
/// and level Sence8. Each test builds its objects by hand and steps frames, then checks bubble
/// text, animator states, positions, the grade in MUBU.pingjia and the saved Sence8State. The level
/// tests use a local Frame that runs Host.Frame and then, through Clips, gravity and friction, does
/// by hand what animation controllers and physics would do. Read, Until and Press all step through
/// that Frame, so every assertion depends on the order of its steps.
/// </summary>
public class Sence8Tests
{
    // what the clips of a controller would do: at a clip's end the next state plays; a trigger plays its state
    static void Clips(Animator a, params string[] fromTo)
    {
        // The state is read once, before any Play, and the method returns after the first matching
        // pair, so at most one transition fires per call and earlier pairs win over later ones.
        var state = a.GetCurrentAnimatorStateInfo(0);
        for (int i = 0; i < fromTo.Length; i += 2)
        {
            // A trigger entry must match the pending a.trigger exactly; the trigger is cleared
            // before Play so it cannot fire again on the next call.
            if (fromTo[i] == "trigger:" + a.trigger) { a.trigger = null; a.Play(fromTo[i + 1]); return; }
            // A normalizedTime of 1 or more means the clip has played through once; e.g.
            // "Wolf_Attack" at 1.0 moves on to "Wolf_Idle".
            if (state.IsName(fromTo[i]) && state.normalizedTime >= 1) { a.Play(fromTo[i + 1]); return; }
        }
    }

    /// <summary>
    /// Converts a world position to screen pixels so a press can be aimed at an object through
    /// Host.Pointer.
    /// </summary>
    static Vector3 OnScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    [Fact]
    public void The_camera_moves_in_the_fortune_tellers_lines_turn_by_themselves_the_dream_fades_in_then_level_7_loads()
    {
        Scenes.Open("Sence7_1");
        // Registers an empty Sence7 scene so that the load at the end of the transition has a
        // target.
        Host.Scene("Sence7", () => { });
        Scenes.Mubu();
        var dream = Scenes.Obj("mengjing").Add<SpriteRenderer>();
        dream.color = new Color(1, 1, 1, 0);
        var teller = Scenes.Speaker<Sence7_1C10>("C10", "Player");
        // Each loop turn below spends two seconds on a page, in step with this value of 2.
        teller.duihuaxianshishijian = 2;
        var cam = Scenes.MainCamera(0, 0, -8);
        cam.gameObject.Add<AudioSource>();
        var intro = cam.gameObject.Add<Sence7_1>();
        intro.fuxian = new AudioClip("fuxian");

        Scenes.Until(() => teller.duihua, 10);
        // By the time the speech starts, the camera has come in from z -8 to at least -5.5.
        Assert.True(cam.transform.position.z >= -5.5f);
        // The text of each of four pages is checked one second into it; the dream sprite stays
        // fully transparent on pages 0 and 1 and is fading in from page 2.
        for (int page = 0; page < 4; page++)
        {
            Scenes.Seconds(1);
            Assert.Equal(yuyan.S7C10[page], Scenes.BubbleText(teller));
            Assert.Equal(page >= 2, dream.color.a > 0);
            Scenes.Seconds(1);
        }
        Assert.Same(intro.fuxian, intro.mAudio.lastOneShot);
        // The fade stops near an alpha of 0.42, within 0.01.
        Assert.Equal(0.42f, dream.color.a, 0.01f);
        Scenes.Until(() => Application.loadedLevelName == "Sence7", 2);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Runs once with the sword strike and once without it, so both endings of level 7 are covered.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void She_walks_picks_up_the_item_and_her_strike_kills_the_wolf_or_the_wolf_hurts_her_to_the_end_of_level_7(bool strike)
    {
        Scenes.Level("Sence7");
        PlayerPrefs.SetInt("Sence7_shuoming2", 2);
        Scenes.Tutorial("Sence7_shuoming2", "shuoming2");
        var cam = Scenes.MainCamera(10, 3);
        cam.gameObject.Add<AudioSource>();
        cam.gameObject.Add<camera>();
        var level = cam.gameObject.Add<Sence7>();
        level.A = Scenes.Obj("A", Scenes.Obj("heimu").transform).Add<UnityEngine.UI.Image>();
        level.HP = Scenes.Obj("HP").Add<Canvas>();
        for (int i = 1; i <= 3; i++) Scenes.Obj("HP" + i, level.HP.transform).Add<Animator>();
        level.hp_ani = new Animator[3];
        level.Item = Host.Prefab("item");
        level.Item.tag = "item";
        level.Item.Add<BoxCollider2D>().isTrigger = true;

        var girl = Scenes.Speaker<C1_S7>("C1_S7", "Player", 10, -1);
        var girlBody = girl.gameObject.Add<Rigidbody2D>();
        girl.gameObject.Add<BoxCollider2D>().size = new Vector2(0.5f, 1);
        Scenes.Obj("Attack", girl.transform, 9.5f, -1);
        var girlAni = girl.GetComponent<Animator>();
        girlAni.tags["C1_S7_Damger"] = girlAni.tags["fly"] = "damger";
        // Builds a prefab whose Animator already plays its first state and which carries an
        // AudioSource and the given behaviour.
        GameObject Impact<T>(string name, string state) where T : MonoBehaviour, new()
        {
            var g = Host.Prefab(name);
            g.Add<Animator>().Play(state);
            g.Add<AudioSource>();
            g.Add<T>();
            return g;
        }
        girl.Impact1 = Impact<Impact1>("Impact1", "C1_Impact1_1");
        girl.Impact2 = Impact<Impact2>("Impact2", "C1_Impact2");
        girl.Impact3 = Impact<Impact3>("Impact3", "C1_Impact3_1");
        // Only Impact3 gets a collider: a 3-by-1 trigger box.
        var wave = girl.Impact3.Add<BoxCollider2D>();
        wave.size = new Vector2(3, 1);
        wave.isTrigger = true;
        girl.S7_EX = Impact<S7_EX>("S7_EX", "S7_EX");

        var wolf = Scenes.Speaker<Wolf>("wolf", "Enemy", 13.5f, -1);
        wolf.HP = 40;
        wolf.EX = Host.Prefab("EX");
        wolf.gameObject.Add<Rigidbody2D>();
        var wolfBox = wolf.gameObject.Add<BoxCollider2D>();
        wolfBox.isTrigger = true;
        // The wolf has a trigger box on itself and a separate solid "body" child collider.
        Scenes.Obj("body", wolf.transform, 13.5f, -1).Add<BoxCollider2D>().size = new Vector2(0.8f, 0.6f);
        var wolfAni = wolf.GetComponent<Animator>();
        wolfAni.tags["Wolf_damger"] = "damger";

        // one frame, with what the clips, gravity and the ground's friction would do
        void Frame()
        {
            Host.Frame();
            // The girl's chain: the idle and dead triggers jump straight to their states, and each
            // skill part hands on to the next until Part5 returns to C1_S7_Idle.
            Clips(girlAni, "trigger:idle", "C1_S7_Idle", "trigger:dead", "C1_S7_Dead", "Skill1_Part1", "C1_S7_Skill1_Part2",
                "C1_S7_Skill_Part3", "C1_S7_Skill1_Part4", "C1_S7_Skill1_Part5", "C1_S7_Idle");
            // Impact clones are created at run time, so they are looked up by name on every frame.
            foreach (var name in new[] { "Impact1(Clone)", "Impact3(Clone)" })
            {
                var impact = GameObject.Find(name);
                if (impact != null) Clips(impact.GetComponent<Animator>(), "C1_Impact1_1", "C1_Impact1_2", "C1_Impact3_1", "C1_Impact3_2");
            }
            // Once the wolf is destroyed, Unity's overloaded == makes the reference compare equal
            // to null, and its clips stop being driven.
            if (wolf != null) Clips(wolfAni, "trigger:dead", "Wolf_Dead", "Wolf_Attack", "Wolf_Idle", "Wolf_damger", "Wolf_Idle");
            var p = girl.transform.position;
            // Gravity applies only while she is above the ground line y = -1 or still rising; each
            // frame takes 9.81 * deltaTime from her vertical speed.
            if (p.y > -1 || girlBody.velocity.y > 0) girlBody.velocity += new Vector2(0, -9.81f * Time.deltaTime);
            // Landing: she is clamped back to y = -1 and all of her velocity is cleared.
            if (p.y < -1)
            {
                girl.transform.position = new Vector3(p.x, -1, p.z);
                girlBody.velocity = new Vector2(0, 0);
            }
            // Stands in for ground friction: in Idle her horizontal speed is zeroed so she stops
            // where she is.
            if (girlAni.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Idle")) girlBody.velocity = new Vector2(0, girlBody.velocity.y);
        }
        void Until(Func<bool> done) => Scenes.Until(done, 100, Frame);
        // Waits for the bubble, lets five frames pass for each line, checks its text, then clicks
        // to go on to the next line.
        void Read(params string[] lines)
        {
            Until(() => girl.duihua);
            foreach (var line in lines)
            {
                for (int i = 0; i < 5; i++) Frame();
                Assert.Equal(line, Scenes.BubbleText(girl));
                Scenes.Click();
            }
        }
        // Moves the pointer, presses and runs a single frame; the caller releases the button, so a
        // press can be held across later frames.
        void Press(Vector3 screen)
        {
            Host.Pointer(screen.x, screen.y);
            Host.Button(0, true);
            Frame();
        }
        // A heart counts as shown while the child "HP" + i under the HP canvas is active.
        bool Heart(int i) => level.HP.transform.FindChild("HP" + i).gameObject.activeSelf;

        Read(yuyan.S7C1[0], yuyan.S7C1[1]);
        Until(() => girl.kekong);
        Press(OnScreen(wolf.transform.position)); // before she has the item, a click on the wolf walks her there
        Host.Button(0, false);
        // Before she has the item, the click on the wolf only makes her walk, with no skill ready.
        Assert.True(girl.moveb && girl.zhuangtai == "Walk" && !girl.skillReady);
        Until(() => girl.question == "2");
        // She has walked to x 12 or more, with the wolf at 13.5.
        Assert.True(girl.transform.position.x >= 12);
        Assert.True(wolfAni.GetCurrentAnimatorStateInfo(0).IsName("Wolf_haojiao"));
        Read(yuyan.S7C1[2], yuyan.S7C1[3]);
        Until(() => wolf.Killstart);
        Press(new Vector3(20, 100, 0)); // held at the screen's left: she runs to the item
        Until(() => girl.question == "3");
        Host.Button(0, false);
        // Holding the press at the left brings her to about x -4, within one unit.
        Assert.Equal(-4, girl.transform.position.x, 1f);
        Read(yuyan.S7C1[4], yuyan.S7C1[5]);
        Until(() => wolf.Killstart);
        // Once the wolf starts its kill run, the first heart is gone and the other two remain.
        Assert.True(!Heart(1) && Heart(2) && Heart(3));
        if (strike)
        {
            // The press is held back until the wolf is less than 3.3 units ahead of her.
            Until(() => wolf.transform.position.x - girl.transform.position.x < 3.3f);
            Press(OnScreen(wolf.transform.position));
            // The press starts the skill in the very same frame.
            Assert.Equal("skill1_Part1", girl.zhuangtai);
            Until(() => girl.zhuangtai == "skill1_Part2");
            Host.Button(0, false);
            Until(() => wolf == null);
            Assert.Equal(10, girl.HP);
            Read(yuyan.S7C1[6]);
        }
        else
        {
            // Without the strike, the wolf hurts her down to HP 5; one more frame is needed before
            // the second heart hides.
            Until(() => girl.HP == 5);
            Frame();
            Assert.True(!Heart(2) && Heart(3));
        }
        Until(() => Application.loadedLevelName == "pingfen");
        // The strike gives grade A and Sence8State 1; without it the grade is B and the state is
        // 0.
        Assert.Equal(strike ? "A" : "B", MUBU.pingjia);
        Assert.Equal(strike ? 1 : 0, PlayerPrefs.GetInt("Sence8State"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Pressing_on_the_wolf_on_her_left_turns_her_to_it_for_the_skill()
    {
        Scenes.Level("Sence7");
        Scenes.MainCamera(10, 0);
        var girl = Scenes.Speaker<C1_S7>("C1_S7", "Player", 10, -1);
        // A negative x scale faces her right, away from the wolf at x 8.
        girl.transform.localScale = new Vector3(-1, 1, 1); // facing right
        girl.gameObject.Add<Rigidbody2D>().isKinematic = true;
        girl.gameObject.Add<BoxCollider2D>();
        Scenes.Obj("Attack", girl.transform, 9.5f, -1);
        var wolf = Scenes.Speaker<Wolf>("wolf", "Enemy", 8, -1);
        wolf.gameObject.Add<BoxCollider2D>().isTrigger = true;
        Scenes.Obj("body", wolf.transform, 8, -1).Add<BoxCollider2D>();
        var item = Scenes.Obj("item", x: 10, y: -1, tag: "item");
        item.Add<BoxCollider2D>().isTrigger = true;
        girl.duihuaB = false;
        girl.kekong = true;
        Host.Frame();
        // The item lies on top of her, so one frame is enough for it to be picked up and
        // destroyed.
        Assert.True(item == null);
        var wolfOnScreen = OnScreen(wolf.transform.position);
        Scenes.Press(wolfOnScreen.x, wolfOnScreen.y);
        Assert.Equal("skill1_Part1", girl.zhuangtai);
        // After the press her x scale is 1, so she has turned left toward the wolf.
        Assert.Equal(1, girl.transform.localScale.x);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Three_rounds_of_apples_that_the_sword_breaks_or_that_hurt_her_grade_level_8()
    {
        Scenes.Level("Sence8");
        var cam = Scenes.MainCamera(-12, -0.34f, -2);
        cam.gameObject.Add<AudioSource>();
        var level = cam.gameObject.Add<Sence8>();

        var swordswoman = Scenes.Speaker<C5_S8>("Sence8_C5", "Player", -12, -1);
        var c5Ani = swordswoman.GetComponent<Animator>();
        c5Ani.Play("C5_S8_Idle");
        // An animator length of 0.4 sets how long each clip of the swordswoman runs.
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

        // thrown counts throws by the animation, broken counts whole apples destroyed, and swings
        // counts clicks.
        int thrown = 0, broken = 0, swings = 0;
        // one frame, with what the clips and gravity would do; the player swings at apples after the first two
        void Frame()
        {
            // Only whole apples are matched, by clone name; the pieces they split into are left
            // out.
            var flying = GameObject.FindGameObjectsWithTag("Apple").Where(g => g.name == "S8_Apple(Clone)").ToList();
            // She swings only from the third apple on, once an apple is past x -10.6, she is idle
            // and kekongB allows it.
            if (thrown > 2 && flying.Any(g => g.transform.position.x < -10.6f) && c5Ani.GetCurrentAnimatorStateInfo(0).IsName("C5_S8_Idle") && level.C5_Scr.kekongB)
            {
                swings++;
                Host.Pointer(100, 100);
                Host.Button(0, true);
            }
            Host.Frame();
            // The button is released right after the frame, so each swing is a single click.
            Host.Button(0, false);
            // Counted only while Sence8 is still loaded, so the scene change does not add the
            // objects it destroys.
            if (Application.loadedLevelName == "Sence8") broken += flying.Count(g => g == null);
            Clips(c5Ani, "C5_S8_Attack", "C5_S8_Idle", "C5_damger", "C5_S8_Idle");
            // The sword's collider is on only while the Attack clip plays.
            sword.enabled = c5Ani.GetCurrentAnimatorStateInfo(0).IsName("C5_S8_Attack");
            var touzhi = c1Ani.GetCurrentAnimatorStateInfo(0);
            // The release point of a throw lies between 0.5 and 0.6 of the touzhi clip.
            bool throwing = touzhi.IsName("C1_S8_touzhi") && touzhi.normalizedTime >= 0.5f && touzhi.normalizedTime < 0.6f;
            // A throw is counted only when the throwing sprite is not already showing, so several
            // frames inside the window add just one.
            if (throwing && thrower.Character_Sprite.sprite.name != "投掷2_3") thrown++;
            thrower.gameObject.Sprite(throwing ? "投掷2_3" : "投掷2_0");
            Clips(c1Ani, "C1_S8_touzhi", "C1_S8_Idle");
            // Gravity is applied by hand to the velocity of every object tagged Apple.
            foreach (var rb in GameObject.FindGameObjectsWithTag("Apple").Select(g => g.GetComponent<Rigidbody2D>()))
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y - 9.81f * Time.deltaTime);
        }
        void Until(Func<bool> done) => Scenes.Until(done, 200, Frame);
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
        // The totals 6, 14 and 24 are cumulative: rounds of 6, 8 and 10 apples.
        Until(() => thrown == 6);
        Read(thrower, yuyan.S8C1[2], yuyan.S8C1[3]);
        Until(() => thrown == 14);
        Read(thrower, yuyan.S8C1[4]);
        Until(() => thrown == 24);
        Read(thrower, yuyan.S8C1[5]);
        Until(() => Application.loadedLevelName == "pingfen");
        // Of 24 apples, the first 2 are never swung at and hurt her twice; the other 22 each take
        // one swing and break, which gives grade A and Sence8State 2.
        Assert.Equal(2, swordswoman.hurt);
        Assert.Equal(22, broken);
        Assert.Equal(22, swings);
        Assert.Equal("A", MUBU.pingjia);
        Assert.Equal(2, PlayerPrefs.GetInt("Sence8State"));
        Assert.Empty(Host.Errors);
    }
}
