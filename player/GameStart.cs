// The start: what the Unity player does before the game's code runs. It registers the two scenes,
// fills what a scene file would hold beyond its serialized fields, points the development build's
// "Dev" server at its setting, and loads the first scene.
using System.IO;
using UnityEngine;

public static class GameStart
{
    public static void Boot(string serverUrl, string dataPath)
    {
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        Versions.devServerUrl = serverUrl;
        EngineHost.RegisterScene("LoadingScene", typeof(LoadingScene));
        EngineHost.RegisterScene("MainScene", typeof(MainContainer));
        EngineHost.SceneBuilt = Fill;
        Application.LoadLevel("LoadingScene");
    }

    static void Fill(string scene, GameObject root)
    {
        if (scene != "MainScene") return;
        MainContainer main = root.GetComponent<MainContainer>();
        FillHints(main);
        FillNavigation(main);
        FillGacha(main);
        FillEnhance(main);
        FillBattle(main);
        FillMail(main);
        FillQuests(main);
        FillPayment(main);
    }

    static void FillHints(MainContainer main)
    {
        main.hintMsg = new UILabel[5];
        for (int i = 0; i < main.hintMsg.Length; i++)
        {
            GameObject go = new GameObject("hintMsg" + i);
            go.transform.parent = main.RootPanel.transform;
            main.hintMsg[i] = go.AddComponent<UILabel>();
            go.SetActive(false);
        }
    }

    static void FillNavigation(MainContainer main)
    {
    }

    static void FillGacha(MainContainer main)
    {
    }

    static void FillEnhance(MainContainer main)
    {
        CardPage(main.EnhanceViewPrefab.CardPickerPrefab, false);
        Numbers(main.EnhanceViewPrefab.NewCardInfo);
        Numbers(main.EnhanceViewPrefab.BaseCard.info);
        CardPage(main.deckEditPrefab.CardPickerPrefab, true);
        CardEvolveView evolve = main.CardEvolvePrefab;
        CardPage(evolve.CardPickerPrefab, true);
        foreach (Component c in new Component[] { evolve.ConfirmContent, evolve.ContinueButton, evolve.CancelButton, evolve.ClanAvatar }) c.transform.parent = evolve.ConfirmDialog.transform;
        evolve.BaseCardAdditionContent.transform.parent = evolve.BaseCardAdditionInfo.transform;
        evolve.SacrificeCardAdditionContent.transform.parent = evolve.SacrificeCardAdditionInfo.transform;
        Numbers(evolve.BaseCard.info);
        AniHeroInfo preview = evolve.PreviewPart.AddComponent<AniHeroInfo>();
        preview.lb_HP = Child(evolve.PreviewPart.transform, "lb_HP").AddComponent<UILabel>();
        preview.lb_ATK = Child(evolve.PreviewPart.transform, "lb_ATK").AddComponent<UILabel>();
        preview.lb_level = Child(evolve.PreviewPart.transform, "lb_level").AddComponent<UILabel>();
        Numbers(preview);
        evolve.PreviewPart.AddComponent<BoxCollider>();
        evolve.EvolveTrigger.AddComponent<UIImageButton>();
        evolve.CardPickerPrefab.gameObject.AddComponent<ScreenAdapter>();
        UpgradeCardAnimView upgrade = main.upgradeCardAnimPrefab;
        upgrade.cardHolder = new GameObject[3];
        for (int i = 0; i < 3; i++) upgrade.cardHolder[i] = Child(upgrade.transform, "cardHolder" + i);
    }

    /// <summary>
    /// A card page as its prefab holds it: four cards by two a page, the templates of a card and a
    /// page icon inside it, the panel that clips its scrolling part and a sort menu of four fields;
    /// cards are dragged out of it where the screen takes drops.
    /// </summary>
    static void CardPage(UICardPage page, bool drag)
    {
        page.enableClickAndDrag = drag;
        page.coloumn = 4;
        page.row = 2;
        page.space = 10;
        page.gameObject.AddComponent<UIPanel>();
        page.pageItemPrefab.transform.parent = page.parentScrollPanel;
        page.pageItemShaderPrefab.transform.parent = page.parentScrollPanel;
        page.pageItemShaderPrefab.gameObject.SetActive(false);
        page.pageIconItemPrefab.transform.parent = page.pageIconPanel;
        GameObject icon = Child(page.pageIconItemPrefab.transform, "icon");
        icon.AddComponent<UISprite>();
        icon.AddComponent<BoxCollider>();
        SortSelector sort = page.sortSelector;
        string[] props = { "star", "level", "HP", "ATK" };
        sort.options = new SortOptionCfg[props.Length];
        sort.optionButtons = new GameObject[props.Length];
        for (int i = 0; i < props.Length; i++)
        {
            sort.options[i] = new SortOptionCfg { prop = props[i] };
            sort.optionButtons[i] = Child(sort.optionPanel.transform, props[i]);
            sort.optionButtons[i].AddComponent<UILabel>().text = props[i];
        }
        sort.optionPanel.SetActive(false);
    }

    /// <summary>The running numbers a card preview's HP and ATK labels carry.</summary>
    static void Numbers(AniHeroInfo info)
    {
        foreach (UILabel label in new[] { info.lb_HP, info.lb_ATK })
        {
            label.gameObject.AddComponent<JumpingNumber>().lb_number = label;
        }
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static void FillBattle(MainContainer main)
    {
    }

    static void FillMail(MainContainer main)
    {
    }

    static void FillQuests(MainContainer main)
    {
    }

    static void FillPayment(MainContainer main)
    {
    }
}
