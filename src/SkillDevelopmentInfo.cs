/*
 * Developer panel slot that shows one fighter skill, chosen by unlockType. Initialize maps the
 * slot to a position in the fighter's active or passive skill keys, loads that skill, and fills
 * the icon, name, description and level. Changing the level levels the skill up and resets the
 * developer window. A skill that fails to load shows an error and a clean button that removes the
 * id and reopens the window. The select button opens the skill picker for this slot, and Close
 * removes all three listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillDevelopmentInfo : MonoBehaviour
{
	public UnlockTypes unlockType;
	public Image skillIcon;
	public Text nameLabel;
	public Text descriptionLabel;
	public Dropdown levelDropdown;
	public Button selectSkillButton;
	public Button cleanSkill;

	public void Initialize(FighterData _fighter, FighterDeveloperWindow _developerWindow)
    {
		bool passive = false;
		string skillId = null;

		// Keys are copied into arrays so a slot can be read by position; a null dictionary gives
		// an empty array. Positions follow the dictionary's key enumeration order.
		string[] keysActive = new string[_fighter.activeSkills?.Keys.Count ?? 0];
		string[] keysPassive = new string[_fighter.passiveSkills?.Keys.Count ?? 0];

		if (_fighter.activeSkills != null)
        {
			_fighter.activeSkills.Keys.CopyTo(keysActive, 0);
		}

		if (_fighter.passiveSkills != null)
		{
			_fighter.passiveSkills.Keys.CopyTo(keysPassive, 0);
		}


		// ActiveSkill1 and ActiveSkill2 read active keys 0 and 1, and PassiveSkill1 to 3 read
		// passive keys 0 to 2. When no key exists at that position, skillId stays null.
		if (unlockType == UnlockTypes.ActiveSkill1)
		{
			if (_fighter.activeSkills != null && _fighter.activeSkills.Count > 0)
				skillId = keysActive[0] ;
		}
		else if (unlockType == UnlockTypes.ActiveSkill2 && _fighter.activeSkills?.Count > 1)
		{
			if (_fighter.activeSkills != null && _fighter.activeSkills.Count > 1)
				skillId = keysActive[1];
		}
		else if (unlockType == UnlockTypes.PassiveSkill1)
		{
			if (_fighter.passiveSkills != null && _fighter.passiveSkills.Count > 0)
				skillId = keysPassive[0];
			// Set even for an empty slot, so the picker opens the passive list.
			passive = true;
		}
		else if (unlockType == UnlockTypes.PassiveSkill2)
		{
			if (_fighter.passiveSkills != null && _fighter.passiveSkills.Count > 1)
				skillId = keysPassive[1];
			passive = true;
		}
		else if (unlockType == UnlockTypes.PassiveSkill3)
		{
			if (_fighter.passiveSkills != null && _fighter.passiveSkills.Count > 2)
				skillId = keysPassive[2];
			passive = true;
		}

		SkillScriptableObject skill = null;
		int skillLevel = 0;
		if (!string.IsNullOrEmpty(skillId))
		{
			skill = FighterManager.Instance.LoadSkill(skillId, passive);

			if (skill != null)
			{
				skillLevel = _fighter.GetSkillLevel(skillId, passive, false);

				skillIcon.sprite = skill.spriteIcon;

				this.nameLabel.text = RebornLocalization.Get(skill.nameKey);
				this.descriptionLabel.text = skill.GetLocalizedDescriptionWithValues(skillLevel);

				// The dropdown index is the level. It is set before the listener is added, so this
				// assignment does not level anything up.
				levelDropdown.value = skillLevel;
				levelDropdown.onValueChanged.AddListener((int arg0) => { _fighter.LevelUpSkill(skillId, passive, levelDropdown.value); FighterDeveloperWindow.Reset(); });
				cleanSkill.gameObject.SetActive(false);
			}
			else
			{
				cleanSkill.gameObject.SetActive(true);
				this.nameLabel.text = "<color=red>ERROR LOADING SKILL: " + skillId + "</color>";
				// The id is removed from both the passive and active lists before the window is
				// reopened with the same fighter and menu.
				this.cleanSkill.onClick.AddListener(() => { _fighter.RemoveSkill(skillId, passive); _fighter.RemoveSkill(skillId, !passive); _developerWindow.Close(); _developerWindow.Open(_developerWindow.MyFighterData, _developerWindow.MyDeveloperMenu); });
			}
		}
		else
		{
			skillIcon.sprite = null;
			this.nameLabel.text = unlockType.ToString();
			this.descriptionLabel.text = unlockType.ToString() + " Description";
			levelDropdown.value = 0;
		}

		// For an empty slot, skill is null and skillLevel is 0, so the picker adds the chosen
		// skill at level 0 without removing anything.
		this.selectSkillButton.onClick.AddListener(() => { _developerWindow.skillsWindow.Open(_fighter, skill, skillLevel, passive); });
	}

	public void Close()
    {
		this.selectSkillButton.onClick.RemoveAllListeners();
		this.levelDropdown.onValueChanged.RemoveAllListeners();
		this.cleanSkill.onClick.RemoveAllListeners();
	}
}
