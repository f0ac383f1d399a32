/*
 * Rival side of an ArmyForce: it reports its actor as "rival" and supplies squads and combos from
 * the battle's rival fields.
 */
using UnityEngine;

public class EnemyForce : ArmyForce
{
    public override string GetActor()
    {
        return "rival";
    }

    public override ArmyVO[] GetArmyList()
    {
        return this.mBattle.rivalSquads;
    }

    public override ArmyComboVO[][] GetComboList()
    {
        return this.mBattle.rivalCombos;
    }
}
