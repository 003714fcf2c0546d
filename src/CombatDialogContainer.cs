/*
 * Shows the localized string for a key in its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatDialogContainer : MonoBehaviour
{
	public Text text;

	public void Init(string _textKey)
	{
		text.text = RebornLocalization.Get(_textKey);
	}
}
