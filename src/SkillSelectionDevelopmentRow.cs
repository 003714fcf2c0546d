/*
 * Row in the skill picker. Initialize shows a skill at level 0. The static currentSelected, shared
 * by all rows, lets Select grey the previous row before highlighting this one in yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillSelectionDevelopmentRow : MonoBehaviour
{
	public Image icon;
	public Text nameLabel;
	public Text descriptionLabel;
	public Image background;
	public Button button;
	private static SkillSelectionDevelopmentRow currentSelected;

	public void Initialize(SkillScriptableObject _skill)
    {
		this.icon.sprite = _skill.spriteIcon;
		this.nameLabel.text = RebornLocalization.Get(_skill.nameKey);
		this.descriptionLabel.text = _skill.GetLocalizedDescriptionWithValues(0);
	}

	public void Select()
    {
		if (currentSelected != null)
        {
			currentSelected.Unselect();
		}

		currentSelected = this;
		background.color = Color.yellow;
	}

	private void Unselect()
    {
		background.color = Color.grey;
	}
}
