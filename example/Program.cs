// The start: the host's part, as Unity would do it. It builds the scenes "Load" and "menu" as their scene files
// would hold them, boots into "Load", runs frames of 1/60 s, and presses the first level's button.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static Memu memu;

    static void Menu()
    {
        new GameObject("mubu").AddComponent<MUBU>();
        var buttons = new Button[8];
        for (int i = 0; i < 8; i++)
        {
            buttons[i] = new GameObject("Sence" + (i + 1)).AddComponent<Button>();
            buttons[i].gameObject.SetActive(false);
        }
        memu = new GameObject("Memu").AddComponent<Memu>();
        memu.mButton = buttons;
        memu.A = new float[8];
        memu.nniu = new GameObject("nniu").AddComponent<Button>();
    }

    static void Main()
    {
        Host.Scene("Load", () => new GameObject("Load").AddComponent<Loading>());
        Host.Scene("menu", Menu);
        Host.Load("Load");
        string scene = null;
        bool pressed = false;
        for (int frame = 0; frame < 3600 && Application.loadedLevelName != "Sence1"; frame++)
        {
            if (scene != Application.loadedLevelName)
                Console.WriteLine("scene: " + (scene = Application.loadedLevelName));
            Host.Frame();
            if (!pressed && scene == "menu" && memu.mButton[0].gameObject.activeSelf)
            {
                var showing = memu.mButton.Where(b => b.gameObject.activeSelf).Select(b => b.name);
                Console.WriteLine("level buttons showing: " + string.Join(", ", showing));
                Console.WriteLine("press " + memu.mButton[0].name);
                memu.loadsecne1();
                pressed = true;
            }
        }
        Console.WriteLine("scene: " + Application.loadedLevelName);
    }
}
