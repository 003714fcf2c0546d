using System;
using UnityEngine;

public class UIClanBanner : MonoBehaviour
{
    public void RefreshContent(string _bannerBase64, int _level)
    {
        throw new NotImplementedException();
    }
}
