/*
 * Plays back a recorded battle as a chain of asynchronous steps between two forces, host and
 * guest. Play waits 1.5 s and then starts round 0. Each round picks the attacker and defender from
 * the round's attackTeam, and ExecStep then calls the methods named in mStepFuncs, in that order,
 * by reflection. A step either starts a force action whose end event is wired to OnStepEnd, or
 * calls OnStepEnd itself, so a step starts only after the one before it reports completion. After
 * the last step of a round, a 400 ms delay starts the next round; when the rounds run out, or on a
 * skip or fatal error, the fight ends with the victory or defeat sequence and pkEndHandler is
 * raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class BaseFighting : MonoBehaviour
{
    public event EventHandler<SimpleEventArgs> pkEndHandler;
    public event EventHandler<SimpleEventArgs> pkSkipHandler;

    public GameObject btnSkip;
    public BaseForce host;
    public BaseForce guest;
    public GameObject go_result;
    public ShowBattleResult resultPrefab;
    private ShowBattleResult showResult;

    public BattleInfoVO data;

    public UISprite hurtMask;
    /// <summary>
    /// Index into mStepFuncs of the running step; do_prepare resets it and OnStepEnd advances it.
    /// </summary>
    private int mStep;
    private int mRoundIndex;
    private PkRound mRound;
    private BaseForce attacker;
    private BaseForce defender;

    /// <summary>
    /// Set by OnSkip and checked only when a round starts, so the current round plays out all its
    /// steps first.
    /// </summary>
    private bool mSkipFlag;
    /// <summary>
    /// Set by OnFatalError; it ends play at the next round boundary and also stops OnPkEnd from
    /// showing any result.
    /// </summary>
    private bool bFatalError = false;

    public Action<string> eventHandler;

    /// <summary>
    /// One round's step order. ExecStep looks each name up with GetMethod, which finds only public
    /// methods, so every entry must be a public method of this type or a subclass. A name that is
    /// not found is only logged, and no step calls OnStepEnd afterwards.
    /// </summary>
    string[] mStepFuncs = new string[]{
        "do_embattle",
        "do_checkLastedAffect",
        "do_reviveRoundHP",
        "do_useCombos",
        "do_reviveCombo",
        "do_showSkills",
        "do_reviveSkill",
        "do_attack",
        "do_attackClean",
        "do_defend",
        "do_defendClean",
        "do_reviveDefend",
        "do_retreat"
    };

    public virtual void Awake()
    {
        InitFighting();
    }

    /// <summary>
    /// Runs from Awake, so host, guest, resultPrefab, go_result and btnSkip must already be
    /// assigned before the object wakes.
    /// </summary>
    private void InitFighting()
    {
        InitForce(host);
        InitForce(guest);
        host.opponent = guest;
        guest.opponent = host;

        host.doDefendHandler = new Action(onHostDefent);

        InitResult();

        AssetPool.Instance.Release(AssetObjectPoolId.DEFAULT);
        // The skip button calls OnSkip on this game object by method name.
        PrivetorUtilities.Utils.BindButtonClickEvent(btnSkip, "OnSkip", this.gameObject);
    }

    public void onHostDefent()
    {
        // The mask is a fifth of the screen size; for example, a 1280x720 screen gives a scale of
        // 256x144.
        Vector3 scale = new Vector3(UIRoot.screenWidth, UIRoot.screenHeight, 1)/5f;
        if (hurtMask != null)
        {
            hurtMask.transform.localScale = scale;
            StartCoroutine(hideHurtMask());
        }
    }

    /// <summary>
    /// Flashes the mask on for 0.1 s, off for 0.1 s, then on again, and fades alpha from 1.0 to 0
    /// in eleven steps of 0.02 s (i = 10 down to 0). The mask stays active at alpha 0.
    /// </summary>
    IEnumerator hideHurtMask()
    {
        hurtMask.alpha = 1;
        hurtMask.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        hurtMask.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        hurtMask.gameObject.SetActive(true);
        float step = 0.1f;
        for (int i = 10; i >= 0; i--)
        { 
            yield return new WaitForSeconds(0.02f);
            hurtMask.alpha = step * i;
        }
    }

    protected void InitResult()
    {
        // showResult is used by SetBattleData and by the result coroutines, so this must run
        // before them.
        this.showResult = Instantiate(this.resultPrefab) as ShowBattleResult;
        this.showResult.transform.parent = this.go_result.transform;
        this.showResult.transform.localPosition = Vector3.zero;
        this.showResult.transform.localScale = Vector3.one;
        this.showResult.gameObject.SetActive(false);
    }

    /// <summary>
    /// All eight end events of a force go to the same OnStepEnd, so each event from either force
    /// advances the step counter by one. The other BaseForce events are not subscribed here.
    /// </summary>
    protected void InitForce(BaseForce force)
    {
        force.embattleEndHandler += OnStepEnd;
        force.attackEndHandler += OnStepEnd;
        force.defendEndrHandler += OnStepEnd;
        force.retreatEndHandler += OnStepEnd;
        force.useComboListEndHandler += OnStepEnd;
        force.reviveEndHandler += OnStepEnd;
        force.showSkillListEndHandler += OnStepEnd;
        force.lastedAffectEndHandler += OnStepEnd;
    }
	
    /// <summary>
    /// Both forces get the same BattleInfoVO. The skip button is hidden while
    /// DServerConnection.enableFTEServer is set.
    /// </summary>
    public virtual void SetBattleData(BattleInfoVO vo)
    {
        this.showResult.gameObject.SetActive(false);
        data = vo;
        host.SetContent(this.data);
        this.guest.SetContent(this.data);
        if (DServerConnection.enableFTEServer)
        {
            this.btnSkip.gameObject.SetActive(false);
        }
        else
        {
            this.btnSkip.gameObject.SetActive(true);
        }
    }

    public void Play()
    {
        bFatalError = false;
        mSkipFlag = false;

        // StartOneRound(true) sets the index to 0 again when the timeout fires.
        mRoundIndex = 0;

        FPSDisplay.SetTimeout(1500, delegate(){
            StartOneRound(true);
        });
    }

    private void StartOneRound(bool isBegin = false)
    {
        // If rounds is empty, the first call ends the fight at once. With three rounds, indices 0,
        // 1 and 2 play and index 3 ends the fight.
        mRoundIndex = isBegin ? 0 : mRoundIndex + 1;

        if (mRoundIndex >= data.rounds.Length || bFatalError || mSkipFlag)
        {
            OnPkEnd();
            return;
        }

        do_prepare();
        ExecStep(0);
    }

    /// <summary>
    /// The signature matches EventHandler, so the method can subscribe directly; the default
    /// arguments let step methods call it with none. Pre-incrementing means that after do_retreat
    /// (index 12) mStep becomes 13, which equals Length, and the next round is scheduled.
    /// </summary>
    private void OnStepEnd(object sender = null, SimpleEventArgs args = null)
    {
        if ((++mStep) < mStepFuncs.Length)
        {
            ExecStep(mStep);
        }
        else
        {
            FPSDisplay.SetTimeout(400, delegate(){
                StartOneRound(false); // -- start another round
                return;
            });
        }
    }

    private void ExecStep(int i)
    {
        // An out-of-range index is ignored and the chain stops.
        if (i < 0 || i >= mStepFuncs.Length)
        {
            return;
        }

        string method = mStepFuncs[i];

        MethodInfo m = this.GetType().GetMethod(method);
        if (m != null)
        {
            m.Invoke(this, null);
        }
        else
        {
            HDebug.Log("no such function: " + method + "\n");
        }
    }

    private void do_prepare()
    {
        mStep = 0;

        this.mRound = this.data.rounds[mRoundIndex];
        // An attackTeam of "self" makes host the attacker; any other value makes guest the
        // attacker.
        this.attacker = (this.mRound.attackTeam == "self") ? host : guest;
        this.defender = (this.attacker == guest) ? host : guest;
        this.attacker.Prepare(this.mRound);
        this.defender.Prepare(this.mRound);
    }

    public void do_embattle()
    {
        attacker.Embattle();
    }

    public void do_checkLastedAffect()
    { 
        attacker.checkLastedAffect();
    }

    public void do_showSkills()
    {
        attacker.ShowSkillList("card");
    }

    public void do_useCombos()
    {
        attacker.ShowSkillList("combo");
    }

    public void do_attack()
    {
        // When the round has no action, the step is skipped by calling OnStepEnd synchronously, so
        // the next step runs inside this same call.
        if (this.mRound.action)
        {
            attacker.Attack(defender);
        }
        else
        {
            OnStepEnd();
        }
    }

    public void do_attackClean()
    {
        // The clean methods finish at once, so the step ends right away.
        attacker.DoAttackClean();
        OnStepEnd();
    }

    public void do_defend()
    {
        if (this.mRound.action)
        {
            defender.Defend();
        }
        else
        {
            OnStepEnd();
        }
    }

    public void do_defendClean()
    {
        defender.DoDefendClean();
        OnStepEnd();
    }

    public void do_reviveRoundHP()
    {
        // A non-null RoundRevives is the only test. This step revives the attacker, while the
        // combo, skill and defend revive steps revive the defender.
        if (this.mRound.RoundRevives != null)
        {
            attacker.ReviveByType("RoundHP");
        }
        else
        {
            OnStepEnd();
        }
    }

    public void do_reviveCombo()
    {
        if (this.mRound.RoundRevives != null)
        {
            defender.ReviveByType("combo");
        }
        else
        {
            OnStepEnd();
        }
    }
    public void do_reviveSkill()
    {
        if (this.mRound.RoundRevives != null)
        {
            defender.ReviveByType("skill");
        }
        else
        {
            OnStepEnd();
        }
    }

    public void do_reviveDefend()
    {
        if (this.mRound.RoundRevives != null)
        {
            defender.ReviveByType("defend");
        }
        else
        {
            OnStepEnd();
        }
    }

    public void do_retreat()
    {
        // Last step of the round; its retreatEndHandler event starts the 400 ms wait for the next
        // round.
        attacker.Retreat();
    }

    public void OnFatalError()
    {
        bFatalError = true;
    }

    /// <summary>
    /// pkSkipHandler is raised with null arguments at once, but the fight itself ends only at the
    /// next round start.
    /// </summary>
    public void OnSkip()
    {
        btnSkip.gameObject.SetActive(false);
        mSkipFlag = true;
        if (pkSkipHandler != null)
        {
            pkSkipHandler(this, null);
        }
    }

    private void OnPkEnd()
    {
        // Returns early when the object is inactive, since coroutines cannot start on an inactive
        // GameObject, and after a fatal error.
        if (!this.gameObject.activeInHierarchy || bFatalError)
        {
            return;
        }

        SoundHelper.StopBG();

        btnSkip.gameObject.SetActive(false);
        // Only a winner of "self" counts as a victory; any other value plays the defeat sequence.
        if (data.winner == "self")
        {
            StartCoroutine(_OnVictory());
        }
        else
        {
            StartCoroutine(_OnDefeated());
        }

        BIProxy bi = ApplicationFacade.Instance.RetrieveProxy("BIProxy") as BIProxy;

        // The skip event is recorded only when the fight ended because of OnSkip.
        if (mSkipFlag)
            bi.recordBattleSkipEvent();
    }

    /// <summary>
    /// Timeline: the banner appears at 0.5 s, closes at 3.0 s, and the result page opens at 3.5 s.
    /// </summary>
    public IEnumerator _OnVictory()
    {
        this.guest.OnDefeated();

        SendEventMessage("OnVictory");

		yield return new WaitForSeconds(0.5f);
        showResult.SetContent(true);
		SoundHelper.PlaySFX("SFX/Combat/Victory");

        yield return new WaitForSeconds(2.5f);
        showResult.Close();

        yield return new WaitForSeconds(0.5f);
        ShowResultPage();
    }

    /// <summary>
    /// Same 3.5 s total as victory, with the banner at 0.5 s, the effect sound at 1.5 s, the close
    /// at 3.0 s and the result page at 3.5 s.
    /// </summary>
    public IEnumerator _OnDefeated()
    {
        SendEventMessage("OnDefeated");

		yield return new WaitForSeconds(0.5f);
		showResult.SetContent(false);
		SoundHelper.PlaySFX("SFX/Combat/Defeat/Announce");

		yield return new WaitForSeconds(1.0f);
        SoundHelper.PlaySFX("SFX/Combat/Defeat/Effect");

		yield return new WaitForSeconds(1.5f);
        showResult.Close();

        yield return new WaitForSeconds(0.5f);
        ShowResultPage();
    }

    /// <summary>
    /// Hides the banner and raises pkEndHandler with null arguments for the screen that owns the
    /// fight.
    /// </summary>
    public void ShowResultPage()
    {
        this.showResult.gameObject.SetActive(false);
        if (pkEndHandler != null)
        {
            pkEndHandler(this, null);
        }
    }

    public virtual string GetFightingType()
    {
        return "BASE";
    }

    private void SendEventMessage(string msg)
    {
        if (eventHandler != null)
        {
            eventHandler(msg);
        }
    }
}
