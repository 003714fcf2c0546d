// Stand-in for Fabric Crashlytics: logs each custom exception report.
namespace Fabric.Crashlytics
{
    public class Crashlytics
    {
        public static void RecordCustomException(string _name, string _reason, string _stackTrace)
        {
            UnityEngine.Debug.LogError("Crashlytics: " + _name + ": " + _reason + "\n" + _stackTrace);
        }
    }
}
