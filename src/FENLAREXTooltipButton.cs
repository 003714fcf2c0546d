/*
 * Empty component that marks a tooltip button.
 */
using UnityEngine;

public class FENLAREXTooltipButton : MonoBehaviour
{
}
