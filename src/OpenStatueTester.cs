/*
 * A GUI button rolls GetRandomStatueFighter the configured number of times for one statue and HQ
 * level, limited to four fighter types. It tallies how often each type comes back and logs the
 * tally.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenStatueTester : MonoBehaviour
{
	public StatueSO statue;
	public int hqLevel = 99;
	public int rolls = 1000;
	
	private void OnGUI()
	{
		if (GUILayout.Button("STATUES"))
		{
			Dictionary<FighterTypes, int> fighterTypeAmounts = new Dictionary<FighterTypes, int>();
            for (int j = 0; j < rolls; j++)
            {
                FighterData fighterData = FighterManager.Instance.GetRandomStatueFighter(statue, hqLevel, new List<FighterTypes>() 
				{
                    FighterTypes.TWO_HANDED, FighterTypes.SWORD_SHIELD, FighterTypes.SPEAR, FighterTypes.DUAL_WEAPON });

                if(!fighterTypeAmounts.ContainsKey(fighterData.type))
                {
                    fighterTypeAmounts.Add(fighterData.type, 0);
                }
				
                // A type starts at zero the first time it is seen, so only types that were
                // actually rolled appear in the log.
                fighterTypeAmounts[fighterData.type]++;
            }
            Debug.Log(string.Join(", ", fighterTypeAmounts));
		}
	}
}
