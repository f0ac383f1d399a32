/*
 * Boss used in guild fights. It keeps BossForce's display and HP clamping, reports each new HP
 * ratio through OnHpChanged, and plays death by running a colour tween on the boss texture instead
 * of the BossDie clip and smoke.
 */
using System;
using System.Collections;
using PrivetorUtilities;
using UnityEngine;

public class GuildBossForce : BossForce
{
    /// <summary>
    /// Receives the slider's target ratio after every UpdateHP call.
    /// </summary>
    public Action<float> OnHpChanged;
    public TweenColor bossTextureTween;

    /// <summary>
    /// Stores mBattle directly instead of calling base.SetContent. Unlike BossForce, it does not
    /// call aniArmy.Clean or set the level label. Resetting and disabling the tween returns the
    /// texture to its starting colour for a new fight.
    /// </summary>
    public override void SetContent(BattleInfoVO data)
    {
        mBattle = data;
        aniArmy.Reset();  

        string bossImgId = data.boss.imgID.ToString();
        int version = GDSProxy.Instance.GetOTAResVersion(bossImgId, "1");
        ota_boss.SetBossRes(bossImgId, version);
        ota_boss.transform.localScale = new Vector3(541f, 761f, 1f);

        string bossName = DataStr.getString("card.name." + data.boss.cardId);
        PrivetorUtilities.Utils.SetLabel(lb_bossName, bossName);
        PrivetorUtilities.Utils.SetLabel(lb_bossHP, data.boss.HP);

        maxHp = data.boss.maxHP;
        lastHp = data.boss.HP;

        slider_hp.sliderValue = lastHp/maxHp;

        ani.transform.localScale = Vector3.one;

        bossTextureTween.ResetToBegin();
        bossTextureTween.enabled = false;
    }

    public override void UpdateHP(int hurtHP, bool bAni = true)
    {
        lastHp += hurtHP;
        lastHp = Mathf.Max(0f, Mathf.Min(lastHp, maxHp));
        slider_hp.sliderValue = lastHp/maxHp;
        PrivetorUtilities.Utils.SetLabel(lb_bossHP, Mathf.FloorToInt(lastHp));

        if (bAni && hurtHP != 0)
        {
            aniArmy.PlayAni_AddHP_Text(hurtHP);
        }

        // Reports HpSlider's target value, not the bar's animated position; for example, lastHp
        // 250 of 1000 reports 0.25.
        if(OnHpChanged != null) OnHpChanged(slider_hp.sliderValue);
    }

    /// <summary>
    /// No smoke effect plays here, unlike BossForce.
    /// </summary>
    public override void OnDefeated()
    {
        StartCoroutine(PlayBossDieAni());
    }

    /// <summary>
    /// This new method hides BossForce.PlayBossDieAni, and OnDefeated above calls this version. The
    /// 0.625 s delay matches the boss death sound timing.
    /// </summary>
    public IEnumerator PlayBossDieAni()
    {
        bossTextureTween.ResetToBegin();
        bossTextureTween.Play(true);
        yield return new WaitForSeconds(0.125f*5);
        SoundHelper.PlaySFX("SFX/Boss/Death");
    }
}
