/*
 * Wraps the exported functions of TagViewDLL.dll behind public static methods that never let an
 * exception escape. Each wrapper makes one native call inside a try block and falls back to 0 or
 * an empty string when that call throws, for example when the DLL or one of its entry points
 * cannot be found. A caller therefore cannot tell a failed call from a native result of 0. The
 * class keeps no state, and the wrappers do not read the constants themselves.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TagView
{
    public static class LicenseHandler
    {
        [DllImport("TagViewDLL.dll", CharSet = CharSet.Ansi)]
        private static extern int _ReadTagViewDLLVersion();

        [DllImport("TagViewDLL.dll", CharSet = CharSet.Ansi)]
        private static extern int _ReadUSBFlashLicense(int iParameter);

        [DllImport("TagViewDLL.dll", CharSet = CharSet.Ansi)]
        private static extern int _ReadSoftwareLicense(int iParameter);

        [DllImport("TagViewDLL.dll", CharSet = CharSet.Ansi)]
        private static extern int _ReadRegistrationCode(StringBuilder sRegistrationCode, int iRegistrationCodeLength);

        [DllImport("TagViewDLL.dll", CharSet = CharSet.Ansi)]
        private static extern int _WriteRegistrationCode(String sRegistrationCode);

        public const int DEMO_TAGS = 10;
        public const int REQUIREDVERSION = 1;

        public const int PARAMETER_VALIDATE = 0;
        public const int PARAMETER_VERSION = 1;
        public const int PARAMETER_TAGS = 2;
        public const int PARAMETER_UNUSED1 = 3;
        public const int PARAMETER_UNUSED2 = 4;

        public const int PARAMETER_SYSTEMID = 100;
        public const int PARAMETER_VOLUMESERIALNUMBER = 101;


        //#####################################################################################################
        public static int ReadTagViewDLLVersion()
        {
            // Stays 0 if the native call throws, so 0 is both a possible native result and the
            // failure value.
            int iResult = 0;
            try
            {
                iResult = LicenseHandler._ReadTagViewDLLVersion();
            }
            catch { }
            return iResult;
        }

        public static int ReadUSBFlashLicense(int iParameter)
        {
            int iResult = 0;
            try
            {
                iResult = LicenseHandler._ReadUSBFlashLicense(iParameter);
            }
            catch { }
            return iResult;
        }

        //#####################################################################################################
        public static int ReadSoftwareLicense(int iParameter)
        {
            int iResult = 0;
            try
            {
                iResult = LicenseHandler._ReadSoftwareLicense(iParameter);
            }
            catch { }
            return iResult;
        }

        //#####################################################################################################
        public static String ReadRegistrationCode()
        {
            // The native side gets the buffer together with its capacity of 255 characters, which
            // tells it how much it may write. Whatever it leaves is trimmed before it is returned,
            // and a call that throws yields an empty string.
            StringBuilder sRegistrationCode = new StringBuilder(255);
            String sResult = "";

            try
            {
                LicenseHandler._ReadRegistrationCode(sRegistrationCode, sRegistrationCode.Capacity);
                sResult = sRegistrationCode.ToString();
            }
            catch { }

            return sResult.Trim();
        }

        //#####################################################################################################
        public static void WriteRegistrationCode(String sRegistrationCode)
        {
            try
            {
                // The native return value is discarded and any exception is swallowed, so the
                // caller gets no sign of whether the code was stored.
                LicenseHandler._WriteRegistrationCode(sRegistrationCode);
            }
            catch { }
        }
    }
}
