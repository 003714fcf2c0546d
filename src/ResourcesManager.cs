/*
 * Base resource store keyed by the string form of the type, with optional capacities per type.
 * Initialize takes both dictionaries as given and marks the manager initialized, while
 * OverwriteResources swaps only the amounts. Adding is limited by capacity; paying either takes
 * every cost or none and remembers the last successful cost.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ResourcesManager<T> : MonoBehaviour
{
    private Dictionary<string, int> resources = new Dictionary<string, int>();
    private Dictionary<string, int> capacities = new Dictionary<string, int>();

    protected bool Initialized { get; private set; }

    protected List<ResourcesCollection<T>> LastPayment { get; private set; }

    protected virtual void Awake()
    {
    }

    public virtual void Initialize(Dictionary<string, int> _resources, Dictionary<string, int> _capacities)
    {
        // The dictionaries are kept by reference, so changes made here appear in the caller's
        // dictionaries and the other way round.
        resources = _resources;
        capacities = _capacities;
        Initialized = true;
    }

    protected abstract ResourcesOptions<T>[] GetResourceOptions();

    public void OverwriteResources(Dictionary<string, int> _resources)
    {
        resources = _resources;
    }

    public void OverwriteScrambledData(object _scrambledData, Dictionary<string, int> _resources)
    {
        // The scrambled copy stays as it is: no value is read from it, so the plain resources remain.
    }

    public void TryAdd(T _type, int _quantity, object _extraData = null, bool _overCapacity = false)
    {
        int current = GetAmount(_type);
        int amount = current + _quantity;
        int capacity;
        if (!_overCapacity && capacities.TryGetValue(_type.ToString(), out capacity))
        {
            // A type already above capacity is not cut down. With capacity 100, a current 120 plus
            // 10 stays 120, and a current 90 plus 20 becomes 100.
            amount = Math.Min(amount, Math.Max(capacity, current));
        }
        resources[_type.ToString()] = amount;
    }

    public bool TryPay(params ResourcesCollection<T>[] _cost)
    {
        foreach (ResourcesCollection<T> cost in _cost)
        {
            // Every cost is checked before any is taken, so a payment that fails changes no
            // amount.
            if (GetAmount(cost.type) < cost.quantity)
            {
                return false;
            }
        }
        foreach (ResourcesCollection<T> cost in _cost)
        {
            resources[cost.type.ToString()] = GetAmount(cost.type) - cost.quantity;
        }
        // The array is copied into a new list, but the cost entries themselves are shared.
        LastPayment = new List<ResourcesCollection<T>>(_cost);
        return true;
    }

    private int GetAmount(T _type)
    {
        int amount;
        // A type never stored reads as 0.
        resources.TryGetValue(_type.ToString(), out amount);
        return amount;
    }
}
