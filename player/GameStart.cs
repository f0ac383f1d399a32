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
        ApplicationVO.serverDict["Dev"] = Versions.devServerUrl;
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
        main.connectingObj.AddComponent<UISprite>().spriteName = "connecting";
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

    static void FillQuests(MainContainer main)
    {
    }

    static void FillPayment(MainContainer main)
    {
    }
}
