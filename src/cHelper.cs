/*
 * Holds static string helpers and kernel32 library-loading imports; the helpers split a delimited
 * string, replace certain character codes with accented letters, and score a string against a
 * comma-separated list of patterns.
 */
using System;
using System.Runtime.InteropServices;

namespace TagView
{
    public partial class cHelper
    {
        /// <summary>
        /// Plain P/Invoke declarations of the Win32 functions that load a DLL, look up an exported
        /// function and unload it; the names are passed as ANSI strings.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        public static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)]string lpLibFileName);
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)]string lpProcName);
        [DllImport("kernel32")]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Returns the zero-based field iItem of the split string, or an empty string when there
        /// are too few fields. For "1 s=1000" with '=' item 0 is "1 s" and item 1 is "1000"; item 2
        /// gives "".
        /// </summary>
        public static string Item(string sString, int iItem, char chDelimiter)
        {
            string[] strArray = sString.Split(chDelimiter);
            if (strArray.GetLength(0) > iItem)
            {
                return strArray[iItem];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Each Replace maps one character code to the accented letter written beside it, and the
        /// last swaps 'ø' for the degree sign; characters not listed pass through unchanged.
        /// </summary>
        public static string DOSAscii2ISOLatin1(string InString)
        {
            string OutString = InString;
            OutString = OutString.Replace((char)142, 'Ä');
            OutString = OutString.Replace((char)143, 'Å');
            OutString = OutString.Replace((char)153, 'Ö');

            OutString = OutString.Replace((char)132, 'ä');
            OutString = OutString.Replace((char)134, 'å');
            OutString = OutString.Replace((char)148, 'ö');

            OutString = OutString.Replace('ø', '°');

            return OutString;
        }

        /// <summary>
        /// Returns the length of the longest comma-separated search item for which MatchString
        /// reports a match, or -1 if none match. For "AB,ABCD" where both match, the result is 4.
        /// </summary>
        public static int MatchStringArray(string InScanString, string InSearchString)
        {
            string[] sSearchArray = InSearchString.Split(',');
            int iLongestMatch = -1;

            foreach (string sSearchItem in sSearchArray)
            {
                if (MatchString(InScanString, sSearchItem))
                {
                    if (iLongestMatch < sSearchItem.Length)
                    {
                        iLongestMatch = sSearchItem.Length;
                    }
                }
            }
            return iLongestMatch;
        }
    }
}
