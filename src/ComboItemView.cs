using UnityEngine;

/// <summary>
/// One slot of a squad's table: a combo's icon, or a skill state's icon with the rounds it lasts.
/// </summary>
public class ComboItemView : MonoBehaviour
{
	public OTA_UITexture icon;
	public UISprite sp_skill;
	public UILabel lb_round;
	public Animation ani;

	public ComboItemVO data;
	public string mSkillType;

	/// <summary>
	/// Shows the combo's icon; null empties the slot.
	/// </summary>
	public void SetContent(ComboItemVO vo)
	{
		data = vo;
		icon.gameObject.SetActive(vo != null);
		if (vo != null)
		{
			icon.SetComboIcon(vo.skill.ToString());
		}
	}

	public void SetSkillIcon(string skillType, int rounds)
	{
		mSkillType = skillType;
		sp_skill.spriteName = "skill_state_" + skillType;
		sp_skill.gameObject.SetActive(true);
		lb_round.text = rounds > 1 ? rounds.ToString() : string.Empty;
	}

	/// <summary>
	/// Empties the skill state slot, at once or fading out.
	/// </summary>
	public void ClearSkillIcon(bool instantly)
	{
		if (!instantly && mSkillType != null)
		{
			ani.Rewind();
			ani.Play("SkillIconOut");
		}
		mSkillType = null;
		sp_skill.gameObject.SetActive(false);
		lb_round.text = string.Empty;
	}

	/// <summary>
	/// 1 plays the skill state icon's appearance, 2 the combo's activation.
	/// </summary>
	public void PlayAni(int type)
	{
		ani.Rewind();
		ani.Play(type == 1 ? "SkillIconIn" : "ComboActive");
	}
}
