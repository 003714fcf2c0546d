using System;
using UnityEngine;

public class ClanWarsDynamicScoreCounter : MonoBehaviour
{
    public void Refresh(bool _myTeam)
    {
        throw new NotImplementedException();
    }
}
