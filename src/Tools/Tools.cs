using System;

namespace Tools
{
    public class Tools
    {
        // A date as the apps write it: dd/MM/yyyy.
        public string GetDateString(DateTime date)
        {
            return date.ToString("dd/MM/yyyy");
        }
    }
}
