/*
 * Abstract ScriptableObject base for reward kinds; subclasses decide how a RewardCollection is
 * applied or refused and supply its sound and Resources path.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class RewardSO : ScriptableObject
{
    [SerializeField]
    private Sprite sprite = null;

    public string key;

    public virtual Sprite GetSprite()
    {
        return sprite;
    }

    public abstract void ApplyReward(RewardCollection _reward, string _context);
    public abstract string CanApplyReward(RewardCollection _reward, bool _force = false);
    public abstract AudioClip GetAudioClip();
    public abstract string GetResourcesPath();
}
