/*
 * Holds a localization key on a scene object.
 */
using UnityEngine;

public class CustomLocalization : MonoBehaviour
{
    public string key;
}
