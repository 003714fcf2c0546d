using UnityEngine;

public class GenericLootTable<T> : MonoBehaviour
{
}
