/*
 * A creature whose interaction, while _alwaysKill is true (the default), sets the other creature
 * to default death behaviour and applies a health change of minus one billion. Otherwise it uses
 * the base interaction.
 */
using UnityEngine;

public class JimDeactivator : CreatureObject
{

    [SerializeField]
    protected bool _alwaysKill = true;

    protected override void InteractionOtherCreature(CreatureObject otherCreature)
    {
        if (_alwaysKill)
        {
            otherCreature.IsDeathBehaviorDefault = true;
            otherCreature.MakeHealthInteraction(-1000000000, false, true, false);
        }
        else
        {
            base.InteractionOtherCreature(otherCreature);
        }

    }

}
