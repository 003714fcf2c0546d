/*
 * Holds scene references to a city object and a chest object.
 */
using GameSparks.Api.Requests;
using UnityEngine;
public class ChallangeAndChestWorlmapTester : MonoBehaviour
{
    public GameObject cityReference;
    public GameObject chestReference;
}
