/*
 * Singleton that spawns a prefab at a position with no rotation. Each Emit creates a new instance,
 * and nothing here destroys it.
 */
using UnityEngine;

public class ParticleSystemManager : MonoBehaviour
{
    public static ParticleSystemManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Emit(GameObject _prefab, Vector3 _position)
    {
        Instantiate(_prefab, _position, Quaternion.identity);
    }
}
