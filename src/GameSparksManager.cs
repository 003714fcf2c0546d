/*
 * Turns a server reply to a logged event into a typed list of player messages and passes it to the
 * callback with a success flag. OnResponse walks the "result" list in the reply's script data. For
 * each entry it reads the id, type, the seen and consumed flags and the "form" object, then builds
 * an OnlineMessage, an OrbDonation or a dictionary of admin resource changes. The "as T" casts
 * drop any item whose kind does not fit T, so T picks which messages the caller gets. Delegate
 * types for availability, authentication, login and logout notices are also declared.
 */
using System.Collections.Generic;
using UnityEngine;
using GameSparks;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameSparksManager : MonoBehaviour {

    private sealed partial class PlayerMessagesReply<T> where T : class {

        /// <summary>
        /// If the callback is set, it is called exactly once, even when the reply has errors; in
        /// that case it gets an empty list and false.
        /// </summary>
        internal void OnResponse(LogEventResponse response) {
            List<T> results = new List<T>();
            if (!response.HasErrors) {
                GSData scriptData = response.ScriptData;
                if (scriptData != null) {
                    List<GSData> entries = scriptData.GetGSDataList("result");
                    if (entries != null) {
                        for (int i = 0; i < entries.Count; i++) {
                            GSData entry = entries[i];
                            if (entry == null) {
                                continue;
                            }
                            // Any failure while building one item, such as an entry without "_id"
                            // or "form" or a bad message payload, skips just that entry and keeps
                            // the rest.
                            try {
                                string id = entry.GetGSData("_id").GetString("$oid");
                                string type = entry.GetString("type");
                                // Missing flags read as false, so an entry without "seen" or
                                // "consumed" counts as unseen and unconsumed.
                                bool seen = entry.GetBoolean("seen") ?? false;
                                bool consumed = entry.GetBoolean("consumed") ?? false;
                                GSData form = entry.GetGSData("form");
                                string extra = form.GetString("extra");
                                // item stays null for an unknown type string, so such entries are
                                // skipped without error.
                                T item = null;
                                switch (type) {
                                    case "OnlineMessage":
                                        OnlineMessage message = FENLAREXSerializator<OnlineMessage>.Deserialize(extra, null);
                                        message.id = id;
                                        message.actionPerformed = consumed;
                                        message.seen = seen;
                                        // The cast gives null unless T is OnlineMessage or a type
                                        // it converts to, and the entry is then dropped. Unlike
                                        // donations and admin changes, consumed messages are still
                                        // returned, with actionPerformed set to true.
                                        item = message as T;
                                        break;
                                    case "OrbDonation":
                                        OrbDonation donation = new OrbDonation();
                                        // A missing amount or timestamp becomes 0.
                                        donation.amount = form.GetInt("orbsDonated") ?? 0;
                                        donation.timestamp = form.GetLong("timestamp") ?? 0L;
                                        donation.id = id;
                                        string orbColor = form.GetString("orbColor");
                                        if (!string.IsNullOrEmpty(orbColor)) {
                                            // Upper-casing lets a lower-case value such as "red"
                                            // match an enum member named RED. If no member
                                            // matches, orbColor keeps the donation's default
                                            // value.
                                            orbColor = orbColor.ToUpper();
                                            if (Enum.IsDefined(typeof(OrbManager.OrbColor), orbColor)) {
                                                donation.orbColor = (OrbManager.OrbColor)Enum.Parse(typeof(OrbManager.OrbColor), orbColor);
                                            }
                                        }
                                        // Consumed donations are left out of the result.
                                        if (!consumed) {
                                            item = donation as T;
                                        }
                                        break;
                                    case "AdminChanges":
                                        Dictionary<string, object> changes = new Dictionary<string, object>();
                                        changes.Add("id", id);
                                        // -1 stands for an absent field, and only values of zero
                                        // or more are added. For example, a form with gems 5 and
                                        // no fame gives {"id": id, "gems": 5}. A stored negative
                                        // value is dropped the same way as a missing one.
                                        int gems = form.GetInt("gems") ?? -1;
                                        int fame = form.GetInt("fame") ?? -1;
                                        int wood = form.GetInt("wood") ?? -1;
                                        int gold = form.GetInt("gold") ?? -1;
                                        int stone = form.GetInt("stone") ?? -1;
                                        int iron = form.GetInt("iron") ?? -1;
                                        if (gems >= 0) {
                                            changes.Add("gems", gems);
                                        }
                                        if (fame >= 0) {
                                            changes.Add("fame", fame);
                                        }
                                        if (wood >= 0) {
                                            changes.Add("wood", wood);
                                        }
                                        if (gold >= 0) {
                                            changes.Add("gold", gold);
                                        }
                                        if (stone >= 0) {
                                            changes.Add("stone", stone);
                                        }
                                        if (iron >= 0) {
                                            changes.Add("iron", iron);
                                        }
                                        if (!consumed) {
                                            // This cast works only when T is Dictionary<string,
                                            // object> or a type it converts to by reference, such
                                            // as object.
                                            item = changes as T;
                                        }
                                        break;
                                }
                                if (item != null) {
                                    results.Add(item);
                                }
                            } catch (Exception) {
                            }
                        }
                    }
                }
            }
            if (callback != null) {
                // The list is never null, and the flag is true only when the reply has no errors.
                callback(results, !response.HasErrors);
            }
        }
    }

    /// <summary>
    /// Delegate signatures: Authenticated carries a user id string, while LoggedIn and LoggedOut
    /// carry no data.
    /// </summary>
    public delegate void AvailableHandler(bool _available);
    public delegate void Authenticated(string userId);

    public delegate void LoggedIn();

    public delegate void LoggedOut();

}
