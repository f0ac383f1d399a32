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
    }

    static void FillBattle(MainContainer main)
    {
    }

    static void FillMail(MainContainer main)
    {
    }

    /// <summary>
    /// The achievement screen's prefab; the daily quest screen's mission tabs (five and the help tab),
    /// their sprites and its three reward slots; its buttons' colliders.
    /// </summary>
    static void FillQuests(MainContainer main)
    {
        EngineHost.RegisterPrefab("Prefabs/Achievement/AchievementView", typeof(AchievementView));
        DailyQuestView daily = main.DailyQuestViewPrefab;
        daily.tagCheckboxes = new UICheckbox[6];
        daily.tagSprites = new UISprite[5];
        for (int i = 0; i < daily.tagCheckboxes.Length; i++)
        {
            daily.tagCheckboxes[i] = QuestPart<UICheckbox>(daily, "tab" + i);
            daily.tagCheckboxes[i].gameObject.AddComponent<DailyQuestCheckbox>().tabIndex = i;
            daily.tagCheckboxes[i].gameObject.AddComponent<BoxCollider>();
            if (i < daily.tagSprites.Length) daily.tagSprites[i] = QuestPart<UISprite>(daily.tagCheckboxes[i], "sprite");
        }
        daily.m_commonRewards = new CommonReward[3];
        for (int i = 0; i < daily.m_commonRewards.Length; i++) daily.m_commonRewards[i] = QuestPart<CommonReward>(daily.m_missionView.transform, "reward" + i);
        daily.m_claimButton.gameObject.AddComponent<BoxCollider>();
        daily.m_refreshButton.gameObject.AddComponent<BoxCollider>();
    }

    /// <summary>A child of parent built as the scene builder builds a field of type T, its own fields filled.</summary>
    static T QuestPart<T>(Component parent, string name) where T : Component
    {
        string path = "GameStart/Quests/" + parent.name + "/" + name;
        EngineHost.RegisterPrefab(path, typeof(T));
        GameObject go = (GameObject)Resources.Load(path, typeof(GameObject));
        go.transform.parent = parent.transform;
        return go.GetComponent<T>();
    }

    static void FillPayment(MainContainer main)
    {
    }
}
