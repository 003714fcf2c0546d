/*
 * One class icon that shows the fighter sprite and class sprite, and appears locked, with a
 * required HQ level, until the player's HQ reaches the level the unlock table asks for.
 */
using DG.Tweening;
using Reborn.Characters;
using UnityEngine;
using UnityEngine.UI;

public class ClassIconStatue : MonoBehaviour
{
	public FighterTypeUnlockSO.UnlockGroupSerializableContent UnlockGroup
	{
		get;
		private set;
	} = null;

	public Material disabledMaterial;
	public Color colorWhenDisable = Color.black;
	public Image fighterImage;
	public Image fighterTypeImage;
	public Text hqLevel;

	public Image[] imagesToModify = null;

	/// <summary>
	/// Fades every listed image with DOTween to the given alpha over the given time.
	/// </summary>
	public void ChangeAlpha(float _alpha = .5f, float _animationTime = .3f)
	{
		for (int i = 0; i < imagesToModify.Length; ++i)
		{
			imagesToModify[i].DOFade(_alpha, _animationTime);
		}
	}

	public void Initialize(FighterTypeUnlockSO _fighterUnlockTable, FighterTypeUnlockSO.UnlockGroupSerializableContent _unlockGroupContent)
	{
		UnlockGroup = _unlockGroupContent;

		fighterImage.sprite = _unlockGroupContent.sprite;
		fighterTypeImage.sprite = FighterManager.Instance.GetClassSprite(_unlockGroupContent.fighterType);

		int hqLevel = GameFSM.gameData.GetHqLevel();
		int requiredHqLevel = _fighterUnlockTable.RequiredHqLevel(_unlockGroupContent.unlockGroup);
		// For example, a required level of 5 with an HQ at 4 gives false: the icon is darkened and
		// the level text is shown.
		bool condition = requiredHqLevel <= hqLevel;

		if (condition)
		{
			ToggleGraphics(true);
			this.hqLevel.gameObject.SetActive(false);
		}
		else
		{
			ToggleGraphics(false);
			this.hqLevel.text = RebornLocalization.Get("HQ_LEVEL_REQUIRED_SMALL", requiredHqLevel.ToString());
		}
	}

	/// <summary>
	/// false applies disabledMaterial and colorWhenDisable; true clears the material and resets the
	/// color to white.
	/// </summary>
	private void ToggleGraphics(bool _toggle)
	{
		for (int i = 0; i < imagesToModify.Length; ++i)
		{
			imagesToModify[i].material = (_toggle == false) ? disabledMaterial : null;
			imagesToModify[i].color = (_toggle == false) ? colorWhenDisable : Color.white;
		}
	}
}
