/*
 * Formats the current local time as month-day-year with a 24-hour clock.
 */
using System;

namespace Olevel_necta_exams
{
    class CurrentDateTime
    {
        public String getDateTime()
        {
            return DateTime.Now.ToString("MM-dd-yyyy H:mm:ss");
        }
    }
}
