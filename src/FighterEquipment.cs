using System;
using UnityEngine;

public class FighterEquipment : MonoBehaviour
{
    public object GetItem(SlotType _slot)
    {
        throw new NotImplementedException();
    }
}
