using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ResourcesManager<T> : MonoBehaviour
{
    protected bool Initialized { get; private set; }

    protected List<ResourcesCollection<T>> LastPayment { get; private set; }

    protected virtual void Awake()
    {
    }

    public virtual void Initialize(Dictionary<string, int> _resources, Dictionary<string, int> _capacities)
    {
        throw new NotImplementedException();
    }

    protected abstract ResourcesOptions<T>[] GetResourceOptions();

    public void OverwriteResources(Dictionary<string, int> _resources)
    {
        throw new NotImplementedException();
    }

    public void OverwriteScrambledData(object _scrambledData, Dictionary<string, int> _resources)
    {
        throw new NotImplementedException();
    }

    public void TryAdd(T _type, int _quantity, object _extraData = null, bool _flag = false)
    {
        throw new NotImplementedException();
    }
}
