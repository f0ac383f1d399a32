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
        // The attachments tab's list, its row and the row's reward icon.
        EngineHost.RegisterPrefab("Prefabs/AttachmentListView", typeof(AttachmentsListView));
        EngineHost.RegisterPrefab("Prefabs/AttachmentItem", typeof(AttachmentItemView));
        EngineHost.RegisterPrefab("Prefabs/CommonReward", typeof(CommonReward));
        AttachmentsListView list = ((GameObject)Resources.Load("Prefabs/AttachmentListView")).GetComponent<AttachmentsListView>();
        AttachmentItemView row = ((GameObject)Resources.Load("Prefabs/AttachmentItem")).GetComponent<AttachmentItemView>();
        row.ItemPrefab = (GameObject)Resources.Load("Prefabs/CommonReward");
        row.HighlightForNew = new GameObject("HighlightForNew");
        row.HighlightForNew.transform.parent = row.transform;
        list.ItemPrefab = row.gameObject;
        list.ClipPanel.gameObject.AddComponent<UIDraggablePanel>();
        list.ClipPanel.clipRange = new Vector4(0, 0, 640, 560);
        list.ItemsRootObj = new GameObject("ItemsRootObj");
        list.ItemsRootObj.transform.parent = list.ClipPanel.transform;
        main.inboxPanelPrefab.noMail.AddComponent<UILabel>().text = "No mail";
        // The inbox button with its unread badge, on the home screen.
        EngineHost.RegisterPrefab("Prefabs/InboxButton", typeof(InboxButtonResponsor));
        ((GameObject)Resources.Load("Prefabs/InboxButton")).transform.parent = main.homePanelPrefab.transform;
        // The compose form's fields are inputs over their labels.
        ComposeMailView compose = main.composeMailPrefab;
        foreach (UILabel label in new[] { compose.lb_sendTo, compose.lb_subject, compose.lb_body }) label.gameObject.AddComponent<UIInput>().label = label;
    }

    static void FillQuests(MainContainer main)
    {
    }

    static void FillPayment(MainContainer main)
    {
    }
}
