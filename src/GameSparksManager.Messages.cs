using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameSparksManager : MonoBehaviour
{
    private sealed partial class ss<T> where T : class
    {
        internal Action<List<T>, bool> callback;
    }
}
