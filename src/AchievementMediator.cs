/*
 * Runs the achievement screen. A "module_achievement" notification carries an AchievementVO, which
 * is shown in a view built from a prefab under the main container's root panel.
 * "menu_option_go_home" tears that view down. The view exists only between its first show and
 * OnClose. bIsShowing and ViewComponent together record that state, and OnClose resets both so the
 * next notification builds a fresh view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class AchievementMediator: GameModuleMediator
{
	public new const string NAME = "achievement_mediator";
	
	private bool bIsShowing = false;
	private Object ViewPrefab;
	private Transform ViewParentNode;
	
	AchievementVO data;
	
	public AchievementMediator( object view ) : base(AchievementMediator.NAME, view)
	{
	}
	
	public Transform ViewParent
	{
		set{ ViewParentNode = value; }
	}
	
	/// <summary>
	/// Builds the view only when none exists and none is showing; otherwise it returns the current
	/// ViewComponent, so the repeated reads in OnClose all get the same instance. The prefab's own
	/// z is kept while x and y are zeroed.
	/// </summary>
	public AchievementView AchievementViewObj{
		get{
			if(ViewComponent == null && !bIsShowing)
			{
				if(ViewPrefab == null)
				{
					ViewPrefab = Resources.Load("Prefabs/Achievement/AchievementView");	
				}
			
				GameObject go = Object.Instantiate(ViewPrefab) as GameObject;
				float zInitValue = go.transform.localPosition.z;
				
				go.transform.parent = MainContainer._instance.RootPanel.transform;
				go.transform.localPosition = new Vector3(0,0,zInitValue);
				go.transform.localScale = new Vector3(1, 1, 1);

				AchievementView view =go.GetComponent<AchievementView>();
				ViewComponent = view;
				bIsShowing = true;
			}
			return ViewComponent as AchievementView;
		}
	}
	
	override public string GetModuleName()
	{
		return "module_achievement";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notiList = base.ListNotificationInterests ();
		notiList.Add("module_achievement");
		notiList.Add("menu_option_go_home");
		return notiList;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		switch (notification.Name) 
		{
		case "module_achievement":
		{
			data = notification.Body as AchievementVO;
			AchievementView view = AchievementViewObj;
			if(view != null)
			{
				AchievementViewObj.SetContent(data);
				Push(false, true);
			}
			break;
		}
		case "menu_option_go_home":
		{
			// Checking bIsShowing first keeps the getter from building a new view just to close
			// it.
			if(bIsShowing)
			{
				AchievementView view = AchievementViewObj;
				if(view != null)
				{
					OnClose();
				}
			}
			break;
		}
		}
	}
	
	public override void OnModuleSwitchedIn()
	{
		MainContainer.SetBackground("Bg/bg_deck");
	}
	
	public override void OnModuleSwitchedOut()
	{

	}

	public void OnClose()
	{
	    // recycle the iconObject back into the pool
	    // so it can be reused next time when needed.

		AchievementViewObj.ReleaseItems();

		AchievementViewObj.Clear();
		AssetPool.Instance.Release(AssetPoolId.ACHIEVEMENT_ICON);
		AchievementView view = AchievementViewObj;
		Object.DestroyImmediate(view.gameObject);

		ViewComponent = null;
		// Dropping the prefab reference lets UnloadUnusedAssets free it, and the next show loads
		// it again.
		ViewPrefab = null;
		Resources.UnloadUnusedAssets();
		bIsShowing = false;
	}
}
