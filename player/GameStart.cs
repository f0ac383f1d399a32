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
        GachaItemView offer = main.gachaPanelPrefab.gachaItemPrefab;
        offer.costIcon = Parts<UISprite>(offer, "costIcon", 2);
        offer.costAmount = Parts<UILabel>(offer, "costAmount", 2);
        offer.stars = Stars(offer, 5);
        offer.tierRewards = Parts<ExtraReward>(offer.rewardsContainer, "tierReward", 4);
        offer.button.AddComponent<BoxCollider>();
        offer.button.AddComponent<UIImageButton>();
        Under(offer.tierLeft, offer.tierLabel, offer.tierCardName, offer.tierDropRateUp, offer.tierDropRateDown, offer.tierDesc, offer.tierCountDown);
        Under(offer.tierRight, offer.rewardsContainer, offer.extraRewardLabel);
        Under(offer.targetGachaObj, offer.targetCard, offer.targetDescLabel1, offer.targetDescLabel2, offer.targetDescLabel3, offer.changeButton, offer.targetButton);

        CardBrowser browser = main.cardBrowserPrefab;
        browser.gameObject.AddComponent<ScreenAdapter>();
        foreach (Component card in new Component[] { browser.cardPrefab, browser.cardPrefab_ml })
        {
            card.gameObject.AddComponent<UIClicker>();
            card.gameObject.AddComponent<BoxCollider>();
        }
        browser.stars = System.Array.ConvertAll(Stars(browser.go_leftPanel, 10), s => s.gameObject);
        browser.evolveLevel = System.Array.ConvertAll(Parts<UISprite>(browser.go_leftPanel, "evolveLevel", 4), s => s.gameObject);
        browser.comboList = new OTA_UITexture[3];
        for (int i = 0; i < browser.comboList.Length; i++)
        {
            browser.comboList[i] = Part<OTA_UITexture>(Part<UIWidget>(browser, "combo" + i), "icon");
            browser.comboList[i].gameObject.AddComponent<BoxCollider>();
        }
        browser.comboCards = Parts<Card>(browser.comboDetail, "comboCard", 4);
        Under(browser.comboDetail, browser.comboName, browser.comboDesc, browser.comboIcon);
        Under(browser.vipRetryPanel, browser.vipRetryButton, browser.vipRetryCount);
        GachaSummary summary = main.gachaSummaryPrefab;
        Under(summary.vipRetryPanel, summary.vipRetryButton, summary.vipRetryCount);

        TargetGachaView target = main.targetGachaViewPrefab;
        target.stars = Stars(target, 5);
        FillCardPage(target.cardPage, 2, 4);
    }

    /// <summary>
    /// A card page's grid and its templates: the item and the empty slot stand hidden inside the panel they are
    /// copied into, the page icon inside the icon panel; the sort menu offers star, HP, ATK and cost.
    /// </summary>
    static void FillCardPage(UICardPage page, int rows, int columns)
    {
        page.row = rows;
        page.coloumn = columns;
        page.space = 10;
        page.gameObject.AddComponent<UIPanel>();
        page.pageItemPrefab.transform.parent = page.parentScrollPanel;
        page.pageItemShaderPrefab.transform.parent = page.parentScrollPanel;
        page.pageItemShaderPrefab.gameObject.SetActive(false);
        page.pageIconItemPrefab.transform.parent = page.pageIconPanel;
        Part<UISprite>(page.pageIconItemPrefab, "icon").gameObject.AddComponent<BoxCollider>();
        string[] props = { "star", "HP", "ATK", "cost" };
        page.sortSelector.options = System.Array.ConvertAll(props, p => new SortOptionCfg { prop = p });
        UILabel[] buttons = Parts<UILabel>(page.sortSelector.optionPanel, "option", props.Length);
        page.sortSelector.optionButtons = System.Array.ConvertAll(buttons, b => b.gameObject);
        for (int i = 0; i < props.Length; i++)
        {
            buttons[i].text = props[i];
            buttons[i].gameObject.AddComponent<BoxCollider>();
        }
        page.sortSelector.optionPanel.SetActive(false);
    }

    /// <summary>Puts the parts (components or objects) under parent, as the scene nests them.</summary>
    static void Under(GameObject parent, params Object[] parts)
    {
        foreach (Object part in parts) Of(part).parent = parent.transform;
    }

    static Transform Of(Object o)
    {
        return o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
    }

    static UISprite[] Stars(Object parent, int count)
    {
        UISprite[] stars = Parts<UISprite>(parent, "star", count);
        foreach (UISprite star in stars) star.spriteName = "common_icon_star";
        return stars;
    }

    static T[] Parts<T>(Object parent, string name, int count) where T : Component
    {
        T[] parts = new T[count];
        for (int i = 0; i < count; i++) parts[i] = Part<T>(parent, name + i);
        return parts;
    }

    /// <summary>A child of parent built as the scene builder builds a field of type T, its own fields filled.</summary>
    static T Part<T>(Object parent, string name) where T : Component
    {
        string path = "GameStart/" + parent.name + "/" + name;
        EngineHost.RegisterPrefab(path, typeof(T));
        GameObject go = (GameObject)Resources.Load(path, typeof(GameObject));
        go.transform.parent = Of(parent);
        return go.GetComponent<T>();
    }

    static void FillEnhance(MainContainer main)
    {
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
