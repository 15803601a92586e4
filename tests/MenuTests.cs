// The main menu, the pause menu, the tutorial pages, the rating screen and the bubble tool duihuaceshi.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// This builds the menu with its eight level buttons hidden, so the test sees the menu reveal
    /// them. "Load" is an empty scene, so loading it only sets the name.
    /// </summary>
    static Memu Menu()
    {
        Scenes.Open("menu");
        Host.Scene("Load", () => { });
        Scenes.Mubu();
        var memu = Scenes.Obj("Memu").Add<Memu>();
        memu.A = new float[8];
        memu.mButton = Enumerable.Range(1, 8).Select(i => Scenes.Obj("Sence" + i).Add<Button>()).ToArray();
        foreach (var b in memu.mButton) b.gameObject.SetActive(false);
        memu.nniu = Scenes.Obj("nniu").Add<Button>();
        return memu;
    }

    /// <summary>
    /// Shows which level buttons are active, in level order.
    /// </summary>
    static bool[] Showing(Memu memu) => memu.mButton.Select(b => b.gameObject.activeSelf).ToArray();

    [Fact]
    public void The_menu_shows_unlocked_levels_after_the_curtain_and_loads_a_level_through_Load()
    {
        var memu = Menu();
        // State 2 is a finished level and gets the "Disabled" trigger. State 1 is an unlocked one
        // and gets "Normal". Levels without a key stay hidden.
        PlayerPrefs.SetInt("Sence1State", 2);
        PlayerPrefs.SetInt("Sence2State", 1);
        // The buttons appear one at a time after the curtain: the first by 1.5 s, the second by
        // 2.5 s.
        Scenes.Seconds(1.5f);
        Assert.Equal("Disabled", memu.mButton[0].animationTriggers.normalTrigger);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Showing(memu));
        Scenes.Seconds(1);
        Assert.Equal(new[] { true, true, false, false, false, false, false, false }, Showing(memu));
        Assert.Equal("Normal", memu.mButton[1].animationTriggers.normalTrigger);

        // Holding L clears Sence1State to 0.
        Host.Key(KeyCode.L, true);
        Host.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Sence1State"));
        Host.Key(KeyCode.L, false);
        // Level 2 goes through Load. Until Sence-2_shouci is set, it starts with the transition
        // Sence1-2.
        memu.loadsecne2();
        Host.Frame();
        Assert.Equal("Load", Application.loadedLevelName);
        Assert.Equal("Sence1-2", Loading.SenceName);
        PlayerPrefs.SetInt("Sence-2_shouci", 1);
        memu.loadsecne2();
        Assert.Equal("Sence2", Loading.SenceName);

        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void With_level_8_finished_and_the_game_not_cleared_the_menu_locks_and_loads_the_ending()
    {
        var memu = Menu();
        Host.Scene("End", () => { });
        for (int i = 1; i <= 8; i++) PlayerPrefs.SetInt("Sence" + i + "State", 2);
        // All eight buttons show by 4.5 s but none can be pressed, and nniu is hidden. The ending
        // loads within two more seconds.
        Scenes.Seconds(4.5f);
        Assert.All(memu.mButton, b => Assert.False(b.interactable));
        Assert.All(Showing(memu), Assert.True);
        Assert.False(memu.nniu.gameObject.activeSelf);
        Assert.Equal("menu", Application.loadedLevelName);
        Scenes.Until(() => Application.loadedLevelName == "End", 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_pause_menu_shows_its_button_while_the_level_plays_and_opens_resets_leaves_and_quits()
    {
        Scenes.Open("Sence3_2");
        Host.Scene("Load", () => { });
        Scenes.Mubu();
        var ui = Scenes.Ui();
        Scenes.Frames(2);
        // The pause button stays hidden until the level sets start.
        Assert.False(ui.mbutton.gameObject.activeSelf);
        ui.start = true; // as the level's script does once it plays
        Host.Frame();
        Assert.True(ui.mbutton.gameObject.activeSelf);
        // menu() toggles the panel and menuzhankai together.
        ui.menu();
        Assert.True(ui.A.activeSelf && ui.menuzhankai);
        ui.menu();
        Assert.False(ui.A.activeSelf || ui.menuzhankai);
        ui.menu();
        // Clearing start while the panel is open hides the panel and the button.
        ui.start = false;
        Host.Frame();
        Assert.False(ui.A.activeSelf || ui.menuzhankai || ui.mbutton.gameObject.activeSelf);

        // reMenu is only checked for the name it sets; the Load scene is never entered here.
        ui.reMenu();
        Assert.Equal("menu", Loading.SenceName);
        // reset from Sence3_2 targets Sence3.
        ui.reset();
        Host.Frame();
        Assert.Equal("Load", Application.loadedLevelName);
        Assert.Equal("Sence3", Loading.SenceName);
        ui.quit();
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_tutorial_shows_its_three_pages_one_per_click_after_the_dialogue_once_per_level()
    {
        for (int play = 1; play <= 2; play++)
        {
            // Open starts a fresh engine, so the tutorial flag is read before it and written back
            // after, as across a restart.
            var saved = PlayerPrefs.GetInt("Sence2_shuoming");
            Scenes.Open("Sence2");
            PlayerPrefs.SetInt("Sence2_shuoming", saved);
            Scenes.MainCamera();
            var player = Scenes.Speaker<CrowGirl>("CrowGirl", "Player");
            var uo = Scenes.Tutorial("Sence2_shuoming");
            Scenes.Frames(2);
            player.duihuaB = false;
            player.duihua = true;
            for (int page = 0; page < 4; page++) Scenes.Click(); // the dialogue's pages, not the tutorial's
            Scenes.Frames(2);
            Assert.False(player.duihua);
            // On the second play the flag is 2, so the tutorial stays hidden.
            if (play == 2)
            {
                Assert.False(uo.A.enabled);
                break;
            }
            var text = uo.A.transform.FindChild("Text1").GetComponent<Text>();
            Assert.True(uo.A.enabled && text.enabled);
            // Sence2's first tutorial page is shuoming[3].
            Assert.Equal(yuyan.shuoming[3], text.text);
            for (int page = 2; page <= 3; page++)
            {
                Scenes.Click();
                Assert.True(uo.A.transform.FindChild("Text" + page).GetComponent<Text>().enabled);
                Assert.True(uo.A.transform.FindChild("Image" + page).GetComponent<Image>().enabled);
            }
            Scenes.Click();
            Assert.False(uo.A.enabled || uo.shuoming);
            // A value of 2 marks the tutorial as seen.
            Assert.Equal(2, PlayerPrefs.GetInt("Sence2_shuoming"));
        }
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("A", 6, true)]
    [InlineData("B", 7, false)]
    public void The_rating_screen_shows_the_levels_picture_and_line_then_the_stamp_then_the_menu(string grade, int picture, bool pass)
    {
        Scenes.Open("pingfen");
        Host.Scene("menu", () => { });
        MUBU.pingjiaguankamingcheng = "Sence4";
        MUBU.pingjia = grade;
        var p = Scenes.Obj("pingfen").Add<pingfen>();
        p.gameObject.Add<AudioSource>();
        p.A = Enumerable.Range(0, 16).Select(i => new Sprite("pingjia_" + i, new Vector2(1, 1))).ToArray();
        Image Hidden(string name) { var image = Scenes.Obj(name).Add<Image>(); image.gameObject.SetActive(false); return image; }
        p.xianshi = Hidden("xianshi");
        p.Pass = Hidden("Pass");
        p.NoPass = Hidden("NoPass");
        p.B = Scenes.Obj("B").Add<Text>();
        p.B.gameObject.SetActive(false);
        p.chenggong = new AudioClip("chenggong");
        p.shibai = new AudioClip("shibai");

        // By 4.5 s the picture, its line and the sound are out, and both stamps are still hidden.
        // The stamp follows two seconds later, and the menu within four more seconds.
        Scenes.Seconds(4.5f);
        Assert.Same(p.A[picture], p.xianshi.sprite);
        Assert.Equal(yuyan.pingjia[picture], p.B.text);
        Assert.True(p.xianshi.gameObject.activeSelf && p.B.gameObject.activeSelf);
        Assert.False(p.Pass.gameObject.activeSelf || p.NoPass.gameObject.activeSelf);
        Assert.Same(pass ? p.chenggong : p.shibai, p.mAudio.lastOneShot);
        Scenes.Seconds(2);
        Assert.Equal(pass, p.Pass.gameObject.activeSelf);
        Assert.Equal(!pass, p.NoPass.gameObject.activeSelf);
        Scenes.Until(() => Application.loadedLevelName == "menu", 4);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_bubble_tool_makes_one_bubble_at_the_pointer_that_follows_it_until_the_right_button()
    {
        Scenes.Open("duihuaceshi");
        var k = Scenes.Obj("duihuaceshi").Add<duihuaceshi>();
        k.duihua = Scenes.Bubble();
        // Two left clicks give a single bubble, and it sits at the first click.
        Scenes.Click(200, 300);
        Scenes.Click(500, 300);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "duihuakuang(Clone)");
        Assert.Equal(new Vector2(200, 300), (Vector2)k.Mduihua.transform.position);
        // 25 b's.
        Assert.Equal("bbbbbbbbbbbbbbbbbbbbbbbbb", k.wenben.GetComponent<Text>().text);
        Host.Pointer(640, 100);
        Host.Frame();
        Assert.Equal(new Vector2(640, 100), (Vector2)k.hua.rectTransform.position);
        // The right button destroys the bubble.
        Host.Button(1, true);
        Host.Frame();
        Assert.True(k.Mduihua == null);
        Assert.Empty(Host.Errors);
    }
}
