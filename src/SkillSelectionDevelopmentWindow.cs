/*
 * Picker that lists the skills a fighter may take in one slot and writes the choice into the
 * fighter. Open loads every active or passive skill resource, drops any whose name contains '_',
 * and keeps only those whose ID appears in the character's available list. It clones the template
 * once per remaining skill. Clicking a row stores it in selectedSkill. Select replaces the slot's
 * current skill with it, Unselect removes the current skill, and both then close and reset the
 * developer window. Close clears all listeners, destroys the rows and unloads unused assets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillSelectionDevelopmentWindow : MonoBehaviour
{
	public Button selectButton;
	public Button unselectButton;
	public Button closeButton;

	List<SkillSelectionDevelopmentRow> createdRows = new List<SkillSelectionDevelopmentRow>();

	public SkillSelectionDevelopmentRow skillRowTemplate;

	private SkillScriptableObject selectedSkill;

	public void Open(FighterData _myFighter, SkillScriptableObject _currentSkill, int _currentSkillLevel, bool _passive)
    {
		this.gameObject.SetActive(true);
		this.selectedSkill = null;
		List<SkillScriptableObject> createdSkills = new List<SkillScriptableObject>();

		if (_passive)
		{
			createdSkills.AddRange(Resources.LoadAll<SkillScriptableObject>("Skills/Passive/"));
		}
		else
		{
			createdSkills.AddRange(Resources.LoadAll<SkillScriptableObject>("Skills/Active/"));
		}
		createdSkills.RemoveAll(x => x.name.Contains("_"));

		// The template is active while cloning so the clones start active; it is hidden again
		// after the loop.
		skillRowTemplate.gameObject.SetActive(true);

		FighterManager.GladiatorClass fighterClass = FighterManager.Instance.GetFighterClass(_myFighter.type);
		FighterManager.CharacterInfo characterInfo = fighterClass.GetCharacterInfo(_myFighter.visualPrefab);

		List<StaticLootItem> itemList = null;
		if (!_passive)
		{
			itemList = characterInfo.availableActiveSkills;
		}
		else
		{
			itemList = characterInfo.availablePassiveSkills;
		}

		foreach(SkillScriptableObject skill in createdSkills)
        {
			bool existsInList = false;
			foreach (StaticLootItem staticitem in itemList)
			{
				if (staticitem.ID == skill.ID())
				{
					existsInList = true;
					break;
				}
			}

			if (!existsInList)
				continue; // skip this skill

			SkillScriptableObject auxSkill = skill;
			SkillSelectionDevelopmentRow newRow = Instantiate(this.skillRowTemplate);
			newRow.transform.SetParent(this.skillRowTemplate.transform.parent, false);
			newRow.Initialize(auxSkill);
			createdRows.Add(newRow);

			newRow.button.onClick.AddListener(() => { this.selectedSkill = auxSkill; newRow.Select(); });
		}
		skillRowTemplate.gameObject.SetActive(false);

		this.selectButton.onClick.AddListener(() => {
			// Select does nothing, and the window stays open, until a row is chosen.
			if (selectedSkill == null)
			{
				return;
			}
			if (_currentSkill != null)
			{ 
				if (_myFighter.SkillExist(_currentSkill.ID(), _passive))
				{
					_myFighter.RemoveSkill(_currentSkill.ID(), _passive);
				}
			}
			// The chosen skill is removed first if the fighter already has it, so it is not held
			// twice. It is added at the level of the skill it replaces.
			if (_myFighter.SkillExist(selectedSkill.ID(), _passive))
			{
				_myFighter.RemoveSkill(selectedSkill.ID(), _passive);
			}

			_myFighter.AddNewSkill(selectedSkill.ID(), _passive, _currentSkillLevel);
			this.Close();
			FighterDeveloperWindow.Reset();
		});

		this.unselectButton.onClick.AddListener(() =>
		{
			// For an empty slot nothing happens and the window stays open.
			if (_currentSkill != null)
			{
				if (_myFighter.SkillExist(_currentSkill.ID(), _passive))
				{
					_myFighter.RemoveSkill(_currentSkill.ID(), _passive);
				}
				this.Close();
				FighterDeveloperWindow.Reset();
			}
		});

		this.closeButton.onClick.AddListener(() =>
		{
			this.Close();
		});
	}

	public void Close()
    {
		this.selectButton.onClick.RemoveAllListeners();
		this.closeButton.onClick.RemoveAllListeners();
		this.unselectButton.onClick.RemoveAllListeners();
		foreach(SkillSelectionDevelopmentRow row in this.createdRows)
        {
			row.button.onClick.RemoveAllListeners();
			Destroy(row.gameObject);
		}
		this.createdRows.Clear();
		this.gameObject.SetActive(false);

		// Runs after the rows are destroyed, so skill assets loaded by Open that are no longer
		// referenced can be freed.
		Resources.UnloadUnusedAssets();
	}
}
