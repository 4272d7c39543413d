using System;

namespace TagView
{
    public partial class cHelper
    {
        /// <summary>
        /// Matches one wildcard pattern against the whole string without regard to case: '*'
        /// stands for any run of characters (also none), '?' for exactly one character.
        /// Example: MatchString("Pump_Speed", "pump*") gives true.
        /// </summary>
        public static bool MatchString(string InScanString, string InSearchString)
        {
            string sScan = InScanString.ToUpperInvariant();
            string sSearch = InSearchString.ToUpperInvariant();
            int iScan = 0;
            int iSearch = 0;
            // Where the last '*' stood in the pattern, and where the string stood when it was met
            int iStarSearch = -1;
            int iStarScan = 0;

            while (iScan < sScan.Length)
            {
                if (iSearch < sSearch.Length && sSearch[iSearch] == '*')
                {
                    iStarSearch = iSearch++;
                    iStarScan = iScan;
                }
                else if (iSearch < sSearch.Length && (sSearch[iSearch] == '?' || sSearch[iSearch] == sScan[iScan]))
                {
                    iScan++;
                    iSearch++;
                }
                else if (iStarSearch >= 0)
                {
                    // Let the last '*' take one character more and try again from there
                    iSearch = iStarSearch + 1;
                    iScan = ++iStarScan;
                }
                else
                {
                    return false;
                }
            }

            // Only '*' may be left of the pattern once the string is used up
            while (iSearch < sSearch.Length && sSearch[iSearch] == '*')
            {
                iSearch++;
            }
            return iSearch == sSearch.Length;
        }
    }
}
