/*
 * Tooltip that activates itself at the target's position plus an offset, runs an optional
 * animation and returns itself.
 */
using System;
using UnityEngine;

public class FENLAREXTooltip : Tooltip
{
    public virtual Tooltip Show(RectTransform _target, Vector2 _offset, ToolTipManager.TOOLTIP_POSITION _position, Action _animation)
    {
        gameObject.SetActive(true);
        // The 2D offset is converted to a 3D vector with a z of zero.
        transform.position = _target.position + (Vector3)_offset;
        if (_animation != null)
        {
            _animation();
        }
        return this;
    }
}
