/*
 * Fills a tooltip with a building's localized name and description, taken from the
 * BuildingTooltipButton on the target. The title is set only when assigned. The target is expected
 * to carry that button with a building.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockTooltip : FENLAREXTooltip
{
    public Text infoTitle;
    public Text infoDesc;

    public override Tooltip Show(RectTransform _target, Vector2 _offset, ToolTipManager.TOOLTIP_POSITION _toolTipPosition, System.Action _doAnimation)
    {
        Tooltip msj = base.Show(_target, _offset, _toolTipPosition, _doAnimation);

        BuildingTooltipButton bButton = _target.GetComponent<BuildingTooltipButton>();

        Building building = bButton.building;

        if (this.infoTitle != null)
        {
            this.infoTitle.text = RebornLocalization.Get(building.nameKey);
        }
        
        this.infoDesc.text = RebornLocalization.Get(building.descriptionKey);
       
        return msj;
    }
}
