/*
 * A tooltip button that carries the fighter data whose active skills TwoSkillTooltip shows.
 */
using UnityEngine;

public class TwoSkillTooltipButton : FENLAREXTooltipButton
{
    public FighterData fighterData;
}
