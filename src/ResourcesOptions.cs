using System;

[Serializable]
public class ResourcesOptions<T>
{
    public T type;
    public int capacity;
}
