/*
 * Wraps the Helpshift SDK for in-game support. Inititialize must run before the other calls.
 * Outside the editor it gets the SDK instance, installs it, registers the push sender id and, when
 * a saved user id exists, identifies the user and uploads player metadata through
 * SetMetaDataToUser, which also sets IsSetup. Of the lower-case handler methods only
 * didReceiveNotificationCount does anything: it raises OnConversationAnswered with the content
 * string.
 */
using System.Collections.Generic;

using UnityEngine;


public class HelpShiftManager : MonoBehaviour
{
	public delegate void ConversationHandler(string _number);
	public event ConversationHandler OnConversationAnswered;

    public string googleGcmSenderId;

    private Helpshift.HelpshiftSdk helpShift;
    public bool IsSetup
    {
        get
        {
            return isSetup;
        }
    }
    /// <summary>
    /// Becomes true only after SetMetaDataToUser has sent metadata; Inititialize without a saved
    /// user id leaves it false.
    /// </summary>
    private bool isSetup = false;

    public void Inititialize()
    {
        if (!Application.isEditor)
        {
            helpShift = Helpshift.HelpshiftSdk.getInstance();
        }
        // In the editor helpShift is never assigned, so initialization stops here.
        if (helpShift == null)
        {
            return;
        }
        //** 1. Install HelpShift SDK
        helpShift.install();
        //** 2. Register for push
        helpShift.registerForPush(googleGcmSenderId);
        if (!Application.isEditor)
        {
            //** 3. Identify a user, if you are using your own user id scheme
            string persistedUserId = GameFSM.userSaveGame.GetUserInfo().GetUserId(false);
            if (!string.IsNullOrEmpty(persistedUserId) && !Application.isEditor)
            {
                helpShift.setUserIdentifier(persistedUserId);
                SetMetaDataToUser();
            }
        }
    }

    public void helpshiftSessionBegan(string _content)
    {
    }

    public void helpshiftSessionEnded(string _content)
    {
    }

    public void newConversationStarted(string _content)
    {
    }

    public void didReceiveNotificationCount(string _content)
    {
        if (OnConversationAnswered != null) { OnConversationAnswered(_content); }
    }

    public void updateMetaData()
    {

    }

    public void ShowConversation()
    {
        if(helpShift != null)
        {
            helpShift.showConversation();
        }        
    }

    /// <summary>
    /// Expects Inititialize to have obtained an SDK instance, as do the three methods below; unlike
    /// ShowConversation, none of them checks for null.
    /// </summary>
    public void ShowFAQ()
    {
        helpShift.showFAQs();
    }

    public void ShowSingleFAQ(string _id)
    {
        helpShift.showSingleFAQ(_id);
    }

    public void ShowFAQSection(string _id)
    {
        helpShift.showFAQSection(_id);
    }

    public void RegisterForPush(string _token)
    {
        helpShift.registerDeviceToken(_token);
    }

    public string GetNotificationCount(bool _async)
    {
        string number = "0";
        if (helpShift != null)
        {
            int count = helpShift.getNotificationCount(_async);
            // The SDK count is reduced by one and floored at zero before conversion, so 3 becomes
            // "2" and 0 or 1 becomes "0". Without an SDK instance the result stays "0".
            number = Mathf.Clamp(count - 1, 0, int.MaxValue).ToString();
        }
        return number;
    }

    /// <summary>
    /// Builds one metadata dictionary from the save game and game data and sends it in a single
    /// update. Dictionary.Add throws on a repeated key, so purchase ids must not collide with the
    /// fixed keys or the per-fighter keys.
    /// </summary>
    public void SetMetaDataToUser()
    {
        Dictionary<string, object> metaData = new Dictionary<string, object>();
        metaData.Add("CityName", GameFSM.userSaveGame.user.customUsername);
        metaData.Add("CityLevel", GameFSM.userSaveGame.user.GetLevel(false).ToString());
        metaData.Add("Fame", GameFSM.userSaveGame.user.GetFame(false).ToString());
        List<FighterData> fighters = GameFSM.gameData.fighters;
        metaData.Add("Gladiators Quantity", fighters.Count.ToString());
        for (int i = 0; i < fighters.Count; i++)
        {
            // One key per fighter, numbered by list index, e.g. "Gladiator 0 Name".
            metaData.Add("Gladiator " + i + " Name", fighters[i].name);
        }

        metaData.Add("Device Name", GameFSM.userSaveGame.user.GetDeviceName());

        Dictionary<string, int> purchases = GameFSM.gameData.purchases;
        foreach (KeyValuePair<string, int> entry in purchases)
        {
            metaData.Add(entry.Key, entry.Value.ToString());
        }

        //**Paying User?
        if (GameFSM.gameData.IsAPayingUser())
        {
            // hs-tags carries a string array rather than a string, and it is added only for paying
            // users.
            metaData.Add("hs-tags", new string[] { "payinguser" });
        }

        // Clan data
        if (Clan.HasClan)
        {
            metaData.Add("ClanID", Clan.Current.teamId);
            metaData.Add("ClanName", Clan.Current.teamName);
        }
        else
        {
            metaData.Add("ClanID", "None");
            metaData.Add("ClanName", "None");
        }

        helpShift.updateMetaData(metaData);
        isSetup = true;
    }

}
