using System;
using UnityEngine;

public class FENLAREXStorehouseConflictWindow : MonoBehaviour
{
    public void Open(ConsumableBoosterPrefab _booster)
    {
        throw new NotImplementedException();
    }
}
