/*
 * Explains the clan war phases with five buttons. Each button highlights one marker and puts a
 * localized description in infoText. Initialize preselects the page for the manager's current
 * state or for a given state by calling the same click handlers with a null source.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClanWarsTutorialComponent : MonoBehaviour
{
    /// <summary>
    /// Localization keys for the description of each phase.
    /// </summary>
    public const string CLAN_WARS_SEARCH_TUTORIAL = "CLAN_WARS_SEARCH_TUTORIAL";
    public const string CLAN_WARS_INWAR_TUTORIAL = "CLAN_WARS_INWAR_TUTORIAL";
    public const string CLAN_WARS_CALCULATE_TUTORIAL = "CLAN_WARS_TUTORIAL_CALCULATE_RESULT";
    public const string CLAN_WARS_END_TUTORIAL = "CLAN_WARS_TUTORIAL_RESULT";
    public const string CLAN_WARS_PREVIEW_TUTORIAL = "CLAN_WARS_TUTORIAL_PREVIEW";

    public RebornButton stateSearchButton;
    public RebornButton statePreviewButton;
    public RebornButton stateInWarButton;
    public RebornButton stateCalculateButton;
    public RebornButton stateEndButton;

    public GameObject stateSearchSelector;
    public GameObject stateSearchingSelector;
    public GameObject stateInWarSelector;
    public GameObject stateCalculateSelector;
    public GameObject stateEndSelector;

    public Text infoText;

    /// <summary>
    /// All five buttons are used without null checks, so each must be assigned.
    /// </summary>
    private void OnEnable()
    {
        stateSearchButton.OnClickEvent += StateSearchButton_OnClickEvent;
        statePreviewButton.OnClickEvent += StatePreviewButton_OnClickEvent;
        stateInWarButton.OnClickEvent += StateInWarButton_OnClickEvent;
        stateEndButton.OnClickEvent += StateEndButton_OnClickEvent;
        stateCalculateButton.OnClickEvent += StateCalculateButton_OnClickEvent;
    }

    private void OnDisable()
    {
        stateSearchButton.OnClickEvent -= StateSearchButton_OnClickEvent;
        statePreviewButton.OnClickEvent -= StatePreviewButton_OnClickEvent;
        stateInWarButton.OnClickEvent -= StateInWarButton_OnClickEvent;
        stateEndButton.OnClickEvent -= StateEndButton_OnClickEvent;
        stateCalculateButton.OnClickEvent -= StateCalculateButton_OnClickEvent;
    }

    public void Initialize()
    {
        Configure(ClanWarsManager.Instance.ClanWarState);
    }

    public void Initialize(ClanWarState _stateToInitialize)
    {
        Configure(_stateToInitialize);
    }

    private void StateEndButton_OnClickEvent(GameObject _source)
    {
        UnseleckAll();
        stateEndSelector.gameObject.SetActive(true);
        infoText.text = RebornLocalization.Get(CLAN_WARS_END_TUTORIAL);
    }

    private void StateInWarButton_OnClickEvent(GameObject _source)
    {
        UnseleckAll();
        stateInWarSelector.gameObject.SetActive(true);
        infoText.text = RebornLocalization.Get(CLAN_WARS_INWAR_TUTORIAL);

    }

    /// <summary>
    /// The preview page lights stateSearchingSelector, since there is no separate preview marker.
    /// </summary>
    private void StatePreviewButton_OnClickEvent(GameObject _source)
    {
        UnseleckAll();
        stateSearchingSelector.gameObject.SetActive(true);
        infoText.text = RebornLocalization.Get(CLAN_WARS_PREVIEW_TUTORIAL);
    }

    private void StateSearchButton_OnClickEvent(GameObject _source)
    {
        UnseleckAll();
        stateSearchSelector.gameObject.SetActive(true);
        infoText.text = RebornLocalization.Get(CLAN_WARS_SEARCH_TUTORIAL);
    }

    private void StateCalculateButton_OnClickEvent(GameObject _source)
    {
        UnseleckAll();
        stateCalculateSelector.gameObject.SetActive(true);
        infoText.text = RebornLocalization.Get(CLAN_WARS_CALCULATE_TUTORIAL);
    }

    /// <summary>
    /// None and Searching share the search page. Any state not listed here leaves the current
    /// selection as it is.
    /// </summary>
    protected void Configure(ClanWarState _state)
    {
        switch (_state)
        {
            case ClanWarState.None:
            case ClanWarState.Searching:
                StateSearchButton_OnClickEvent(null);
                break;

            case ClanWarState.InPreview:
                StatePreviewButton_OnClickEvent(null);
                break;

            case ClanWarState.InWar:
                StateInWarButton_OnClickEvent(null);
                break;

            case ClanWarState.CalculateWarResults:
                StateCalculateButton_OnClickEvent(null);
                break;

            case ClanWarState.Ended:
                StateEndButton_OnClickEvent(null);
                break;

        }
    }

    /// <summary>
    /// Clears all five markers, so after each click exactly one of them is shown.
    /// </summary>
    protected void UnseleckAll()
    {
        stateSearchSelector.SetActive(false);
        stateSearchingSelector.SetActive(false);
        stateInWarSelector.SetActive(false);
        stateEndSelector.SetActive(false);
        stateCalculateSelector.SetActive(false);
    }

}
