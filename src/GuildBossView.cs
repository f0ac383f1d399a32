using System;
using System.Collections.Generic;
using PrivetorLab.Core;
using UnityEngine;

/// <summary>
/// The guild raid screen: the boss with the fights offered against it, the playback of a fight
/// (the own army as host against the guild boss as guest), then the win or defeat panel.
/// </summary>
public class GuildBossView : BaseFighting
{
	public IActionHandler actionHandler;

	public ArmyForce armyForce;
	public GuildBossForce bossForce;

	public GameObject go_boss;
	public GameObject go_dialog;
	public GameObject go_win;
	public GameObject go_defeat;

	public OTA_UITexture ota_boss;
	public UILabel lb_bossName;
	public UILabel lb_bossHP;
	public UISlider slider_bossHP;
	public UITable childTable;
	public UILabel childPrefab;

	private List<UILabel> childItems = new List<UILabel>();

	public override void Awake()
	{
		host = armyForce;
		guest = bossForce;
		bossForce.OnHpChanged = delegate(float value) { slider_bossHP.sliderValue = value; };
		base.Awake();
	}

	/// <summary>
	/// Shows the boss and one button per fight offered, labelled with the BP that fight takes.
	/// </summary>
	public void SetContent(ViewBossVO vo)
	{
		ShowBattle(false);
		go_dialog.SetActive(vo.openDialog);

		BossItemVO boss = vo.battle.boss;
		string bossImgId = boss.imgID.ToString();
		ota_boss.SetBossRes(bossImgId, GDSProxy.Instance.GetOTAResVersion(bossImgId, "1"));
		lb_bossName.text = DataStr.getString("card.name." + boss.cardId);
		lb_bossHP.text = boss.HP + "/" + boss.maxHP;
		slider_bossHP.sliderValue = boss.maxHP > 0 ? (float)boss.HP / boss.maxHP : 0f;

		int count = vo.childs == null ? 0 : vo.childs.Length;
		for (int i = childItems.Count; i < count; i++)
		{
			UILabel item = Instantiate(childPrefab) as UILabel;
			item.name = "child" + i;
			item.transform.parent = childTable.transform;
			item.transform.localScale = childPrefab.transform.localScale;
			childItems.Add(item);
		}
		int totalCost = PlayerInfoProxy.GetPlayerInfo().totalCost;
		for (int i = 0; i < childItems.Count; i++)
		{
			childItems[i].gameObject.SetActive(i < count);
			if (i < count)
			{
				ChildBossVO child = vo.childs[i];
				childItems[i].text = (child.costLimit > 0 ? Math.Min(child.costLimit, totalCost) : totalCost).ToString();
				UIEventListener.Get(childItems[i].gameObject).onClick = delegate(GameObject go) { DoAction("BeginFight", child); };
			}
		}
		childTable.repositionNow = true;
	}

	public void SetBattle(GuildBossBattle vo)
	{
		ShowBattle(true);
		SetBattleData(vo.battle);
		Play();
	}

	public void ShowWinResult(GuildBossBattle vo)
	{
		MainContainer.DisableTouch(false);
		go_win.SetActive(true);
	}

	public void ShowDefeatedResult(GuildBossBattle vo)
	{
		MainContainer.DisableTouch(false);
		go_defeat.SetActive(true);
	}

	private void ShowBattle(bool battle)
	{
		go_boss.SetActive(!battle);
		go_win.SetActive(false);
		go_defeat.SetActive(false);
		btnSkip.SetActive(battle);
		hurtMask.gameObject.SetActive(false);
		armyForce.gameObject.SetActive(battle);
		bossForce.gameObject.SetActive(battle);
		if (battle)
		{
			go_dialog.SetActive(false);
		}
	}

	private void DoAction(string action, object data)
	{
		if (actionHandler != null)
		{
			actionHandler.handleAction(action, data, this);
		}
	}

	void OnCloseDialog()
	{
		go_dialog.SetActive(false);
	}

	void OnQuit()
	{
		DoAction("QuitBoss", null);
	}

	void OnViewStatus()
	{
		DoAction("ViewStatus", null);
	}

	void OnContinue()
	{
		go_defeat.SetActive(false);
		DoAction("ContinueFight", null);
	}

	/// <summary>
	/// Closes the win or defeat panel: a level gained in the fight is shown, and the boss is
	/// fetched again.
	/// </summary>
	void OnResultClose()
	{
		go_win.SetActive(false);
		go_defeat.SetActive(false);
		DoAction("LevelUpProcess", null);
		DoAction("ReEnterBoss", null);
	}
}
