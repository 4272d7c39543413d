/*
 * Static helpers over the Windows private-profile API that read and write ini files by section and
 * key, plus a helper that returns the folder of the running assembly. The reading methods pass a
 * space-filled string as the output buffer and cut the result at NUL characters.
 * cCitectDatabase.Initialize reads its BIN and USER paths through GetIniFileString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace TagView
{
    public class cPrivateProfile
    {
        public const int INIFILE_DEFAULT = 0;
		public const int INIFILE_FORM = 1;

        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int iDefault, string lpFilename);

        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFilename);

        #region private profile read/write functions

        public static String ApplicationPath()
        {
            string myPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            System.IO.FileInfo fi = new System.IO.FileInfo(myPath);
            return fi.Directory.FullName;
        }

        public static string GetIniFileString(string iniFile, string category, string key, string defaultValue)
        {
            String s = new String(' ', 1024);
            // The API writes the value and a terminating NUL into the buffer, so Split keeps the
            // text before the NUL. For example, a value abc leaves "abc\0" followed by spaces, and
            // the result is "abc". Values longer than 1023 characters are cut off.
            GetPrivateProfileString(category, key, defaultValue, s, 1024, iniFile);
            return s.Split('\0')[0];
        }

        public static int GetIniFileInt(string iniFile, string category, string key, int defaultValue)
        {
            // The API returns defaultValue when the key is absent.
            return GetPrivateProfileInt(category, key, defaultValue, iniFile);
        }

        public static void WriteIniFileString(string iniFile, string category, string key, string value)
        {
            WritePrivateProfileString(category, key, value, iniFile);
        }

        public static void WriteIniFileInt(string iniFile, string category, string key, int value)
        {
            WritePrivateProfileString(category, key, value.ToString(), iniFile);
        }

        public static List<String> GetCategories(string iniFile)
        {
            List<String> categories = null;

            const int SIZE = 1024 * 64; //max size of ini file
            String s = new String(' ', SIZE);
            // With a null section the API lists every section name, each followed by a NUL, plus
            // one more NUL after the last. For sections A and B the buffer starts "A\0B\0\0"
            // followed by the leftover spaces. Split then gives A, B, an empty string and the run
            // of spaces, and RemoveRange drops those last two.
            GetPrivateProfileString(null, null, null, s, SIZE, iniFile);

            categories = new List<String>(s.Split('\0'));
            categories.RemoveRange(categories.Count - 2, 2); //remove empty ending categories

            return categories;
        }

        public static List<String> GetKeys(string iniFile, string category)
        {
            List<String> keys = null;

            const int SIZE = 1024 * 32; //max size of keys and value
            String s = new String(' ', SIZE);
            // With a null key the API lists the section's key names in the same NUL-separated
            // form, so the same two trailing items are removed.
            GetPrivateProfileString(category, null, null, s, SIZE, iniFile);

            keys = new List<String>(s.Split('\0'));
            keys.RemoveRange(keys.Count - 2, 2); //remove empty ending keys

            return keys;
        }

        #endregion

    }
}
