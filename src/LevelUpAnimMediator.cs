/*
 * Shows a level-up screen when a "module_level_up_anim" notification carries a PlayerInfo. The
 * handler stores that info and pushes the module. Switching in loads both wing textures and fills
 * the view from the stored info, and switching out unloads the textures. Closing pops the module
 * and, when the level-up gained points, sends the same info on as a points popup notification.
 */
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections.Generic;

public class LevelUpAnimMediator : ModuleMediator
{
    public const string NAME = "LevelUpAnimMediator";

    private PlayerInfo info;

    public LevelUpAnimView levelUpAnimView
    {
        get
        {
            return this.ViewComponent as LevelUpAnimView;
        }
    }

    /// <summary>
    /// Routes the view's click callback to onClose, so closing the screen goes through this
    /// mediator.
    /// </summary>
    public LevelUpAnimMediator(LevelUpAnimView view) : base(NAME, view)
    {
        ( ViewComponent as LevelUpAnimView ).onClickHandler = this.onClose;
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = base.ListNotificationInterests();
        list.Add("module_level_up_anim");
        return list;
    }

    public override string GetModuleName()
    {
        return "module_level_up_anim";
    }

    public override void OnModuleSwitchedIn()
    {
        TextureHelper.SetTexture( levelUpAnimView.LeftWing, TextureManager.Instance.GetLevelUpWing() );
        TextureHelper.SetTexture( levelUpAnimView.RightWing, TextureManager.Instance.GetLevelUpWing() );
        // SetContent reads the info that HandleNotification stored before pushing the module.
        levelUpAnimView.SetContent( info );
    }

    public override void OnModuleSwitchedOut()
    {
        TextureHelper.UnloadTexture( levelUpAnimView.LeftWing );
        TextureHelper.UnloadTexture( levelUpAnimView.RightWing );
    }

    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);
        switch (notification.Name)
        {
            case "module_level_up_anim":
                {
                    // Only a non-null PlayerInfo is stored and opens the screen; a null body is
                    // ignored.
                    PlayerInfo body = notification.Body as PlayerInfo;
                    if (body != null)
                    {
                        info = body;
                        this.Push(true, true);
                        SoundHelper.PlaySFX("SFX/LevelUp", SoundCategory.UI);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Pop runs before the points check, so the points popup opens after this screen has been
    /// dismissed.
    /// </summary>
    public void onClose( GameObject obj )
    {
        this.Pop( true );
        // A positive pointsChange passes the same PlayerInfo to the points dispatch popup; zero or
        // no levelup data ends here.
        if ( info.levelup != null && info.levelup.pointsChange > 0 )
        {
            this.SendNotification( "module_points_dispatch_popup", info );
        }
        MainContainer.DisableTouchForAWhile(0.5f);
    }
}
