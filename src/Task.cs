/*
 * A timed task of type T with a status, the properties whose action runs when it ends, a target
 * entity and an end date read back in local time. It also has a formatter that turns seconds into
 * a short countdown string.
 */
using System;

namespace Reborn.TaskManaging
{
    public class Task<T>
    {
        public T type;
        public Status status;
        public TaskProperties<T> properties;
        public AbstractEntity target;
        public DateTime endDate;

        public static string GetFormatedDate(float _seconds)
        {
            // Zero or negative input gives "0s", and fractions are truncated, so 59.9 gives "59s".
            long totalSeconds = _seconds > 0 ? (long)_seconds : 0;
            long days = totalSeconds / 86400;
            long hours = (totalSeconds % 86400) / 3600;
            long minutes = (totalSeconds % 3600) / 60;
            long seconds = totalSeconds % 60;

            // Only the two largest units are shown: 90061 s gives "1d 1h", 3725 s gives "1h 02m"
            // and 125 s gives "2m 05s".
            if (days > 0)
            {
                return string.Format("{0}d {1}h", days, hours);
            }
            if (hours > 0)
            {
                return string.Format("{0}h {1:00}m", hours, minutes);
            }
            if (minutes > 0)
            {
                return string.Format("{0}m {1:00}s", minutes, seconds);
            }
            return string.Format("{0}s", seconds);
        }

        public DateTime GetLocalEndDate()
        {
            // ToLocalTime leaves a Local-kind date unchanged and treats an Unspecified one as UTC.
            return endDate.ToLocalTime();
        }

        public AbstractEntity GetTarget()
        {
            return target;
        }
    }
}
