/*
 * Developer leaderboard row. Initialize copies a player's id, name, score2 and upload id into the
 * fields. Its attack button configures the state machine and starts a normal-difficulty
 * multiplayer combat against that player's id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMatchmakingDeveloperRow : MonoBehaviour
{
	public Text userLabel;
	public Text fameLabel;
	public InputField uploadIdLabel; // activate it so you can copy the id
	public InputField userId;
	public Button attackButton;

	public void Initialize(LeaderboardPlayerInfo _playerLeaderboardInfo, MultiplayerEvent _multiplayerEvent)
	{
		userId.text = _playerLeaderboardInfo.userId;
		userLabel.text = _playerLeaderboardInfo.username;
		fameLabel.text = _playerLeaderboardInfo.score2.ToString();
		uploadIdLabel.text = _playerLeaderboardInfo.gameDataUploadId;

		attackButton.onClick.AddListener(() =>
        {
			DeveloperMenu.instance.ConfigureGameFSMBeforeExitting();
			GameFSM.Instance.GoToMultiplayerCombat(_multiplayerEvent, MatchDifficulties.NORMAL, _playerLeaderboardInfo.userId, null, true);
		});
	}
}
