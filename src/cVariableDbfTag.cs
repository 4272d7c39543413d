/*
 * Holds the fields of one variable tag as strings and formats them as a multi-line tooltip text.
 */
using System.Windows.Forms;

namespace TagView
{
    public class cVariableDbfTag
    {
        // Tag
        public string sName;
        public string sType;
        public string sUnit;
        public string sAddr;
        public string sRaw_Zero;
        public string sRaw_Full;
        public string sEng_Zero;
        public string sEng_Full;
        public string sEng_Units;
        public string sFormat;
        public string sComment;

        /// <summary>
        /// Only the name is set here; every other field stays null until the caller assigns it.
        /// </summary>
        public cVariableDbfTag(string sTagName)
        {
            sName = sTagName;
        }

        /// <summary>
        /// Builds one "Label:&lt;tab&gt;value" line per field, joined with CRLF. Labels shorter
        /// than eight characters get two tabs and longer ones one, so with tab stops every eight
        /// characters, "Name:" (5 characters) and "Raw_Zero:" (9 characters) both put their values
        /// at column 16. A null field concatenates as an empty value.
        /// </summary>
        public string CreateToolTip()
        {
            string sToolTipText;
            sToolTipText =
                "Name:\t\t" + sName +
                "\r\nType:\t\t" + sType +
                "\r\nUnit:\t\t" + sUnit +
                "\r\nAddr:\t\t" + sAddr +
                "\r\nRaw_Zero:\t" + sRaw_Zero +
                "\r\nRaw_Full:\t" + sRaw_Full +
                "\r\nEng_Zero:\t" + sEng_Zero +
                "\r\nEng_Full:\t" + sEng_Full +
                "\r\nEng_Units:\t" + sEng_Units +
                "\r\nFormat:\t\t" + sFormat +
                "\r\nComment:\t" + sComment;
            return sToolTipText;
        }
    }
}
