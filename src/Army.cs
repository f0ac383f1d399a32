/*
 * Drives the on-screen view of one squad in a battle: four soldier views, an attack counter, an HP
 * bar, combo slots and skill-status icons. The owning ArmyForce calls Init once, then SetContent
 * for each battle, then the round methods (PlayAniSkill, Attack/AttackClearup,
 * Defend/DefendClearup, Revive) as the fight plays out. HP is written straight into mArmy.status,
 * while attack is tracked in the separate mLastATK so that status.ATK stays the base value. Timed
 * stat changes live in lastedAffectList; AddLastedAffect merges them by subtype and AttackClearup
 * counts them down and reverses their attack change when they expire.
 */
using UnityEngine;
using System.Collections.Generic;
using PrivetorUtilities;

public class Army : MonoBehaviour {

	public ArmyVO mArmy;
	public ArmyComboVO[] comboList;

	public GameObject soldierRoot;
	public Soldier soldierPrefab;
	public ComboTableView	comboTable,
							skillTable;

	public HpSlider			hpStat;

	public int				mIndex;

	public string squadName;

	public UILabel lb_index;
	public JumpingNumber aniAtk;
	public UILabel lb_hp;

	public GameObject go_mask;
	public GameObject go_mask_soldier;

	/// <summary>
	/// Holds exactly four soldiers, created in Awake; Init and the layout code index it as 0..3.
	/// </summary>
	private List<Soldier>	mSoldiers = new List<Soldier>();
	
	protected ArmyForce manager;

	public AniArmy aniArmyPrefab;
	private AniArmy aniArmy;
	public Animation aniAction;

	/// <summary>
	/// Created in Init, so Init must run before SetContent, Reset or AddLastedAffect touch it.
	/// </summary>
	public List<PKSkillLastedDetail> lastedAffectList;

	/// <summary>
	/// Slot found by the last EnableCombo; DisableCombo acts on it and it is never set back to
	/// null.
	/// </summary>
	private ComboItemView activeCombo;

	/// <summary>
	/// Builds the fixed pool of four soldiers and the animation object once; later battles reuse
	/// them through SetContent instead of creating new ones.
	/// </summary>
	void Awake() {
		for (int i = 0; i < 4; i++) {
			Soldier soldier = Instantiate (soldierPrefab) as Soldier;
			soldier.transform.parent = soldierRoot.transform;
			soldier.transform.localPosition = Vector3.zero;
			soldier.transform.localScale = Vector3.one;
			mSoldiers.Add(soldier);
		}

		aniArmy = Instantiate (aniArmyPrefab) as AniArmy;
		aniArmy.transform.parent = gameObject.transform;
		aniArmy.transform.localPosition = Vector3.zero;
		aniArmy.transform.localScale = Vector3.one;

		aniArmy.ani_army_action = aniAction;
	}

	/// <summary>
	/// Merges a timed effect by skillSubtype and returns a copy holding the change the UI should
	/// show. A matching entry is replaced only when the new priority is at least the stored one; a
	/// lower priority leaves the list alone and zeroes the returned lastRound, HP and ATK. Example
	/// of a replacement: stored RoundATK -30, new -50, mLastATK 10 gives a difference of -20,
	/// clamped to -10, so the entry stores -40 and the UI shows -10. The caller's object has its
	/// priority overwritten, and the list only ever holds copies.
	/// </summary>
	public PKSkillLastedDetail AddLastedAffect(PKSkillLastedDetail lastedEffect, int priority = 0)
	{
		PKSkillLastedDetail shownChange = new PKSkillLastedDetail().CopyFrom(lastedEffect);
		bool bFind = false;
		lastedEffect.priority = priority;
		for(int i = 0 ; i < lastedAffectList.Count ; i ++)
		{
			if(lastedAffectList[i].skillSubtype == lastedEffect.skillSubtype)
			{
				bFind = true;
				if(lastedEffect.priority >= lastedAffectList[i].priority)
				{
					//更新RoundHP
					int cutHp = lastedEffect.RoundHP - lastedAffectList[i].RoundHP;
					//更新RoundAtk
					int cutAtk = lastedEffect.RoundATK - lastedAffectList[i].RoundATK;
					cutAtk = GetRealCutATK(cutAtk);
					// The stored entry keeps what was really taken, so removing it later restores it.
					int storedAtk = lastedAffectList[i].RoundATK + cutAtk;
					
					lastedAffectList[i] = new PKSkillLastedDetail().CopyFrom(lastedEffect);
					lastedAffectList[i].RoundATK = storedAtk;
					// roundHP 和 roundATK写在这里，是为了UI更新显示数字
					shownChange.RoundHP = cutHp;
					shownChange.RoundATK = cutAtk;
				}else{
					shownChange.lastRound = 0;
					shownChange.RoundHP = 0;
					shownChange.RoundATK = 0;
				}
				break;
			}
		}
		// A new subtype is stored with its attack change clamped, while the returned RoundHP stays
		// as passed in.
		if(bFind == false)
		{
			PKSkillLastedDetail skillLasted = new PKSkillLastedDetail().CopyFrom(lastedEffect);
			int cutAtk = GetRealCutATK(lastedEffect.RoundATK);
			skillLasted.RoundATK = cutAtk;
			shownChange.RoundATK = cutAtk;
			lastedAffectList.Add(skillLasted);
		}
		return shownChange;
	}

	public List<PKSkillLastedDetail> GetLastedAffectList()
	{
		return lastedAffectList;
	}

	/// <summary>
	/// Lays out the soldiers for each side. For "self" the gap is 66 with z stepping by -10, so
	/// soldier 3 sits at x 198, z -30. The enemy uses a gap of 74 and z -1 for every soldier.
	/// </summary>
	public void Init(ArmyForce force) {
		manager = force;
		bool isSelf = (manager.GetActor() == "self");

		float gap = isSelf ? 66f : 74f;
		float scale = isSelf ? 0.5f : 0.57f;

		for (int i = 0; i < 4; i ++) {

			Soldier soldier = mSoldiers[i];
			soldier.transform.localPosition = new Vector3(i * gap, 0, isSelf ? -10 * i : -1);
			soldier.transform.localScale = new Vector3(scale, scale, 1);
		}

		float offset = (isSelf ? 100 : -120);
		aniArmy.transform.localPosition = new Vector3(0, offset, -150);

		aniArmy.ani_combo.transform.localPosition = new Vector3(0, isSelf ? 120 : -120, 0);

		lastedAffectList = new List<PKSkillLastedDetail> ();
	}

	/// <summary>
	/// Blanks every label, icon, soldier and combo slot and empties the timed-effect list, so
	/// nothing from a previous battle survives SetContent.
	/// </summary>
	void Reset() {
		aniArmy.Reset ();

		Utils.SetLabel(lb_index, mIndex + 1);
		Utils.SetLabel(aniAtk.lb_number, "0");
		aniAtk.lb_number.color = Color.white;
		hpStat.sliderValue = 0;

		soldierRoot.transform.localPosition = new Vector3 (0, 0, 0);
		
		foreach (ComboItemView item in skillTable.items) {
			item.ClearSkillIcon(true);
		}

		for (int i = 0; i < mSoldiers.Count; i ++) {
			mSoldiers[i].SetContent(null, null);
		}

		for (int i = 0; i < 4; i ++) {
			comboTable.GetItem(i).SetContent(null);
		}

		lastedAffectList.Clear ();
	}

	/// <summary>
	/// An army with no cards stays in the blank state from Reset. Otherwise mLastATK starts at the
	/// base ATK, and only the first min(4, cards) soldiers and the first min(4, combos) combo slots
	/// are filled. For example, HP 300 of maxHP 1200 sets the slider to 0.25.
	/// </summary>
	public void SetContent(ArmyVO armyVo, ArmyComboVO[] comboVo) {
		Reset ();

		mArmy = armyVo;
		comboList = comboVo;
		
		if (mArmy.cards != null && mArmy.cards.Length > 0) {
			mLastATK = mArmy.status.ATK;
			aniAtk.SetInstantly(mArmy.status.ATK.ToString(), mArmy.status.ATK);
			Utils.SetLabel(lb_hp, mArmy.status.HP);
			hpStat.sliderValue = mArmy.status.HP * 1.0f / mArmy.status.maxHP;
			for (int i = Mathf.Min(mSoldiers.Count, mArmy.cards.Length) - 1; i >= 0; i --) {
				mSoldiers[i].SetContent(mArmy.cards[i], manager.GetActor());
			}

			for (int i = 0, count = Mathf.Min(4, comboList.Length); i < count; i ++) {
				comboTable.GetItem(i).SetContent(comboList[i]);
			}
			
			ShowMask();
		}
	}

	void MoveSoldiers(List<int> arr, bool quickMove = true) {
		foreach (int n in arr) {
			MoveSoldier(n, quickMove);
		}
	}

	/// <summary>
	/// Does nothing when no soldier holds a card with this id.
	/// </summary>
	public void MoveSoldier(int id, bool quickMove = true) {
		Soldier soldier = GetSoldierById(id);
		if (soldier != null) {
			soldier.HighLight(true);
			soldier.Move(manager.GetActor(), quickMove);
		}
	}

	/// <summary>
	/// Refreshes the icon already showing this type if there is one, otherwise fills the first
	/// empty slot. If every slot holds another type, nothing is shown, and a round count below 1
	/// shows nothing at all.
	/// </summary>
	public void MarkOneSkill(string skillType, int continueRound = 1)
	{
		if (continueRound < 1) { return; }
		bool isExist = false;
		foreach (ComboItemView item in skillTable.items) {
			if (item.mSkillType == skillType) {
				isExist = true;
				item.SetSkillIcon(skillType, continueRound);
				item.PlayAni(1);
				return;
			}
		}
		if (isExist == false) {
			foreach (ComboItemView item in skillTable.items) {
				if (item.mSkillType == null) {
					item.SetSkillIcon(skillType, continueRound);
					item.PlayAni(1);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Applies one skill hit to this squad. The HP change is collected in newHP and applied last,
	/// after the attack and timed effects have been handled.
	/// </summary>
	public void PlayAniSkill(PkSkill skill) {
		PkSkillDetail detail = skill.skillDetail;

		HDebug.Log ("Army is Using skill, detail: hp=" + detail.HP + " atk=" + detail.ATK + " avoidHurt=" + detail.AvoidHurt + "\n");

		int newHP = detail.HP;
		if (detail.HP > 0) {
			aniArmy.PlayAni_Use_AddHP();
		} else if (detail.HP < 0) {
			//判断有没有减伤技能
			if (detail.avoidMagicHurtDetail != null) {
				bool bContinue = true;
				foreach(AvoidMagicHurtDetail item in detail.avoidMagicHurtDetail)
				{
					// Only the entry for this squad reduces the damage: HP -200 with avoidValue
					// 150 becomes -50. If no entry matches, bContinue stays true and the
					// avoidMagic icon is cleared.
					if(item.squad == squadName)
					{
						newHP += item.avoidValue;
						bContinue = item.useOut;
						break;
					}
				}
				if(bContinue)
				{
					foreach (ComboItemView itemView in skillTable.items) {
						if(itemView.mSkillType == "avoidMagic")
						{
							itemView.ClearSkillIcon(false);
						}
					}
				}
			}
			aniArmy.PlayAni_Use_CutHP();
		}

		if (detail.ATK > 0) {
			this.MarkOneSkill("atk+", 1);
			PKSkillLastedDetail pk = new PKSkillLastedDetail();
			pk.skillSubtype = skill.skill.ToString ();
			pk.lastRound = 1;
			pk.RoundATK = detail.ATK;
			// Records the boost as a one-round timed effect, so AttackClearup takes it back off
			// after the next attack.
			AddLastedAffect (pk);
			UpdateATK (skill.skillDetail.ATK);
			aniArmy.PlayAni_Use_Buff ();
		}else if(detail.ATK < 0){
			MarkOneSkill("atk-", 1);
			// Clamped so that the displayed attack cannot fall below zero: with mLastATK 40 and
			// ATK -100 the cut becomes -40. AddLastedAffect runs before UpdateATK, so both clamps
			// see the same mLastATK and agree.
			int realCutAtk = GetRealCutATK(skill.skillDetail.ATK);
			PKSkillLastedDetail pk = new PKSkillLastedDetail();
			pk.skillSubtype = skill.skill.ToString ();
			pk.RoundATK = realCutAtk;
			pk.lastRound = 1;
			AddLastedAffect (pk);
			UpdateATK (realCutAtk);
			aniArmy.PlayAni_Use_Debuff();
		}

		if (detail.AvoidHurt > 0) {
			aniArmy.PlayAni_Use_AvoidMagic();
			MarkOneSkill("avoidHurt", 1);
		}
		if (detail.stun > 0) {
			MarkOneSkill("stun", 1);
			aniArmy.PlayAni_Use_Stun();
		}
		if (detail.freeze > 0) {
			MarkOneSkill("freeze", 1);
			aniArmy.PlayAni_Use_Freeze();
		}
		if (detail.silence > 0) {
			MarkOneSkill("silence", 1);
			aniArmy.PlayAni_Use_Silence();
		}
		
		if (detail.AvoidMagicHurt > 0) {
			aniArmy.PlayAni_Use_AvoidMagic();
			MarkOneSkill("avoidMagic", 1);
		}
		
		if (detail.TriggerPossibleAdd < 0) {
			MarkOneSkill("skillDown", 1);
			aniArmy.PlayAni_Use_Debuff();
		} else if (detail.TriggerPossibleAdd > 0) {
			MarkOneSkill("skillUp", 1);
			aniArmy.PlayAni_Use_Buff();
		}
		
		// lasted skill 
		PKSkillLastedDetail pkLasted = skill.lastSkillDetail;
		if(pkLasted != null)
		{
			pkLasted.skillSubtype = skill.subType;
			PKSkillLastedDetail finalLasted = AddLastedAffect (pkLasted, skill.priority);
			
			// After a lower-priority merge this is 0, so MarkOneSkill shows no icon for it.
			int lastRound = finalLasted.lastRound;
			
			//Rejuvenation Bleeding Poison
			if (skill.subType == "Rejuvenation") {
				MarkOneSkill("rejuvenation", lastRound);
			} else if (skill.subType == "Bleeding") {
				MarkOneSkill("bleeding", lastRound);
			} else if (skill.subType == "Poison") {
				MarkOneSkill("poisoned", lastRound);
			} else if (skill.subType == "Enrage") {
				MarkOneSkill("enrage", lastRound);
				//special type
				UpdateATK(finalLasted.RoundATK);
			} else if (skill.subType == "Curse") {
				MarkOneSkill("curse", lastRound);
				//special type
				UpdateATK(finalLasted.RoundATK);
			}
		}
		
		// do update
		UpdateHP (newHP);
	}

	/// <summary>
	/// A zero value plays no animation, but it still passes through UpdateHP.
	/// </summary>
	public void playAniLastedAffect(int roundHP)
	{
		if (roundHP > 0) {
			aniArmy.PlayAni_Use_AddHP();
		} else if (roundHP < 0) {
			aniArmy.PlayAni_Use_CutHP();
		}
		
		UpdateHP (roundHP);
	}

	public void playAniFeedback(PKFeedback skillFeedback)
	{
		if (skillFeedback.HP > 0) {
			aniArmy.PlayAni_Use_AddHP();
		} else if (skillFeedback.HP < 0) {
			aniArmy.PlayAni_Use_CutHP();
		}
		
		UpdateHP (skillFeedback.HP);
	}

	// 复活
	public void Revive(PkSkill combo) {
		ShowMask (false);
		EnableCombo (combo);
		aniArmy.PlayAni_Use_Riveve ();

		FPSDisplay.SetTimeout (2000, () => {
			if(combo.comboShouldRemove)
			{
				DisableCombo();
			}
			UpdateHP (combo.skillDetail.Revive);
			ShowMask (true);
			this.manager.OnArmyRevive();
		});
	}

	/// <summary>
	/// Matches the combo slot by skill. If no slot matches, activeCombo keeps whatever slot it held
	/// before.
	/// </summary>
	public void EnableCombo(PkSkill combo) {

		// play animation of showing combo
		aniArmy.PlayAni_ShowComboInfo(combo, manager.GetActor());

		for (int i = 0; i < 4; i++) {
			ComboItemView newCome = comboTable.GetItem(i);
			if (newCome.data != null && newCome.data.skill == combo.skill) {
				activeCombo = newCome;
				newCome.PlayAni(2);
				break;
			}
		}
	}

	/// <summary>
	/// Slots whose combo carries an HPEffect, ATKEffect, HPMax or ATKMax type are kept on screen;
	/// any other active combo slot is emptied.
	/// </summary>
	public void DisableCombo()
	{
		if (activeCombo != null) {
			ArmyComboVO data = activeCombo.data as ArmyComboVO;

			if (data != null && data.skillType.Length > 0) {
				foreach (string type in data.skillType) {
					if (type == "HPEffect" || type == "ATKEffect" || type == "HPMax" || type == "ATKMax") {
						return;
					}
				}
			}

			activeCombo.SetContent(null);
		}
	}

	/// <summary>
	/// Clears only the HP-over-time icons once the timed-effect phase of a round is over.
	/// </summary>
	public void lastedAffectClean()
	{
		foreach (ComboItemView item in skillTable.items) {
			if (item.mSkillType == "rejuvenation" || 
			    item.mSkillType == "bleeding" || 
			    item.mSkillType == "poisoned") {
				item.ClearSkillIcon(false);
			}
		}
	}

	public void Attack() {
		string action = manager.GetActor() == "self" ? "ArmyAttack" : "EnemyAttack";
		aniArmy.PlayAni_ArmyAction (action);
	}

	/// <summary>
	/// Clears every icon except the protection and HP-over-time ones, then advances each timed
	/// effect that changes attack. It loops backwards so that RemoveAt does not skip entries. An
	/// expired effect has its attack change reversed: RoundATK -40 with lastRound 1 reaches counter
	/// 1, gives UpdateATK(+40) and is removed. Attack snaps back to base only when no entry changed
	/// attack at the start of this call.
	/// </summary>
	public void AttackClearup() {
		aniArmy.Clean ();
		foreach (ComboItemView item in skillTable.items) {
			if (item.mSkillType != "avoidHurt" && 
			    item.mSkillType != "avoidMagic" && 
			    item.mSkillType != "rejuvenation" && 
			    item.mSkillType != "bleeding" && 
			    item.mSkillType != "poisoned") {
				item.ClearSkillIcon(false);
			}
		}
		
		bool noAtkEffect = true;
		for (int i = lastedAffectList.Count - 1; i > -1; i--) {
			if (lastedAffectList [i].RoundATK != 0)
			{
				noAtkEffect = false;
				lastedAffectList[i].roundCounter ++;
				if (lastedAffectList[i].roundCounter >= lastedAffectList[i].lastRound)
				{
					UpdateATK(-lastedAffectList[i].RoundATK);
					lastedAffectList.RemoveAt(i);
				}
			}
		}
		if (noAtkEffect) {
			RestoreATK();
		}
	}

	public void Defend() {
		ShowMask (false);
		aniArmy.PlayAni_Attack();

		string action = manager.GetActor() == "self" ? "ArmyDefend" : "ArmyDefend";
		aniArmy.PlayAni_ArmyAction (action);
	}

	/// <summary>
	/// The avoidHurt icon survives only when this round's defence was avoided.
	/// </summary>
	public void DefendClearup(bool bAvoidHurt) {
		ShowMask ();
		aniArmy.Clean ();
		foreach (ComboItemView item in skillTable.items) {
			if (item.mSkillType == "avoidHurt" && !bAvoidHurt) {
				item.ClearSkillIcon(false);
			}
		}
	}
	
	public bool mIsDead = false;
	
	/// <summary>
	/// Zero HP marks the squad dead, notifies the force and plays the death sound.
	/// </summary>
	void SetLife(int hp)
	{
		mIsDead = (hp == 0);
		Utils.SetLabel(lb_hp, hp);
		if (mIsDead) {
			manager.SetDisable(this);
			
			SoundHelper.PlaySFX("SFX/TeamDeath");
		}
	}

	/// <summary>
	/// Clamps HP to the range 0..maxHP: HP 100, maxHP 500 and a delta of -150 give 0, which kills
	/// the squad. The floating text shows the raw delta, not the clamped amount.
	/// </summary>
	public void UpdateHP(int hurtHP, bool bAni = true) {
		mArmy.status.HP += hurtHP;
		mArmy.status.HP = Mathf.Max(0, Mathf.Min(mArmy.status.HP, mArmy.status.maxHP));
		hpStat.sliderValue = mArmy.status.HP * 1.0f / mArmy.status.maxHP;
		SetLife(mArmy.status.HP);
		
		if (bAni && hurtHP != 0) {
			aniArmy.PlayAni_AddHP_Text(hurtHP);
		}
	}

	/// <summary>
	/// The attack currently displayed, including buffs and cuts. status.ATK keeps the base value,
	/// which UpdateATK compares against to choose the label colour.
	/// </summary>
	private int mLastATK = 0;


	/// <summary>
	/// Positive values pass through unchanged. A cut deeper than the current attack is limited to
	/// -mLastATK: with 30 and -50 the result is -30.
	/// </summary>
	public int GetRealCutATK(int hurtAtk)
	{
		int realCutAtk = hurtAtk;
		
		if (mLastATK + hurtAtk < 0) {
			realCutAtk = - mLastATK;
		}
		return realCutAtk;
	}

	/// <summary>
	/// Floors attack at 0. The label is green above base, red below base and white at base.
	/// </summary>
	public void UpdateATK(int hurtAtk) {
		mLastATK += hurtAtk;
		mLastATK = Mathf.Max (0, mLastATK);
		aniAtk.number = mLastATK;

		int diff = mLastATK - mArmy.status.ATK;
		aniAtk.lb_number.color = (diff == 0 ? Color.white : (diff > 0 ? Color.green : Color.red));
	}
	public void RestoreATK() {
		mLastATK = mArmy.status.ATK;
		aniAtk.number = mLastATK;
		aniAtk.lb_number.color = Color.white;
	}

	private Soldier GetSoldierById(int id) {
		return mSoldiers.Find((Soldier s) => { return s.data != null && s.data.id == id; });
	}
	
	public GameObject Copy() {
		return Instantiate (soldierRoot) as GameObject;
	}

	/// <summary>
	/// Sizes the soldier mask to the width of the soldiers' widget bounds plus 1, keeping its
	/// height.
	/// </summary>
	public void ShowMask(bool flag = true)
	{
		go_mask.SetActive (flag);
		go_mask_soldier.SetActive (flag);

		Bounds b = NGUIMath.CalculateRelativeWidgetBounds (soldierRoot.transform);
		float width = b.size.x;

		Vector3 oldScale = go_mask_soldier.transform.localScale;
		go_mask_soldier.transform.localScale = new Vector3 (width + 1, oldScale.y, 1);
	}
}
