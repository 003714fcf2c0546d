using System;
using UnityEngine;

public class BoosterManager : MonoBehaviour
{
    public static event Action<BoosterType> OnBoosterActive;
}
