/*
 * Animates a Text label so it counts from the last shown score up to a team's current score in
 * ClanWarsManager over countDuration seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClanWarsDynamicScoreCounter : MonoBehaviour
{
    public float countDuration = 1f;

    private float shownScore;

    public void Refresh(bool _myTeam)
    {
        // Any running count is stopped first, so a new count starts from the value last shown and
        // two counts never write to the label together.
        StopAllCoroutines();
        StartCoroutine(CountTo(_myTeam ? ClanWarsManager.Instance.MyTeamScore : ClanWarsManager.Instance.EnemyTeamScore));
    }

    IEnumerator CountTo(int _score)
    {
        Text label = GetComponent<Text>();
        float from = shownScore;
        for (float t = 0f; t < countDuration; t += Time.deltaTime)
        {
            // Going from 0 to 100 over one second, the label shows 50 at half a second; a
            // countDuration of zero or less skips straight to the final value.
            shownScore = Mathf.Lerp(from, _score, t / countDuration);
            label.text = Mathf.RoundToInt(shownScore).ToString();
            yield return null;
        }
        shownScore = _score;
        label.text = _score.ToString();
    }
}
