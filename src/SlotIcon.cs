using UnityEngine;

public class SlotIcon : MonoBehaviour
{
    public void Remove()
    {
        Destroy(gameObject);
    }
}
