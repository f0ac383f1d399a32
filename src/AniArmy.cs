using UnityEngine;

/// <summary>
/// The animations over a squad or a boss: its action clip on the owner's Animation, hit and skill
/// effects, the HP change text and the combo banner.
/// </summary>
public class AniArmy : MonoBehaviour
{
	public Animation ani_army_action;
	public Animation ani_effect;
	public Animation ani_combo;
	public UILabel lb_combo;
	public UILabel lb_hp;

	public void Reset()
	{
		Clean();
		lb_hp.text = string.Empty;
		ani_combo.gameObject.SetActive(false);
	}

	public void Clean()
	{
		ani_effect.Stop();
		ani_effect.gameObject.SetActive(false);
	}

	public void PlayAni_ArmyAction(string clip)
	{
		ani_army_action.Rewind();
		ani_army_action.Play(clip);
	}

	public void PlayAni_Attack()
	{
		PlayEffect("Hit");
	}

	public void PlayAni_AddHP_Text(int hp)
	{
		lb_hp.text = hp > 0 ? "+" + hp : hp.ToString();
		lb_hp.color = hp > 0 ? Color.green : Color.red;
		TweenAlpha.Begin(lb_hp.gameObject, 1f, 0f).from = 1f;
	}

	public void PlayAni_Use_AddHP()
	{
		PlayEffect("AddHP");
		SoundHelper.PlaySFX("SFX/Combat/Heal");
	}

	public void PlayAni_Use_CutHP()
	{
		PlayEffect("CutHP");
	}

	public void PlayAni_Use_Buff()
	{
		PlayEffect("Buff");
		SoundHelper.PlaySFX("SFX/Combat/Buff");
	}

	public void PlayAni_Use_Debuff()
	{
		PlayEffect("Debuff");
		SoundHelper.PlaySFX("SFX/Combat/DeBuff");
	}

	public void PlayAni_Use_AvoidMagic()
	{
		PlayEffect("AvoidMagic");
	}

	public void PlayAni_Use_Stun()
	{
		PlayEffect("Stun");
	}

	public void PlayAni_Use_Freeze()
	{
		PlayEffect("Freeze");
	}

	public void PlayAni_Use_Silence()
	{
		PlayEffect("Silence");
	}

	public void PlayAni_Use_Riveve()
	{
		PlayEffect("Revive");
	}

	/// <summary>
	/// The banner with the combo's name, played for the own side or for the other.
	/// </summary>
	public void PlayAni_ShowComboInfo(PkSkill combo, string actor)
	{
		ani_combo.gameObject.SetActive(true);
		lb_combo.text = DataStr.getString("skill.name." + combo.skill);
		ani_combo.Rewind();
		ani_combo.Play(actor == "self" ? "ComboSelf" : "ComboEnemy");
	}

	private void PlayEffect(string clip)
	{
		ani_effect.gameObject.SetActive(true);
		ani_effect.Rewind();
		ani_effect.Play(clip);
	}
}
