/*
 * Runs the player's side of a battle round through three Army views, one per squad, named squad1
 * to squad3. Prepare picks the round's fighter from mRound. The base class then drives phases such
 * as Embattle, Attack, Defend, skill lists and Revive, and each phase ends after coroutine or
 * timeout delays by calling the matching On...End callback. Skills are shown one after another:
 * each ShowCardSkill or ShowSquadCombo coroutine calls _showNextSkill when it finishes, until
 * mSkills runs out. GetArmyList and GetComboList are virtual, so a subclass can feed other squads
 * through the same flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyForce : BaseForce {
	public Army armyPrefab;
	protected List<Army> armyViews;

	public ArmySkill skillPanel;
	
	protected Army fighter;

	private int nSkill;
	private bool mIsCombo;
	private PkSkill[] mSkills;

	/// <summary>
	/// Extra x shift per focus index (row) and view index (column), scaled by the 0.35 growth and
	/// armyWidth in FocusOn.
	/// </summary>
	private float[,] offsetTB = new float[,] {
		{ 0.5f, 0.75f, 0.25f},
		{-0.25f, 0.0f, 0.25f},
		{-0.25f, -0.75f, -0.50f}
	};
	private float maxScale = 1.35f;
	private float armyWidth = 310f;

	private float mFocusDuration = 0.2f;
	private float mFocusLostDuration = 0.15f;

	public override string GetActor()
	{
		return "self";
	}

	public void Awake() {
		InitSelf ();
	}

	private void InitSelf() {
		armyViews = new List<Army>();

		// The three views sit 320 apart at x -320, 0 and 320, with z 0, -1 and -2 so that later
		// views are drawn in front.
		for (int i = 0; i < 3; i ++) {
			Army view = Instantiate(armyPrefab) as Army;
			view.transform.parent = this.transform;
			view.transform.localPosition = new Vector3((i - 1) * 320, 0, -i);
			view.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			view.mIndex = i;
			view.squadName = ParseSquadName(i);
			view.Init(this);
			armyViews.Add(view);
		}
	}
	
	public virtual ArmyVO[] GetArmyList() {
		return mBattle.selfSquads;
	}

	public virtual ArmyComboVO[][] GetComboList() {
		return mBattle.selfCombos;
	}

	public override void SetContent(BattleInfoVO vo)
	{
		base.SetContent (vo);

		ArmyVO[] ary = GetArmyList();
		ArmyComboVO[][] aryCB = GetComboList();
		// Fills at most three squads and hides any squad that has no cards.
		for (int i = 0, len = Mathf.Min(ary.Length, 3); i < len; i ++) {
			armyViews[i].SetContent(ary[i], aryCB[i]);
			armyViews[i].gameObject.SetActive(ary[i].cards.Length > 0);
		}
	}

	public Army GetFighter() {
		return fighter;
	}

	/// <summary>
	/// The fighter is the attacking squad when this side attacks, and otherwise the defending
	/// squad.
	/// </summary>
	public override void Prepare(PkRound round) {
		mRound = round;
		if (mRound.attackTeam == GetActor()) {
			fighter = GetArmyByName(mRound.attackSquad);
		} else {
			fighter = GetArmyByName(mRound.defendSquad);
		}
	}

	public override void Embattle() {
		FocusOn (fighter.mIndex);
		// Waits for the focus tween to finish plus 400 more before ending the embattle phase.
		FPSDisplay.SetTimeout ((int)((mFocusDuration * 1000) + 400), () => {
			OnArmyEmbattle();
		});
	}
	
	public void OnArmyEmbattle() {
		OnEmbattleEnd ();
	}
	
	public override void Attack(BaseForce defender) {
		fighter.Attack ();
		
		if (mRound.attackFeedback != null) {
			fighter.playAniFeedback(mRound.attackFeedback);
		}
		StartCoroutine (WaitForAttackEnd ());
	}
	
	public IEnumerator WaitForAttackEnd() {
		yield return new WaitForSeconds(0.15f);
		OnAttackEnd ();

		SoundHelper.PlaySFX("SFX/Attack/Slash");
	}
	
	public override void DoAttackClean() {
		
		StartCoroutine (WaitForAttackClean ());
	}
	
	public IEnumerator WaitForAttackClean() {
		yield return new WaitForSeconds(0.25f);
		fighter.AttackClearup ();
	}
	
	/// <summary>
	/// Applies the round's damage to the fighter at once; the phase itself ends one second later.
	/// </summary>
	public override void Defend() {
		fighter.Defend ();
		fighter.UpdateHP (mRound.hurtHP);
		
		if (doDefendHandler != null)
			doDefendHandler ();
		
		StartCoroutine (WaitForDefendEnd ());
	}
	
	public IEnumerator WaitForDefendEnd() {
		yield return new WaitForSeconds(1f);
		OnDefendEnd (); ;
	}
	
	public override void DoDefendClean() {
		
		StartCoroutine (WaitForDefendClean ());
	}
	
	public IEnumerator WaitForDefendClean() {
		yield return new WaitForSeconds(0.25f);
		fighter.DefendClearup (mRound.avoidHurt);
	}
	
	public override void checkLastedAffect() {
		StartCoroutine (WaitForLastedAffectEnd ());
	}
	
	/// <summary>
	/// Applies each round HP entry to the fighter, two seconds apart; with no entries it clears
	/// icons and ends straight away.
	/// </summary>
	public IEnumerator WaitForLastedAffectEnd() {
		//如果不为空， 表示有持续技能在生效
		if(mRound.roundHP != null)
		{
			for (int i = 0; i < mRound.roundHP.Length; i ++) {
				fighter.playAniLastedAffect(mRound.roundHP[i]);
				yield return new WaitForSeconds (2f);
			}
		}
		fighter.lastedAffectClean ();
		OnLastedAffectEnd ();
	}

	public void OnSkillsEnd() {
		if (mIsCombo) {
			OnUseComboListEnd();
		}else {
			OnShowSkillListEnd();
		}
	}

	/// <summary>
	/// Any type other than "combo" shows the card skills of the round.
	/// </summary>
	public override void ShowSkillList(string type) {
		mIsCombo = type == "combo";
		mSkills = mIsCombo ? mRound.combos : mRound.skills;
		_showNextSkill (true);
	}

	/// <summary>
	/// Resets the index on the first call and advances it on each later one. An empty list ends at
	/// once through OnSkillsEnd.
	/// </summary>
	private void _showNextSkill(bool bFirst=false) {
		nSkill = bFirst ? 0 : ++nSkill;

		if (nSkill >= mSkills.Length) {
			OnSkillsEnd ();
			
		}else {
			if (mIsCombo)
				StartCoroutine (ShowSquadCombo(mSkills[nSkill]));
			else
				StartCoroutine (ShowCardSkill(mSkills[nSkill]));
		}
	}

	/// <summary>
	/// Timing is 0.3 s, or 2 s when the boss-fight handler shows a large card, then 1.5 s of skill
	/// banner before the effect and 1.2 s after it.
	/// </summary>
	public IEnumerator ShowCardSkill(PkSkill skill) {
		fighter.MoveSoldier (skill.card);

		if (showSkillinBossFightingHandler != null) {
			showSkillinBossFightingHandler ();					//显示大卡
			yield return new WaitForSeconds(2f);
		} else {
			yield return new WaitForSeconds(0.3f);
		}

		skillPanel.ShowSkill (skill, GetActor(), false);
		
		yield return new WaitForSeconds(1.5f);
		ShowSkillEffect (skill);
		
		yield return new WaitForSeconds(1.2f);
		_showNextSkill ();	
	}

	public IEnumerator ShowSquadCombo(PkSkill skill) {
		fighter.EnableCombo (skill);

		yield return new WaitForSeconds(1.5f);

		if(skill.comboShouldRemove)
		{
			fighter.DisableCombo();
		}
		ShowSkillEffect (skill);
		
		yield return new WaitForSeconds(1.2f);
		_showNextSkill ();	
	}
	
	public void ShowSkillEffect(PkSkill skill) {
		// A skill aimed at "self" lands on this force; any other target team goes to the opponent.
		// Feedback always hits this side's fighter.
		BaseForce target = skill.targetTeam == GetActor() ? this : opponent;
		target.UseSkill (skill);
		
		if (skill.skillFeedback != null) {
			for(int i = 0 ; i < skill.skillFeedback.Length ; i ++)
			{
				fighter.playAniFeedback(skill.skillFeedback[i]);
			}
			
		}
	}
	
	public override void UseSkill(PkSkill skill) {
		foreach (string v in skill.targetSquad) {
			Army view = GetArmyByName(v);
			view.PlayAniSkill(skill);
		}
	}

	public override void Retreat() {
		LoseFocus ();
		FPSDisplay.SetTimeout ((int)(mFocusLostDuration * 1000), () => {
			OnArmyRetreat();
		});
	}
	
	public void OnArmyRetreat()
	{
		OnRetreatEnd ();
	}

	/// <summary>
	/// Only the first target squad is revived. With no revive skill the phase ends at once;
	/// otherwise it ends when the Army calls OnArmyRevive.
	/// </summary>
	public override void Revive() {
		PkSkill skill = mRound.Revive;
		if (skill != null) {
			Army view = GetArmyByName(skill.targetSquad[0]);
			view.Revive(skill);
		}  else {
			OnReviveEnd();
		}
	}
	
	/// <summary>
	/// Every revive with a matching type is played, and each one later reports through
	/// OnArmyRevive.
	/// </summary>
	public override void ReviveByType (string type)
	{
		bool hasSkill = false;
		foreach (PkSkill skill in mRound.RoundRevives) {
			if (skill.skillDetail.ReviveType == type) {	
				Army view = GetArmyByName (skill.targetSquad [0]);
				view.Revive (skill);
				hasSkill = true;
			}
		}
		if (!hasSkill) {
			OnReviveEnd ();
		}
	}
	
	public void OnArmyRevive() {
		OnReviveEnd ();
	}

	/// <summary>
	/// An empty or unknown name maps to index 0 (squad1).
	/// </summary>
	private int ParseSquadIndex(string str) {
		str = string.IsNullOrEmpty(str) ? "squad1" : str;
		Dictionary<string, int> dict = new Dictionary<string, int> () {
			{"squad1", 0},
			{"squad2", 1},
			{"squad3", 2}
		};
		return dict.ContainsKey (str) ? dict [str] : 0;
	}
	
	private string ParseSquadName(int index) {
		Dictionary<int, string> dict = new Dictionary<int, string>() {
			{0, "squad1"},
			{1, "squad2"},
			{2, "squad3"}
		};
		return dict.ContainsKey(index) ? dict[index] : dict[0];
	}

	protected Army GetArmyByName(string str) {
		int index = ParseSquadIndex (str);
		return armyViews [index];
	}

	/// <summary>
	/// Enlarges the focused view to 1.35 and shrinks the others to 0.825, so the three scales still
	/// add up to 3. For focus 0, view 0 moves to 0.5 * 0.35 * 310 - 320 = -265.75 and the unfocused
	/// views get masks.
	/// </summary>
	public void FocusOn(int focusIndex) {
		if (focusIndex < 0 || focusIndex >= 3)
			return ;

		for (int i = 0; i < 3; i++) {
			Army view = armyViews[i];
			
			float x = offsetTB[focusIndex, i] * (maxScale - 1) * armyWidth + (i - 1) * 320;
			float y = 0f;
			float scale = (i == focusIndex) ? maxScale : (3 - maxScale) / 2;
			
			TweenPosition.Begin(view.gameObject, mFocusDuration,new Vector3(x, y, -i));
			TweenScale.Begin(view.gameObject, mFocusDuration, new Vector3(scale, scale, 1));

			armyViews[i].ShowMask(i != focusIndex);
		}
	}

	/// <summary>
	/// Tweens every view back to scale 1 at its base position and masks all three.
	/// </summary>
	public void LoseFocus() {
		for (int i = 0; i < 3; i++) {
			Army view = armyViews[i];
			
			float x = (i - 1) * 320f;
			float y = 0f;
			float scale = 1f;
			
			TweenPosition.Begin(view.gameObject, mFocusLostDuration,
			                    new Vector3(x, y, -i));
			TweenScale.Begin(view.gameObject, mFocusLostDuration,
			                 new Vector3(scale, scale, 1));
			
			armyViews[i].ShowMask();
		}
	}

	public void SetDisable(Army view) {

	}
}
