// The two scenes, built as the engine would load them: named objects, prefabs, pools and every
// project reference wired by hand. The start and the tests load these same scenes.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Dungeon", Dungeon);
    }

    static GameObject Make(string name, Transform parent, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>What both scenes hold: the game clock and the key-phrase cheats.</summary>
    static void Common()
    {
        Make("ServicesInitializer", null, typeof(ServicesInitializer));

        var cheats = Make("Cheats", null, typeof(KeyPhraseTypedTrigger), typeof(RefreshLocalizationCheat), typeof(ShowCheatInfo));
        cheats.GetComponent<KeyPhraseTypedTrigger>().keyPhrase = "cheatKeyPhrase";
        var info = Make("CheatInfo", cheats.transform, typeof(Text), typeof(LocalizedString));
        info.GetComponent<LocalizedString>().key = "menu.cheats";
        cheats.GetComponent<ShowCheatInfo>().cheatLabelGameObject = info;
    }

    static void MainMenu()
    {
        Make("Languages", null, typeof(Languages));
        Common();
        var title = Make("Title", null, typeof(Text), typeof(LocalizedString));
        title.GetComponent<LocalizedString>().key = "menu.title";
    }

    static void Dungeon()
    {
        Common();
    }
}
