/*
 * Loads a native CtAPI library at run time from a bin folder named in an ini file and binds its
 * exports to delegates. It exposes them as methods that report failure as false or 0 instead of
 * throwing. Initialize must run first: it releases any earlier library and connection, loads and
 * binds the library, then opens the connection whose handle every later call passes in. Tag
 * methods act on one tag by name. List methods work in sequence: ListNew gives a list handle,
 * ListAdd turns tags into tag handles, ListRead, ListData and ListWrite act on them, and
 * ListDelete and ListFree release them. Uninitialize closes the connection before unloading the
 * library.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace TagView
{   
    public class cCitectAPI
    {   
        /// <summary>
        /// Open passes this as the open mode, so the value 2 goes to ctOpen.
        /// </summary>
        private const int CT_OPEN_RECONNECT = 2;
        private const int CT_LIST_EVENT = 1;
        private const int CT_FMT_NO_SCALE = 1;
        private const int CT_FMT_NO_FORMAT = 2;
        private const int CT_FMT_LAST = 4;
        private const int CT_FMT_RANGE_CHECK = 8;

        //
        // delegates
        //
        delegate int pctOpen(string sComputer, string sUser, string sPassword, int iOpenType);        
        /// <summary>
        /// The native side fills each StringBuilder parameter, and the int after it carries the
        /// buffer's capacity so the native side knows how much room it has.
        /// </summary>
        delegate int pctTagRead(int hCtAPI, string sTag, StringBuilder sValue, int iValueLength);
        delegate int pctTagWrite(int hCtAPI, string sTag, string sValue);
        delegate int pctListNew(int hCtAPI, int iMode);
        delegate int pctListFree(int hList);
        delegate int pctListAdd(int hList, string sTag);
        delegate int pctListDelete(int hTag);
        /// <summary>
        /// The int named pctOverlapped is passed as 0, a null pointer, in every call shown.
        /// </summary>
        delegate int pctListRead(int hList, int pctOverlapped);
        delegate int pctListWrite(int hTag, string sValue, int pctOverlapped);
        delegate int pctListData(int hTag, StringBuilder sValue, int iLength, int iMode);
        delegate int pctCicode(int hCtAPI, string sCmd, int hWin, int nMode, StringBuilder sResult, int iResultLength, int pctOverlapped);
        delegate int pctClose(int hCtAPI);

        /// <summary>
        /// These delegates are bound in Initialize only when the library loads, so each wrapper
        /// checks hCtAPIDLL before calling them.
        /// </summary>
        private pctOpen ctOpen;
        private pctTagRead ctTagRead;
        private pctTagWrite ctTagWrite;
        private pctListNew ctListNew;
        private pctListFree ctListFree;
        private pctListAdd ctListAdd;
        private pctListDelete ctListDelete;
        private pctListRead ctListRead;
        private pctListWrite ctListWrite;
        private pctListData ctListData;
        private pctCicode ctCicode;
        private pctClose ctClose;

        /// <summary>
        /// Module handle of the loaded library, or IntPtr.Zero when none is loaded.
        /// </summary>
        public IntPtr hCtAPIDLL;
        /// <summary>
        /// Connection handle from ctOpen; 0 means no connection, and Close sets it back to 0.
        /// </summary>
        public int hCtAPI;
        public string sCitectBinPath;

        public bool Initialize(string sCitectIniFile)
        {            
            // Closes any existing connection and frees any earlier library, so calling Initialize
            // again does not overwrite live handles.
            Uninitialize();

            bool bRetVal = false;            
            // Reads key BIN in section CTEDIT with an empty default; an empty result skips loading
            // entirely and Initialize returns false.
            sCitectBinPath = cPrivateProfile.GetIniFileString(sCitectIniFile, "CTEDIT", "BIN", "");
            if (sCitectBinPath.Length > 0)
            {
                // The current directory is switched to the bin folder while loading. Windows also
                // searches the current directory, so the library's own dependent DLLs can be found
                // next to it. The original directory is restored right after.
                // A bin folder that cannot be entered leaves the library unloaded.
                string s = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(sCitectBinPath);
                    // The name has no extension, so LoadLibrary appends ".dll"; a load failure
                    // leaves the handle at IntPtr.Zero.
                    hCtAPIDLL = cHelper.LoadLibrary(sCitectBinPath + "\\CtAPI");
                }
                catch (System.Exception)
                {
                }
                // This sits outside the try, so the directory is restored whether or not the
                // switch or load threw.
                Directory.SetCurrentDirectory(s);

                if (hCtAPIDLL != IntPtr.Zero)
                {
                    ctOpen = (pctOpen)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctOpen"), typeof(pctOpen));
                    ctTagRead = (pctTagRead)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctTagRead"), typeof(pctTagRead));
                    ctTagWrite = (pctTagWrite)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctTagWrite"), typeof(pctTagWrite));
                    ctListNew = (pctListNew)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctListNew"), typeof(pctListNew));
                    ctListFree = (pctListFree)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctListFree"), typeof(pctListFree));
                    ctListAdd = (pctListAdd)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctListAdd"), typeof(pctListAdd));
                    ctListDelete = (pctListDelete)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctListDelete"), typeof(pctListDelete));
                    ctListRead = (pctListRead)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctListRead"), typeof(pctListRead));
                    ctListWrite = (pctListWrite)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctListWrite"), typeof(pctListWrite));
                    ctListData = (pctListData)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctListData"), typeof(pctListData));
                    ctCicode = (pctCicode)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctCicode"), typeof(pctCicode));
                    ctClose = (pctClose)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(hCtAPIDLL, "ctClose"), typeof(pctClose));
                }

                // Called even when the library failed to load; Open then returns false at once, so
                // bRetVal is false.
                bRetVal = Open();
            }
                        
            return bRetVal;
        }

        public void Uninitialize()
        {   
            // Close must run before FreeLibrary because ctClose points into the library; once the
            // library is unloaded, that delegate would call freed code.
            Close();

            if (hCtAPIDLL != IntPtr.Zero)
            {
                cHelper.FreeLibrary(hCtAPIDLL);
                hCtAPIDLL = IntPtr.Zero;
            }
        }

        public bool Open()
        {   
            if (hCtAPIDLL == IntPtr.Zero)
                return false;

            try
            {
                // Computer, user and password are all passed as null. A nonzero handle means
                // success; if the call throws, hCtAPI keeps its previous value.
                hCtAPI = ctOpen(null, null, null, CT_OPEN_RECONNECT);
                return hCtAPI != 0 ? true : false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool IsOpen()
        {
            // Checks only the stored handle and does not contact the other side.
            return hCtAPI != 0 ? true : false;
        }

        public bool IsCitectOnline()
        {            
            string sResult = "";            
            // Online means only that the expression ran through CiCode; the result text is
            // discarded.
            if (CiCode("ServerInfo(\"Client\", 0)", ref sResult))
                return true;
            else
                return false;
        }

        public bool TagRead(string sTag, ref string sValue)
        {
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0)
                return false;

            bool bRetVal;
            // A 255-character buffer whose Capacity is passed as the length limit. The same size
            // is used in ListData and CiCode.
            StringBuilder s = new StringBuilder(255);
            try
            {   
                if (ctTagRead(hCtAPI, sTag, s, s.Capacity) != 0)
                {
                    sValue = s.ToString();
                    // Trimming strips leading and trailing whitespace from the returned text.
                    sValue = sValue.Trim();
                    bRetVal = true;
                }
                else
                {
                    // On a zero return the value is cleared. On an exception it is left untouched,
                    // so callers should rely on the bool and not on sValue.
                    sValue = "";
                    bRetVal = false;
                }                
            }
            catch (System.Exception)
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        public bool TagWrite(string sTag, string sValue)
        {
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0)
                return false;

            try
            {
                // A nonzero native result counts as success, and an exception counts as failure.
                return ctTagWrite(hCtAPI, sTag, sValue) != 0 ? true : false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public int ListNew()
        {
            int hList = 0;

            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0)
                return 0;
            
            try
            {
                // Mode 0 is passed, not CT_LIST_EVENT. The returned list handle is 0 on failure,
                // and every list method rejects a handle of 0.
                hList = ctListNew(hCtAPI, 0);
            }
            catch (System.Exception)
            {
                hList = 0;
            }

            return hList;
        }

        public bool ListFree(int hList)
        {   
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0 || hList == 0)
                return false;

            try
            {
                // Releases the list handle from ListNew; the caller must stop using that handle
                // and any tag handles from it.
                return ctListFree(hList) != 0 ? true : false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public int ListAdd(int hList, string sTag)
        {
            int hTag = 0;
            
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0 || hList == 0)
                return 0;

            try
            {
                // The returned tag handle is what ListDelete, ListWrite and ListData take, and it
                // is 0 on failure.
                hTag = ctListAdd(hList, sTag);
            }
            catch (System.Exception)
            {
                hTag = 0;
            }

            return hTag;
        }

        public bool ListDelete(int hTag)
        {
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0 || hTag == 0)
                return false;

            try
            {
                return ctListDelete(hTag) != 0 ? true : false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool ListRead(int hList)
        {
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0 || hList == 0)
                return false;

            try
            {
                // Acts on the whole list in a single native call.
                return ctListRead(hList, 0) != 0 ? true : false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool ListWrite(int hTag, string sValue)
        {
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0 || hTag == 0)
                return false;

            try
            {
                // The value is written through the tag handle from ListAdd, not by tag name.
                return ctListWrite(hTag, sValue, 0) != 0 ? true : false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool ListData(int hTag, ref string sValue)
        {
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0 || hTag == 0)
                return false;

            bool bRetVal;
            StringBuilder s = new StringBuilder(255);
            try
            {   
                // Mode 0 is passed. The buffer, trimming and failure handling are the same as in
                // TagRead: cleared on a zero return, unchanged on an exception.
                if (ctListData(hTag, s, s.Capacity, 0) != 0)
                {
                    sValue = s.ToString();  
                    sValue = sValue.Trim();
                    bRetVal = true;
                }
                else
                {
                    sValue = "";
                    bRetVal = false;
                }                
            }
            catch (System.Exception)
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        public bool CiCode(string sCmd, ref string sResult)
        {
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0)
                return false;

            bool bRetVal;
            StringBuilder s = new StringBuilder(255);
            try
            {
                // The window handle and mode are both passed as 0.
                if (ctCicode(hCtAPI, sCmd, 0, 0, s, s.Capacity, 0) != 0)
                {
                    // The result is returned as text and trimmed; IsCitectOnline uses only the
                    // success flag.
                    sResult = s.ToString();
                    sResult = sResult.Trim();
                    bRetVal = true;
                }
                else
                {
                    sResult = "";
                    bRetVal = false;
                }
            }
            catch (System.Exception)
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        public bool Close()
        {   
            // Returns false when there is nothing to close, so Uninitialize can call Close
            // unconditionally.
            if (hCtAPIDLL == IntPtr.Zero || hCtAPI == 0)
                return false;

            try
            {
                return ctClose(hCtAPI) != 0 ? true : false;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                // Runs even if ctClose returns 0 or throws, so the handle is always dropped and a
                // later Open can start fresh.
                hCtAPI = 0;
            }
        }
    }
}
