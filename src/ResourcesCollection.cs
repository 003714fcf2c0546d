/*
 * Serializable pair of a resource type and a quantity, used as a cost by TryPay.
 */
using System;

[Serializable]
public class ResourcesCollection<T>
{
    public T type;
    public int quantity;

    public ResourcesCollection()
    {
    }

    public ResourcesCollection(T _type, int _quantity)
    {
        type = _type;
        quantity = _quantity;
    }
}
