using System;
using UnityEngine;

public class ScrollAutoHideElement : MonoBehaviour
{
    public void ForceRefresh()
    {
        throw new NotImplementedException();
    }
}
