/*
 * Fills a tooltip with up to two of a fighter's active skills, each with an icon and a
 * description. It reads the fighter data from the target's TwoSkillTooltipButton and loads each
 * skill by key. The first two skills that load fill the slots, and the number filled decides which
 * slots are shown. If the target has no such button, only the base Show runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TwoSkillTooltip : FENLAREXTooltip
{
    public Image skill1;
    public Text descr1;
    public Image skill2;
    public Text descr2;

    public override Tooltip Show(RectTransform _target, Vector2 _offset, ToolTipManager.TOOLTIP_POSITION _toolTipPosition, System.Action _doAnimation)
    {
        Tooltip msj = base.Show(_target, _offset, _toolTipPosition, _doAnimation);

        TwoSkillTooltipButton button = _target.GetComponent<TwoSkillTooltipButton>();

        if (button != null)
        {
            int counter = 0;
            foreach (KeyValuePair<string, int> item in button.fighterData.activeSkills)
            {
                // A skill that fails to load is skipped and takes no slot, and skills after the
                // second are ignored. For example, with three keys where the first fails, the
                // second and third fill the slots.
                SkillScriptableObject skill = FighterManager.Instance.LoadSkill(item.Key);

                if(skill == null)
                {
                    continue;
                }

                if (counter == 0)
                {
                    skill1.sprite = skill.spriteIcon;

                    // The value for this entry sets the numbers in the description, and the
                    // localized ACTIVE_SKILL_TOOLTIP text is appended after it.
                    descr1.text = skill.GetLocalizedDescriptionWithValues(item.Value);

                    string extraText = RebornLocalization.Get("ACTIVE_SKILL_TOOLTIP");

                    descr1.text += extraText;

                    counter++;
                }
                else if(counter == 1)
                {
                    skill2.sprite = skill.spriteIcon;

                    descr2.text = skill.GetLocalizedDescriptionWithValues(item.Value);

                    string extraText = RebornLocalization.Get("ACTIVE_SKILL_TOOLTIP");

                    descr2.text += extraText;

                    counter++;
                }
                
            }
            
            // With no skills loaded, descr1 shows the no-skills text and both icons and descr2 are
            // hidden.
            if (counter == 0)
            {
                descr1.gameObject.SetActive(true);
                descr1.text = RebornLocalization.Get("NO_SKILLS_YET_TOOLTIP");
                skill1.gameObject.SetActive(false);
                skill2.gameObject.SetActive(false);
                descr2.gameObject.SetActive(false);
            }
            else if(counter == 1)
            {
                skill1.gameObject.SetActive(true);
                descr1.gameObject.SetActive(true);
                skill2.gameObject.SetActive(false);
                descr2.gameObject.SetActive(false);
            }
            else
            {
                skill1.gameObject.SetActive(true);
                descr1.gameObject.SetActive(true);
                skill2.gameObject.SetActive(true);
                descr2.gameObject.SetActive(true);
            }
        }

        return msj;
    }
}
