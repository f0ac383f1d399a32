using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// One achievement row: icon, title, description, progress, the claim button and the rewards
/// list that opens below the row. A row first built below the screen fills its icon and rewards
/// once it is shown.
/// </summary>
public class AchievementItemView : MonoBehaviour
{
	public OTA_UITexture Icon;
	public UILabel TitleLabel;
	public UILabel DescLabel;
	public UILabel ProgressLabel;
	public UISlider ProgressBar;
	public UIImageButton ClaimButton;
	public GameObject ClaimedMark;
	public GameObject RewardsToggle;
	public GameObject RewardsList;
	public UIGrid RewardsGrid;
	public ItemObj ItemObjPrefab;

	public AchievementView Owner { get; set; }
	public bool bRewardsListExpanded { get; private set; }

	private AchievementItemVO data;
	private bool bFilled;

	void Awake()
	{
		UIEventListener.Get(ClaimButton.gameObject).onClick = OnClaimClick;
		UIEventListener.Get(RewardsToggle).onClick = OnRewardsToggleClick;
	}

	public void SetContent(AchievementItemVO vo, bool bDeferFill)
	{
		data = vo;
		Utils.SetLabel(TitleLabel, vo.GetTitle());
		Utils.SetLabel(DescLabel, vo.GetDescription());
		int total = vo.GetTotalStep();
		int cur = Mathf.Min(vo.GetCurrentStep(), total);
		Utils.SetLabel(ProgressLabel, cur + "/" + total);
		ProgressBar.sliderValue = total > 0 ? (float)cur / total : 1f;
		RewardsList.SetActive(bRewardsListExpanded);
		UpdateClaimState();
		if (!bDeferFill)
		{
			Fill();
		}
	}

	/// <summary>
	/// Completed rows can be claimed once; claimed rows show the claimed mark instead.
	/// </summary>
	private void UpdateClaimState()
	{
		ClaimButton.gameObject.SetActive(!data.IsClaimed());
		ClaimButton.isEnabled = data.IsCompleted() && !data.IsClaimed();
		ClaimedMark.SetActive(data.IsClaimed());
	}

	private void Fill()
	{
		bFilled = true;
		Icon.SetMiscRes(data.imageName, false, AssetPoolId.ACHIEVEMENT_ICON);
		if (data.Rewards == null)
		{
			return;
		}
		foreach (RewardBaseVO reward in data.Rewards)
		{
			if (reward == null)
			{
				continue;
			}
			ItemObj item = Instantiate(ItemObjPrefab) as ItemObj;
			item.transform.parent = RewardsGrid.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			reward.fixData();
			item.SetContent(reward);
		}
		RewardsGrid.repositionNow = true;
	}

	/// <summary>
	/// Called by the list as the row enters or leaves the visible window.
	/// </summary>
	public void SetActive(bool active)
	{
		if (active && !bFilled && data != null)
		{
			Fill();
		}
	}

	void OnRewardsToggleClick(GameObject go)
	{
		Owner.AddExpandingItemsNumber();
		bRewardsListExpanded = !bRewardsListExpanded;
		RewardsList.SetActive(bRewardsListExpanded);
		Owner.RepositionItems();
		Owner.DecreaseExpandingItemsNumber();
	}

	void OnClaimClick(GameObject go)
	{
		AchievementProxy proxy = ApplicationFacade.Instance.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;
		ClaimButton.isEnabled = false;
		proxy.ClaimAchievements(data.ID, OnClaimReply);
	}

	private void OnClaimReply(BaseVO vo)
	{
		if (vo.success)
		{
			data.bClaimed = true;
		}
		UpdateClaimState();
	}
}
