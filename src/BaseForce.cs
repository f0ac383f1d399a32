/*
 * Default force behaviour for the battle player. Each action method waits 30 ms through
 * FPSDisplay.SetTimeout and then raises its matching end event, so a caller that waits on those
 * events, such as the fighting controller, always gets a completion. Subclasses override actions
 * to play animations and raise the end event themselves through the On...End methods. Each
 * On...End method raises its event only when it has subscribers. Round and battle data arrive
 * through Prepare and SetContent.
 */
using System;
using UnityEngine;

public class BaseForce : MonoBehaviour
{
    public event EventHandler<SimpleEventArgs> activeComboListEndHandler;
    /// <summary>
    /// The end event of Defend; the fighting controller subscribes to it by this exact name.
    /// </summary>
    public event EventHandler<SimpleEventArgs> defendEndrHandler;
    public event EventHandler<SimpleEventArgs> attackEndHandler;
    public event EventHandler<SimpleEventArgs> embattleEndHandler;
    public event EventHandler<SimpleEventArgs> retreatEndHandler;
    public event EventHandler<SimpleEventArgs> useComboListEndHandler;
    public event EventHandler<SimpleEventArgs> reviveEndHandler;
    public event EventHandler<SimpleEventArgs> lastedAffectEndHandler;

    /// <summary>
    /// Raised only by OnPrepareEnd; Prepare itself does not raise it.
    /// </summary>
    public event EventHandler<SimpleEventArgs> prepareEndHandler;

    public event EventHandler<SimpleEventArgs> showSkillListEndHandler;
    public event EventHandler<SimpleEventArgs> showOneSkillEndHandler;
    public event EventHandler<SimpleEventArgs> useSkillEndHandler;

    /// <summary>
    /// The current round, set by Prepare before each round's steps start.
    /// </summary>
    public PkRound mRound;
    public BattleInfoVO mBattle;
    /// <summary>
    /// The other side of the fight, linked both ways by the fighting controller.
    /// </summary>
    public BaseForce opponent;

    public Action showSkillinBossFightingHandler;

    /// <summary>
    /// Filled by the fighting controller with its host-hurt mask effect.
    /// </summary>
    public Action doDefendHandler;
    
    public virtual void SetContent(BattleInfoVO vo)
    {
        this.mBattle = vo;
    }

    public virtual void Prepare(PkRound round)
    {
        this.mRound = round;
    }

    public virtual string GetActor()
    {
        return "boss";
    }

    public virtual void ActiveComboList()
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnActiveComboListEnd();
        });
    }
    public virtual void UpdateHP(int hurtHP, bool bAni = true)
    {
    }
	
    public virtual void Embattle()
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnEmbattleEnd();
        });	
    }

    public virtual void Retreat()
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnRetreatEnd();
        });
    }

    public virtual void Attack(BaseForce defender)
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnAttackEnd();
        });
    }

    public virtual void Defend()
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnDefendEnd();
        });
    }

    public virtual void Revive()
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnReviveEnd();
        });
    }

    /// <summary>
    /// The type is ignored here; the base version behaves like Revive and raises reviveEndHandler.
    /// </summary>
    public virtual void ReviveByType(string type)
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnReviveEnd();
        });
    }

    public virtual void UseComboList()
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnUseComboListEnd();
        });
    }
	
    /// <summary>
    /// The type is ignored; the base version always ends with showSkillListEndHandler.
    /// </summary>
    public virtual void ShowSkillList(string type = "combo")
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnShowSkillListEnd();
        });	
    }
	
    /// <summary>
    /// The base version ends with useSkillEndHandler, which the fighting controller does not
    /// subscribe to.
    /// </summary>
    public virtual void UseSkill(PkSkill skill)
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnUseSkillEnd();
        });
    }

    public virtual void checkLastedAffect()
    {
        FPSDisplay.SetTimeout(30, delegate(){
            OnLastedAffectEnd();
        });
    }

    public virtual void OnLastedAffectEnd()
    {
        if (lastedAffectEndHandler != null)
        {
            Output("lastedAffectEndHandler called");
            lastedAffectEndHandler(this, null);
        }
    }

    public virtual void OnPrepareEnd()
    {
        if (prepareEndHandler != null)
        {
            Output("prepareEndHandler called");
            prepareEndHandler(this, null);
        }
    }

    public virtual void OnActiveComboListEnd()
    {
        if (activeComboListEndHandler != null)
        {
            Output("activeComboListEndHandler called");
            activeComboListEndHandler(this, null);
        }
    }

    public virtual void OnUseComboListEnd()
    {
        if (useComboListEndHandler != null)
        {
            Output("useComboListEndHandler called");
            useComboListEndHandler(this, null);
        }
    }

    public virtual void OnEmbattleEnd()
    {
        if (embattleEndHandler != null)
        {
            Output("embattleEndHandler called");
            embattleEndHandler(this, null);
        }
    }

    public virtual void OnRetreatEnd()
    {
        if (retreatEndHandler != null)
        {
            Output("retreatEndHandler called");
            retreatEndHandler(this, null);
        }
    }

    public virtual void OnAttackEnd()
    {
        if (attackEndHandler != null)
        {
            Output("attackEndHandler called");
            attackEndHandler(this, null);
        }
    }

    public virtual void OnDefendEnd()
    {
        if (defendEndrHandler != null)
        {
            Output("defendEndrHandler called");
            defendEndrHandler(this, null);
        }
    }

    public virtual void OnReviveEnd()
    {
        if (reviveEndHandler != null)
        {
            Output("reviveEndHandler called");
            reviveEndHandler(this, null);
        }
    }

    public virtual void OnUseSkillEnd()
    {
        if (useSkillEndHandler != null)
        {
            Output("useSkillEndHandler called");
            useSkillEndHandler(this, null);
        }
    }

    public virtual void OnShowSkillListEnd()
    {
        if (showSkillListEndHandler != null)
        {
            Output("showSkillListEndHandler called");
            showSkillListEndHandler(this, null);
        }
    }
    /// <summary>
    /// The only end event with a payload: the skill, which may be null, is wrapped in
    /// SimpleEventArgs.
    /// </summary>
    public virtual void OnShowOneSkillEnd(PkSkill skill = null)
    {
        if (showOneSkillEndHandler != null)
        {
            Output("showOneSkillEndHandler called");
            showOneSkillEndHandler(this, new SimpleEventArgs(skill));
        }
    }

    /// <summary>
    /// Hooks with empty base bodies for subclasses: the defeated force, and after-attack and
    /// after-defend cleanup.
    /// </summary>
    public virtual void OnDefeated()
    {
    }

    public virtual void DoAttackClean()
    {
    }

    public virtual void DoDefendClean()
    {
    }

    /// <summary>
    /// The body is empty, so the log strings passed by the On...End methods have no effect.
    /// </summary>
    private void Output(string log)
    {
    }
}
