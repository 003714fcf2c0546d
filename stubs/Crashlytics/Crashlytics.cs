// Stand-in for Fabric Crashlytics: logs each custom exception report and keeps it.
using System.Collections.Generic;

namespace Fabric.Crashlytics
{
    public class Crashlytics
    {
        public static readonly List<(string Name, string Reason, string StackTrace)> Reports = new List<(string Name, string Reason, string StackTrace)>();

        public static void RecordCustomException(string _name, string _reason, string _stackTrace)
        {
            Reports.Add((_name, _reason, _stackTrace));
            UnityEngine.Debug.LogError("Crashlytics: " + _name + ": " + _reason + "\n" + _stackTrace);
        }

        public static void Reset()
        {
            Reports.Clear();
        }
    }
}
