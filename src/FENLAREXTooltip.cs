using System;
using UnityEngine;

public class FENLAREXTooltip : Tooltip
{
    public virtual Tooltip Show(RectTransform _target, Vector2 _offset, ToolTipManager.TOOLTIP_POSITION _position, Action _animation)
    {
        throw new NotImplementedException();
    }
}
