/*
 * Holds the Building that a tooltip button refers to.
 */
using UnityEngine;

public class BuildingTooltipButton : MonoBehaviour
{
    public Building building;
}
