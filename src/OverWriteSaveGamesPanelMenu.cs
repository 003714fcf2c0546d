/*
 * Holds references to the overwrite-save panel's buttons and text fields; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverWriteSaveGamesPanelMenu : MonoBehaviour
{
    public Button userInfoButton;
    public Button gameDataButton;
    public Button overWriteButton;
    public Button closeButton;
    public Text userInfoText;
    public Text gameDataText;
    public Text compressionModeText;
}
