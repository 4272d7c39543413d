/*
 * Checks every command-line argument, ignoring letter case, for /IgnoreStoredIniFile or
 * -IgnoreStoredIniFile and sets a static flag when one is found. It then runs the main form on
 * this STA thread.
 */
using System;
using System.Windows.Forms;

namespace TagView
{
    static class TagView
    {
        /// <summary>
        /// Upper bound on the number of named Variable.dbf tags that cCitectDatabase reads for each
        /// project.
        /// </summary>
        public static int iMaxTags = 10;
        public static bool bDontLoadCitectIniFileAtStartup = false;


        /// <summary>
        /// Main()
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            for (int a= 0; a < args.Length; a++)
            {
                if (args[a].Equals("/IgnoreStoredIniFile", StringComparison.OrdinalIgnoreCase)
                 || args[a].Equals("-IgnoreStoredIniFile", StringComparison.OrdinalIgnoreCase))
                {
                    bDontLoadCitectIniFileAtStartup = true;
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TagView_Main());
        }
    }
}
