/*
 * Boss side of a fight: it shows the boss image, name, HP and level, and keeps HP in lastHp,
 * clamped to between 0 and maxHp and mirrored on the HP slider. Attack and Defend start animations
 * on an AniArmy child and raise their end events from coroutines after 1 s. Awake creates that
 * child, so SetContent and every action depend on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossForce : BaseForce
{
    public float maxHp = 1;
    public HpSlider slider_hp;

    public UILabel lb_bossName;
    public UILabel lb_bossHP;
    public OTA_UITexture ota_boss;
    /// <summary>
    /// Current HP as a float; UpdateHP adds to it and clamps it.
    /// </summary>
    public float lastHp = 0;
    public UILabel lb_bossLv;

    public Animation ani;
    public EffectObject go_smokeRoot;

    public AniArmy aniArmyPrefab;
    protected AniArmy aniArmy;

    private void Awake()
    {
        if (go_smokeRoot != null)
        {
            go_smokeRoot.Stop();
        }

        aniArmy = Instantiate(aniArmyPrefab) as AniArmy;
        aniArmy.transform.parent = this.gameObject.transform;
        // Places the animation object below and in front of the boss, at (0, -250, -100) local.
        aniArmy.transform.localPosition = new Vector3(0, -250, -100);
        aniArmy.transform.localScale = Vector3.one;

        aniArmy.ani_army_action = ani;
    }

    private void OnDisable()
    {
        if (go_smokeRoot != null)
        {
            go_smokeRoot.Stop();
        }
    }

    public override void SetContent(BattleInfoVO data)
    {
        base.SetContent(data);

        // Clears the animations of any earlier fight before new data is shown.
        aniArmy.Reset();  
        aniArmy.Clean();  

        string bossImgId = data.boss.imgID.ToString();
        int version = GDSProxy.Instance.GetOTAResVersion(bossImgId, "1");
        ota_boss.SetBossRes(bossImgId, version);
        ota_boss.transform.localScale = new Vector3(541f, 761f, 1f);

        string bossName = DataStr.getString("card.name." + data.boss.cardId);
        PrivetorUtilities.Utils.SetLabel(lb_bossName, bossName);
        PrivetorUtilities.Utils.SetLabel(lb_bossHP, data.boss.HP);
        PrivetorUtilities.Utils.SetLabel(lb_bossLv, data.boss.level);

        maxHp = data.boss.maxHP;
        lastHp = data.boss.HP;

        // For example, HP 600 of maxHP 1000 sets the slider to 0.6.
        slider_hp.sliderValue = lastHp/maxHp;

        ani.transform.localScale = Vector3.one;
    }

    public override void Attack(BaseForce defender)
    {
        aniArmy.PlayAni_ArmyAction("BossAttack");
        StartCoroutine(WaitForAttackEnd());
    }

    public IEnumerator WaitForAttackEnd()
    {
        // The end event fires before the attack sound, so the next step starts together with the
        // sound.
        yield return new WaitForSeconds(1.0f);
        OnAttackEnd();

        SoundHelper.PlaySFX("SFX/Boss/Attack");
    }

    public override void Defend()
    {
        aniArmy.PlayAni_Attack();
        aniArmy.PlayAni_ArmyAction("BossDefend");
        // HP drops at the start of the defend animation, and the end event follows 1 s later.
        UpdateHP(mRound.hurtHP);

        StartCoroutine(WaitForDefendEnd());
    }

    public IEnumerator WaitForDefendEnd()
    {
        yield return new WaitForSeconds(1.0f);
        OnDefendEnd();
    }

    public override void UpdateHP(int hurtHP, bool bAni = true)
    {
        // hurtHP is added, so a negative value is damage. For example, lastHp 100 with hurtHP -150
        // gives -50, which clamps to 0; the label shows the floored value.
        lastHp += hurtHP;
        lastHp = Mathf.Max(0, Mathf.Min(lastHp, maxHp));
        slider_hp.sliderValue = lastHp/maxHp;
        PrivetorUtilities.Utils.SetLabel(lb_bossHP, Mathf.FloorToInt(lastHp));

        if (bAni && hurtHP != 0)
        {
            aniArmy.PlayAni_AddHP_Text(hurtHP);
        }
    }

    /// <summary>
    /// The HP sign picks the heal or cut animation and the ATK sign picks buff or debuff; zero
    /// plays neither. Unlike the base version, this raises no end event.
    /// </summary>
    public override void UseSkill(PkSkill skill)
    { 
        PkSkillDetail detail = skill.skillDetail;
        if (detail.HP > 0)
        {
            aniArmy.PlayAni_Use_AddHP();
        }
        else if (detail.HP < 0)
        {
            aniArmy.PlayAni_Use_CutHP();
        }

        if (detail.ATK > 0)
        {
            aniArmy.PlayAni_Use_Buff();
        }
        else if (detail.ATK < 0)
        {
            aniArmy.PlayAni_Use_Debuff();
        }
        UpdateHP(skill.skillDetail.HP);
    }

    public override void OnDefeated()
    {
        StartCoroutine(PlayBossDieAni());
        if (go_smokeRoot != null)
        {
            go_smokeRoot.Play();
        }
    }

    public IEnumerator PlayBossDieAni()
    {
        ani.Rewind();
        ani.Play("BossDie");
        // The death sound starts 0.625 s into the BossDie clip.
        yield return new WaitForSeconds(0.625f);
        SoundHelper.PlaySFX("SFX/Boss/Death");
    }
}
