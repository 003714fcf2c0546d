/*
 * Looks up localized strings in an English JSON table under the data folder, loaded once on first
 * use. A null or unknown key is returned unchanged. Arguments go in through string.Format, so
 * "Deals {0}" with "12" gives "Deals 12".
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class RebornLocalization
{
    private static Dictionary<string, string> table;

    public static string Get(string _key, params string[] _args)
    {
        if (table == null)
        {
            string path = Path.Combine(Application.dataPath, "Localization", "English.json");
            table = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
        }
        string text;
        if (_key == null || !table.TryGetValue(_key, out text))
        {
            return _key;
        }
        return _args.Length > 0 ? string.Format(text, _args) : text;
    }
}
