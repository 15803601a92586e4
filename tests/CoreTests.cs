// The boot, the curtain and scene change, and dialogue.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests
{
    [Theory]
    [InlineData(SystemLanguage.ChineseTraditional, "我們要修一條平坦的道路（或橋）通往村莊。")]
    [InlineData(SystemLanguage.English, "We want to build a bridge to the town.")]
    public void Boot_fills_the_texts_for_the_system_language_requests_the_ad_and_loads_the_menu(SystemLanguage language, string firstLine)
    {
        // Host.Clear and a null stored language stand for a first launch, so Load has to pick the
        // texts itself.
        Host.Clear();
        yuyan.neizhiyuyan = null; // a new process
        Loading.SenceName = "menu";
        // With no stored language, the texts follow the system language. The two cases check one
        // Chinese first line and one English first line.
        Application.systemLanguage = language;
        Host.Scene("Load", () => new GameObject("Load").AddComponent<Loading>());
        Host.Load("Load");
        Host.Frame();
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(firstLine, yuyan.witch[0]);
        // Boot also requests the interstitial ad.
        Assert.NotNull(yuyan.interstitial.request);

        // The system language is switched to a different one, so re-reading it would change
        // witch[0].
        Application.systemLanguage = language == SystemLanguage.English ? SystemLanguage.Chinese : SystemLanguage.English;
        Host.Load("Load"); // a later pass through Load keeps the texts of the first boot
        Host.Frame();
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(firstLine, yuyan.witch[0]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_curtain_opens_and_a_scene_change_asked_every_frame_loads_once_after_the_closing()
    {
        Scenes.Open("Sence6_1");
        int loads = 0;
        // loads counts how many times the Sence6 scene is built.
        Host.Scene("Sence6", () => loads++);
        var mubu = Scenes.Mubu();
        Scenes.Ui();
        var c5 = Scenes.Obj("C5", tag: "Player");
        c5.Sprite("dingding_0");
        c5.Add<AudioSource>();
        Scenes.MainCamera().gameObject.Add<Sence6_1>();

        Scenes.Frames(30);
        // Half a second in, the curtain is still closed.
        Assert.False(mubu.StartState);
        Scenes.Until(() => mubu.StartState, 1);
        Scenes.Until(() => mubu.OverState, 7); // from here Sence6_1 calls Calljiesu("Sence6") every frame
        // A request for another scene after the closing does not replace Sence6.
        mubu.Calljiesu("menu");
        Scenes.Frames(30);
        // The load waits past the closing: after 30 more frames the level is still Sence6_1.
        Assert.Equal("Sence6_1", Application.loadedLevelName);
        Scenes.Until(() => Application.loadedLevelName != "Sence6_1", 1);
        Assert.Equal("Sence6", Application.loadedLevelName);
        // Calljiesu is called every frame, yet Sence6 is built only once.
        Assert.Equal(1, loads);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_speaker_shows_its_lines_page_by_page_in_a_sized_bubble_and_a_topic_line_on_call()
    {
        Scenes.Open("Sence3");
        Scenes.MainCamera();
        Scenes.Mubu();
        Scenes.Ui();
        var c11 = Scenes.Speaker<C11>("C11", x: 2);
        Scenes.Frames(2);
        c11.duihuaB = false; // as Sence3 does once the curtain is open
        c11.duihua = true;
        for (int page = 0; page < 5; page++)
        {
            Scenes.Frames(10);
            Assert.Equal(yuyan.C11[page], Scenes.BubbleText(c11));
            Scenes.Click();
        }
        Scenes.Frames(2);
        Assert.False(c11.duihua);
        // This uses == rather than Assert.Null, because a destroyed object equals null only
        // through UnityEngine.Object's operator.
        Assert.True(c11.mDuihuakuang == null);

        var c1 = Scenes.Speaker<C1>("C1", x: -2);
        c1.gameObject.Add<Rigidbody2D>();
        Scenes.Frames(2);
        // Topic "2" shows S3C1[1].
        c1.CallDuihua("2");
        Scenes.Frames(10);
        Assert.Equal(yuyan.S3C1[1], Scenes.BubbleText(c1));
        // This is the bubble image's screen x minus the speaker's screen x. A positive value means
        // the bubble is on the speaker's right.
        float Bubble(Character c) => c.mDuihuakuang.transform.FindChild("Image").position.x - Camera.main.WorldToScreenPoint(c.transform.position).x;
        c11.CallDuihua("2");
        Scenes.Frames(10);
        Assert.True(Bubble(c11) > 0 && Bubble(c1) < 0); // C11 speaks on her right, C1 on her left
        var image = c1.mDuihuakuang.transform.FindChild("Image").GetComponent<Image>();
        Assert.True(image.gameObject.activeSelf);
        Assert.Equal(350, image.rectTransform.sizeDelta.x); // two lines wrapped at 300, plus the margin
        Scenes.Click();
        Scenes.Frames(2);
        Assert.False(c1.duihua);
        Assert.True(c1.mDuihuakuang == null);
        Assert.Empty(Host.Errors);
    }
}
