// Stand-in for the Helpshift support SDK: records what the game gives it and reports the notification count a host or test sets;
// an asynchronous count request is answered on a later frame with didReceiveNotificationCount sent to the object named in UnityGameObject.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static readonly HelpshiftSdk instance = new HelpshiftSdk();

        public bool Installed;
        public string PushSenderId;
        public string PushToken;
        public string UserIdentifier;
        public Dictionary<string, object> MetaData;
        public int NotificationCount;
        public int NotificationCountRequests;
        public string UnityGameObject;
        public readonly List<string> ShownScreens = new List<string>();

        public static HelpshiftSdk getInstance() => instance;

        public static void Reset()
        {
            instance.Installed = false;
            instance.PushSenderId = null;
            instance.PushToken = null;
            instance.UserIdentifier = null;
            instance.MetaData = null;
            instance.NotificationCount = 0;
            instance.NotificationCountRequests = 0;
            instance.UnityGameObject = null;
            instance.ShownScreens.Clear();
        }

        public void install()
        {
            Installed = true;
        }

        public void registerForPush(string _senderId)
        {
            PushSenderId = _senderId;
        }

        public void registerDeviceToken(string _token)
        {
            PushToken = _token;
        }

        public void setUserIdentifier(string _userIdentifier)
        {
            UserIdentifier = _userIdentifier;
        }

        public void updateMetaData(Dictionary<string, object> _metaData)
        {
            MetaData = _metaData;
        }

        public void showConversation()
        {
            ShownScreens.Add("conversation");
        }

        public void showFAQs()
        {
            ShownScreens.Add("faqs");
        }

        public void showSingleFAQ(string _faqId)
        {
            ShownScreens.Add("faq:" + _faqId);
        }

        public void showFAQSection(string _sectionId)
        {
            ShownScreens.Add("section:" + _sectionId);
        }

        public int getNotificationCount(bool _isAsync)
        {
            NotificationCountRequests++;
            if (_isAsync && UnityGameObject != null)
            {
                new GameObject("[Helpshift]").AddComponent<HelpshiftCountAnswer>();
            }
            return NotificationCount;
        }
    }

    internal sealed class HelpshiftCountAnswer : MonoBehaviour
    {
        private void Update()
        {
            HelpshiftSdk sdk = HelpshiftSdk.getInstance();
            GameObject target = Array.Find(FindObjectsOfType<GameObject>(), go => go.name == sdk.UnityGameObject);
            if (target != null)
            {
                Array.ForEach(target.components.ToArray(), c => Engine.Send(c, "didReceiveNotificationCount", sdk.NotificationCount.ToString()));
            }
            Destroy(gameObject);
        }
    }
}
