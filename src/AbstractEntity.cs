/*
 * Empty MonoBehaviour base shared by Building and CityFighter, and used as the target type for
 * tasks.
 */
using UnityEngine;

public abstract class AbstractEntity : MonoBehaviour
{
}
