/*
 * Wraps the exported functions of MFC_IF_LicManager.dll through P/Invoke and offers them as
 * instance methods that take and return .NET strings. A wrapper that passes text first copies it
 * into a zero-terminated ANSI buffer in unmanaged memory and hands that pointer to the native
 * call. Where the call yields a char*, the wrapper copies it back into a string with
 * PtrToStringAnsi, and the native int result is passed through unchanged. AN_GetTime chains
 * several of these calls: it reads the current AN, checks it, then turns the native time type and
 * time value into a display text and an end date. A separate managed helper XORs strings against a
 * fixed 16-byte key and serves both directions of the file-stream crypt methods.
 */
using System;

using System.Runtime.InteropServices;

namespace PelsaRel
{
    /// <summary>
    /// The instance methods read no instance fields, so each call works only from its arguments and
    /// what the static extern functions return.
    /// </summary>
    public class IF_MonitorDll
    {
        private String sVersion = "1.0.0.0";
        //DLL-interface                                                                

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "GetInfo", CharSet = CharSet.Ansi,
                 SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_GetInfo([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMessage);

        /// <summary>
        /// Every import uses StdCall, ANSI strings and SetLastError, so Marshal.GetLastWin32Error
        /// can be read right after a call. Pointer arguments are marshalled as pointer-sized
        /// unsigned integers (SysUInt), which fits a char* in both 32-bit and 64-bit processes. An
        /// out IntPtr receives a native string that the wrapper then copies.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "Get_Error", CharSet = CharSet.Ansi,
                 SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Get_Error(int iErrNr, [MarshalAs(UnmanagedType.SysUInt)]
                                                                out IntPtr hSN);

        //SN-funktionen
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "SN_GetCollectionNr", CharSet = CharSet.Ansi, SetLastError = true,
                                                                           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_GetCollectionNr([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        /// <summary>
        /// IntPtr parameters without out are inputs. The wrappers fill them with the address of an
        /// ANSI copy of a .NET string, made with StringToHGlobalAnsi.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "SN_Test", CharSet = CharSet.Ansi, SetLastError = true,
                                                                           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_Test([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "SN_SetNumber", CharSet = CharSet.Ansi, SetLastError = true,
                                                                           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_SetNumber([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "SN_GetNumber", CharSet = CharSet.Ansi, SetLastError = true,
                                                                           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_GetNumber([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hSN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "SN_GetActivePositions", CharSet = CharSet.Ansi, SetLastError = true,
                                                                           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_GetActivePositions([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hSNPosList);

        /// <summary>
        /// Takes no arguments, so its int result is the whole answer, as with the AN time and
        /// licence getters further down.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "SN_ContainesUpdates", CharSet = CharSet.Ansi, SetLastError = true,
                                                                           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_ContainesUpdates();

        /// <summary>
        /// The two counts are 32-bit ints, which match a C long on Windows. The position list goes
        /// in as an ANSI string pointer and the produced serial comes back through the out pointer.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "SN_MakeSerial", CharSet = CharSet.Ansi, SetLastError = true,
                          CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_MakeSerial(int iCollectionNumber, //long wert
                                                int iSelectionCounter, //long wert
                                              [MarshalAs(UnmanagedType.SysUInt)] IntPtr hPositionList,
                                              [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hSerialNr); //char* von pinvoke.net

        //RN-funktionen
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "RN_SetNumber", CharSet = CharSet.Ansi, SetLastError = true,
                          CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_SetNumber([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "RN_GetNumber", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_GetNumber([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hSN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "RN_Check", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_Check([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "RN_GetMacID", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_GetMacID([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMAC);
        //f de'r Win 95
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "RN_CheckRNtoSN", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_CheckRNtoSN([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        /// <summary>
        /// Takes two input strings and returns a third through the out pointer. RN_MakeRequest
        /// reads that pointer only when the result is not negative.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "RN_MakeRequest", CharSet = CharSet.Ansi, SetLastError = true,
                          CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_MakeRequest([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN,
                                              [MarshalAs(UnmanagedType.SysUInt)] IntPtr hMac,
                                              [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hRequestNr); //char* von pinvoke.net

        //AN-funktionen
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_SetNumber", CharSet = CharSet.Ansi, SetLastError = true,
                          CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_SetNumber([MarshalAs(UnmanagedType.SysUInt)] IntPtr hAN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_GetNumber", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_GetNumber([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hSN);

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_Check", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_Check([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        /// <summary>
        /// Returns a bare code. AN_GetTimeType and AN_GetTime interpret 0, 31, 15 and 1 to 12 and
        /// treat any other value as an error.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_GetTimeType", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_GetTimeType(); // OK

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_GetTime", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_GetTime(); // OK

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_GetLicenceType", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_GetLicenceType(); // OK

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_GetLicencesCount", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_GetLicencesCount(); // OK

        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_MatchAgainst", CharSet = CharSet.Ansi, SetLastError = true,
                  CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_MatchAgainst([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN,
                                                [MarshalAs(UnmanagedType.SysUInt)] IntPtr hRN);

        /// <summary>
        /// The time type, the time value and the licence count are plain 32-bit values. The
        /// resulting AN arrives through hAN as a native string.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "AN_MakeActivationNumber", CharSet = CharSet.Ansi, SetLastError = true,
                          CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_MakeActivationNumber([MarshalAs(UnmanagedType.SysUInt)] IntPtr hRN,
                                                        int iTimeType, //long wert
                                                        int iTime, //long wert
                                                       int ilicencesCount, //long wert
                [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hAN);
        //crypt-funktionen
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "CR_CryptActivationNr", CharSet = CharSet.Ansi, SetLastError = true,
                          CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_CR_CryptActivationNr(
                                                        [MarshalAs(UnmanagedType.SysUInt)] IntPtr hAN,
                                      [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hCAN);

        /// <summary>
        /// Takes the crypted text through hCAN and returns text through hAN, the reverse direction
        /// of CR_CryptActivationNr.
        /// </summary>
        [DllImport("MFC_IF_LicManager.dll", EntryPoint = "CR_DeCryptActivationNr", CharSet = CharSet.Ansi, SetLastError = true,
                          CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_CR_DeCryptActivationNr(
                                                        [MarshalAs(UnmanagedType.SysUInt)] IntPtr hCAN,
                                                      [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hAN);


        //MOD/BEGIN 27.12.2013: Clients crypt ohne lizenz Serial Funktion aus lMonitor die ganz einfach Byte xorn
        //------------------------------------------
        //Kunstruktor                                                                  
        public IF_MonitorDll()
        {
        }
        //------------------------------------------
        //Destruktor                                                                  
        ~IF_MonitorDll()
        {
        }

        //------------------------------------------
        //test version
        //------------------------------------------
        //Test-funktion
        public int GetInfo(ref String sInfo)
        {
            int iRueck = 0;
            sInfo = "Test22";

            IntPtr pInfo = System.IntPtr.Zero;

            iRueck = IF_GetInfo(out pInfo);

            // If the DLL leaves pInfo at zero, PtrToStringAnsi returns null, so sInfo ends up null
            // rather than the text assigned earlier.
            sInfo = Marshal.PtrToStringAnsi(pInfo);

            // The returned buffer is treated as owned by the caller and released with FreeHGlobal.
            // The copy above must come first because the pointer is invalid once freed.
            if (pInfo != System.IntPtr.Zero)
                Marshal.FreeHGlobal(pInfo);

            return iRueck;
        }

        //------------------------------------------
        //Error von ID zu klartext
        //------------------------------------------
        //Error von ID zu klartext
        public int Get_Error(int iErrorNr, ref String ErrorText)
        {
            int iRueck = 0;
            IntPtr h_ErrorText = System.IntPtr.Zero;

            // The error number goes in by value, and the DLL's text for it comes back as a char*
            // in h_ErrorText.
            iRueck = IF_Get_Error(iErrorNr, out h_ErrorText);

            // ganze string holen
            ErrorText = Marshal.PtrToStringAnsi(h_ErrorText);

            // Released only after the copy, so ErrorText holds its own managed string.
            Marshal.FreeHGlobal(h_ErrorText);

            return iRueck;
        }

        //------------------------------------------
        //SN-functions
        //------------------------------------------
        //SN-funktionen
        public int SN_GetCollectionNr(String sSN)
        {
            int iRueck = 0;
            IntPtr h_SN = System.IntPtr.Zero;

            // An empty serial returns -1 without calling the DLL or allocating anything. A null
            // sSN throws NullReferenceException here, because Length is read first.
            if (sSN.Length <= 0)
            {
                //error keine string zu analysieren = return(-1)
                iRueck = -1;
            }
            else
            {
                h_SN = Marshal.StringToHGlobalAnsi(sSN);

                iRueck = IF_SN_GetCollectionNr(h_SN);
            }

            // Only the else branch allocates, so on the empty-input path the zero check skips the
            // free.
            if (h_SN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_SN);

            return iRueck;
        }

        public int SN_Test(String sSN)
        {
            int iRueck = 0;

            IntPtr h_SN = System.IntPtr.Zero;

            // Same guard as SN_GetCollectionNr: empty input returns -1 and the native test is
            // never called.
            if (sSN.Length <= 0)
            {
                //error keine string zu analysieren = return(-1)
                iRueck = -1;
            }
            else
            {
                h_SN = Marshal.StringToHGlobalAnsi(sSN);

                iRueck = IF_SN_Test(h_SN);
            }

            if (h_SN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_SN);

            return iRueck;
        }

        public int SN_SetNumber(String sSN)
        {
            int iRueck = 0;

            IntPtr h_SN = System.IntPtr.Zero;

            h_SN = Marshal.StringToHGlobalAnsi(sSN);

            // The ANSI copy of sSN goes to the DLL, and the native result is returned as it is.
            iRueck = IF_SN_SetNumber(h_SN);

            return iRueck;
        }

        public int SN_GetNumber(ref String sSN)
        {
            //                   nummer    //(SN_Nr as VARIANT) as long
            int iRueck = 0;
            IntPtr h_SN = System.IntPtr.Zero;

            // h_SN starts at zero, so if the DLL does not set it, PtrToStringAnsi yields null and
            // sSN becomes null.
            iRueck = IF_SN_GetNumber(out h_SN);

            sSN = Marshal.PtrToStringAnsi(h_SN);

            Marshal.FreeHGlobal(h_SN);

            return iRueck;
        }

        public int SN_GetActivePositions(ref String sPositionList)
        {
            //(PosList as VARIANT) as long
            int iRueck = 0;
            IntPtr hPositionList = System.IntPtr.Zero;

            // The position list is copied into sPositionList as a single ANSI string, in whatever
            // layout the DLL produces.
            iRueck = IF_SN_GetActivePositions(out hPositionList);

            sPositionList = Marshal.PtrToStringAnsi(hPositionList);

            return iRueck;
        }

        public int SN_ContainesUpdates()
        {
            int iRueck = 0;

            iRueck = IF_SN_ContainesUpdates();

            return iRueck;
        }

        public int SN_MakeSerials(int iCollectionNumber, int iSelectionCounter, String sPositionList, ref String sSerialNr)
        {
            int iRueck = 0;

            IntPtr hPositionList = System.IntPtr.Zero;

            hPositionList = Marshal.StringToHGlobalAnsi(sPositionList);

            IntPtr hSerialNr = System.IntPtr.Zero;

            // Passes the collection number, the selection counter and the ANSI copy of the
            // position list. The serial the DLL builds is copied into sSerialNr and its buffer
            // freed afterwards.
            iRueck = IF_SN_MakeSerial(iCollectionNumber, iSelectionCounter, hPositionList, out hSerialNr);

            sSerialNr = Marshal.PtrToStringAnsi(hSerialNr);

            Marshal.FreeHGlobal(hSerialNr);

            return iRueck;
        }

        //------------------------------------------
        //RN-functions
        //RN-funk
        public int RN_SetNumber(String sREQ_Nr)
        {
            int iRueck = 0;

            IntPtr h_REQ_Nr = System.IntPtr.Zero;

            h_REQ_Nr = Marshal.StringToHGlobalAnsi(sREQ_Nr);

            iRueck = IF_RN_SetNumber(h_REQ_Nr);

            return iRueck;
        }

        public int RN_GetNumber(ref String sREQ_Nr)
        {
            int iRueck = 0;

            IntPtr h_RN = System.IntPtr.Zero;

            // Any exception from the native call or the string copy, for example
            // DllNotFoundException when the DLL cannot be loaded, makes the method return -9. That
            // return happens before the free below runs.
            try
            {
                iRueck = IF_RN_GetNumber(out h_RN);

                sREQ_Nr = Marshal.PtrToStringAnsi(h_RN);

            }
            catch
            {
                return -9;
            }

            // On the normal path the request buffer is released only after sREQ_Nr holds its copy.
            if (h_RN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_RN);


            return iRueck;
        }

        public int RN_Check(String sREQ_Nr)
        {
            int iRueck = 0;

            IntPtr h_REQ_Nr = System.IntPtr.Zero;

            // Convert .NET string to an ANSI ByValTStr
            h_REQ_Nr = Marshal.StringToHGlobalAnsi(sREQ_Nr);

            // The ANSI copy stays alive until the native check returns and is freed only
            // afterwards.
            iRueck = IF_RN_Check(h_REQ_Nr);

            if (h_REQ_Nr != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_REQ_Nr);

            return iRueck;
        }

        public int RN_GetMacID(ref String sMac)
        {
            //(Mac_Nr as VARIANT) as long
            int iRueck = 0;
            IntPtr hMAC = System.IntPtr.Zero;

            // The MAC text is copied before the buffer is freed. A zero pointer gives a null sMac
            // and skips the free.
            iRueck = IF_RN_GetMacID(out hMAC);

            sMac = Marshal.PtrToStringAnsi(hMAC);

            if (hMAC != System.IntPtr.Zero)
                Marshal.FreeHGlobal(hMAC);

            return iRueck;
        }

        public int RN_CheckRNtoSN(String sSerialNr)
        {
            //IF_RN_CheckRNtoSN f de'r Win 95
            int iRueck = 0;

            IntPtr h_SN = System.IntPtr.Zero;

            h_SN = Marshal.StringToHGlobalAnsi(sSerialNr);

            // The serial is passed as an ANSI copy, and the native result is returned unchanged.
            iRueck = IF_RN_CheckRNtoSN(h_SN);

            return iRueck;
        }

        public int RN_MakeRequest(String sSN, String sMAC, ref String sRequestNr)
        {
            int iRueck = 0;

            IntPtr h_SN = System.IntPtr.Zero;
            IntPtr h_MAC = System.IntPtr.Zero;
            IntPtr h_Request = System.IntPtr.Zero;

            // Convert .NET string to an ANSI ByValTStr
            h_SN = Marshal.StringToHGlobalAnsi(sSN);
            // Both inputs are converted before the call, because the DLL needs both pointers at
            // once.
            h_MAC = Marshal.StringToHGlobalAnsi(sMAC);

            // Cleared first, so a failed request leaves an empty string instead of the caller's
            // previous value.
            sRequestNr = "";

            // sRetStringPtr  is a VARIANT for VB6, We use just a CHAR *
            iRueck = IF_RN_MakeRequest(h_SN, h_MAC, out h_Request);

            // Only non-negative results count as success. For example, a result of -2 leaves
            // sRequestNr as the empty string set above.
            if (iRueck >= 0)
            {
                sRequestNr = Marshal.PtrToStringAnsi(h_Request);
            }

            return iRueck;
        }

        //------------------------------------------
        //AN-functions
        //AN-funk
        public int AN_SetNumber(String sAckNr)
        {
            int iRueck = 0;

            IntPtr h_AN = System.IntPtr.Zero;

            h_AN = Marshal.StringToHGlobalAnsi(sAckNr);

            // The AN is handed over as an ANSI copy, and the native result is returned as it is.
            iRueck = IF_AN_SetNumber(h_AN);

            return iRueck;
        }

        public int AN_GetNumber(ref String sA_Nr)
        {
            int iRueck = 0;
            IntPtr h_A_Nr = System.IntPtr.Zero;

            iRueck = IF_AN_GetNumber(out h_A_Nr);

            // The AN text is copied out before the buffer is freed. A zero pointer gives a null
            // sA_Nr.
            sA_Nr = Marshal.PtrToStringAnsi(h_A_Nr);

            if (h_A_Nr != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_A_Nr);

            return iRueck;
        }

        public int AN_Check(String sA_Nr)
        {
            int iRueck = 0;
            IntPtr h_A_Nr = System.IntPtr.Zero;

            // Convert .NET string to an ANSI ByValTStr
            h_A_Nr = Marshal.StringToHGlobalAnsi(sA_Nr);

            iRueck = IF_AN_Check(h_A_Nr);

            if (h_A_Nr != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_A_Nr);

            return iRueck;
        }

        public int AN_GetTimeType(ref string sTyp)
        {
            //Timetype:
            //rTyp 0 kein
            //rTyp 31 dauerhaft
            //rTyp1-12 bis monatsanfang monat zum datum
            //rTyp 15 anzahl tage von date coded
            int iRueck = 0;

            iRueck = IF_AN_GetTimeType();
            // Returns the raw code and only adds a German display text for it. For example, code
            // 15 gets the day-count text, while code 5 falls to the default branch.
            switch (iRueck)
            {
                case 0: sTyp = "Kein AN forhanden"; break;
                case 31: sTyp = "Dauerhaft"; break;
                case 15: sTyp = "Anzahl Tagen zum Datum"; break;
                default:
                    {
                        // In the default branch, codes 1 to 12 get the month text and everything
                        // else gets the error text. For example, 5 gives the month text and 20
                        // gives the error text.
                        if ((iRueck >= 1) && (iRueck <= 12))
                            sTyp = "Dis zum MonatsAnfang zum Datum";
                        else
                            sTyp = "Werte- / Funktionsfehler";
                    }
                    break;
            }
            return iRueck;
        }

        /// <summary>
        /// Reads the AN that the DLL reports and checks it. Only when AN_Check returns exactly 1
        /// does it decode the time type, set sDate and iDays, and return 1. Otherwise it returns
        /// the AN_GetNumber result, and iDays and sDate keep whatever values the caller passed in.
        /// </summary>
        public int AN_GetTime(ref int iTimeType, ref string sTyp, ref string sDate, ref int iDays)
        {
            //Timetype: rTyp
            //rTyp 0 kein
            //rTyp 31 dauerhaft
            //rTyp1-12 bis monatsanfang monat zum datum
            //rTyp 15 wert1 anzahl tage von date coded
            //wert durch date code ersezt 7.9.17
            int iRueck = 0;
            // iTimeType and sTyp are reset on every path, unlike sDate and iDays, which change
            // only after a successful check.
            iTimeType = 0;
            sTyp = "";
            string iGuelDay = "01";
            string iGuelMonth = "01";
            string iGuelYear = "2000";
            DateTime Guel = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            int iCount = 0;
            string sLicNr = "";

            // Any AN_Check result other than 1, including higher positive values, skips all time
            // decoding.
            iRueck = AN_GetNumber(ref sLicNr);
            iCount = AN_Check(sLicNr);

            if (iCount == 1)
            {
                // sTyp is filled here and then replaced by the branches below for types 31, 15 and
                // 1 to 12. For any other code it keeps the error text from AN_GetTimeType.
                iTimeType = AN_GetTimeType(ref sTyp);
                iDays = 0;
                sDate = "";

                iRueck = IF_AN_GetTimeType();
                // Wert1 is the raw native time value, and only the month branch reads it, where it
                // serves as a year.
                int Wert1 = IF_AN_GetTime();

                // 31 = dauerhaft
                if (iTimeType == 31)
                {
                    // A permanent licence is shown with the fixed far-future date 31.12.3999.
                    sTyp = "Dauerhaft";
                    Wert1 = 255;
                    iGuelDay = "31";
                    iGuelMonth = "12";
                    iGuelYear = "3999";
                    sDate = iGuelDay + "." + iGuelMonth + "." + iGuelYear;
                }
                // 15 = Anzahl Tagen zum Datum
                else
                    if (iTimeType == 15)
                    {
                        sTyp = "Anzahl Tagen zum Datum";
                        // Type 15 uses the untouched default strings, so sDate is 01.01.2000 here.
                        sDate = iGuelDay + "." + iGuelMonth + "." + iGuelYear;
                    }
                    // 1-12 = Bis Monatsanfang Monat zum Datum
                    else
                        if ((iTimeType >= 1) && (iTimeType <= 12))
                        {
                            sTyp = "Dis zum Monats zum Datum";
                            iGuelDay = "31";
                            iGuelMonth = iTimeType.ToString();
                            iGuelYear = Wert1.ToString();
                            int tday = 1;
                            //wg jahrt 2000 problem

                            if (Wert1 < 2000)
                                Wert1 = Wert1 + 2000;//ok zeit ist nach 2000

                            // The end date is the day before the first of month iTimeType in year
                            // Wert1, which is the last day of the previous month. For example,
                            // type 3 with Wert1 24 becomes 2024, then 1 March 2024, then
                            // 29.02.2024. Type 1 with Wert1 25 gives 31.12.2024. A Wert1 that ends
                            // up above 9999 makes DateTime throw ArgumentOutOfRangeException.
                            Guel = new DateTime(Wert1, iTimeType, tday, 0, 0, 0, 0);
                            Guel = Guel.AddDays(-1);
                            // The dots are literal in this custom format, so the text is always
                            // day.month.year followed by the fixed end-of-day time.
                            sDate = Guel.ToString("dd.MM.yyyy") + " 23:59:59";
                        }

                // Success is reported as 1 whatever the native time-type call returned just
                // before.
                iRueck = 1;
            }

            return iRueck;
        }

        public int AN_GetLicenceType()
        {
            //liest licence-anz aus
            int iRueck = 0;
            iRueck = IF_AN_GetLicenceType();
            return iRueck;
        }

        public int AN_GetLicencesCount()
        {
            //liest licence-anz aus
            int iRueck = 0;
            iRueck = IF_AN_GetLicencesCount();
            return iRueck;
        }

        public int AN_MatchAgainst(String sSN, String sRN)
        {
            int iRueck = 0;

            IntPtr h_SN = System.IntPtr.Zero;
            IntPtr h_RN = System.IntPtr.Zero;

            h_SN = Marshal.StringToHGlobalAnsi(sSN);
            h_RN = Marshal.StringToHGlobalAnsi(sRN);

            // Both strings go in as ANSI copies, and both buffers are freed once the native match
            // returns.
            iRueck = IF_AN_MatchAgainst(h_SN, h_RN);

            if (h_SN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_SN);

            if (h_RN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_RN);

            return iRueck;
        }

        public int AN_MakeActivationNumber(String sRN, int i_TimeType, int i_Time, int i_LicCount, ref String sAN)
        {
            int iRueck = 0;

            // Cleared first so that sAN stays empty, not null, when the DLL hands back no buffer.
            sAN = "";

            IntPtr h_RN = System.IntPtr.Zero;

            IntPtr h_AN = System.IntPtr.Zero;

            h_RN = Marshal.StringToHGlobalAnsi(sRN);

            iRueck = IF_AN_MakeActivationNumber(h_RN, i_TimeType, i_Time, i_LicCount, out h_AN);

            // The AN is read only from a non-zero pointer, so an empty result keeps the empty
            // string.
            if (h_AN != System.IntPtr.Zero)
            {
                sAN = Marshal.PtrToStringAnsi(h_AN);
            }

            if (h_AN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_AN);

            return iRueck;
        }

        //------------------------------------------
        //crypt
        public int CR_CryptActivationNr(String sAN, ref String sCAN)
        {
            int iRueck = 0;

            IntPtr h_AN = System.IntPtr.Zero;
            IntPtr h_CAN = System.IntPtr.Zero;

            h_AN = Marshal.StringToHGlobalAnsi(sAN);

            // The crypted text is copied out before either buffer is released.
            iRueck = IF_CR_CryptActivationNr(h_AN, out h_CAN);

            sCAN = Marshal.PtrToStringAnsi(h_CAN);

            if (h_AN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_AN);

            if (h_CAN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_CAN);

            return iRueck;
        }

        public int CR_DeCryptActivationNr(String sCAN, ref String sAN)
        {
            int iRueck = 0;

            IntPtr h_CAN = System.IntPtr.Zero;
            IntPtr h_AN = System.IntPtr.Zero;

            h_CAN = Marshal.StringToHGlobalAnsi(sCAN);

            iRueck = IF_CR_DeCryptActivationNr(h_CAN, out h_AN);

            // The decrypted text is copied before h_AN is freed, and the input buffer h_CAN is
            // freed after it.
            sAN = Marshal.PtrToStringAnsi(h_AN);

            if (h_AN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_AN);

            if (h_CAN != System.IntPtr.Zero)
                Marshal.FreeHGlobal(h_CAN);

            return iRueck;
        }

        public int CR_CruptFileStriam(String sAN, ref String sCAN)
        {
            int iRueck = 0;

            // Both file-stream methods call the same helper, because XOR with the same key undoes
            // itself: applying it twice returns the original text.
            iRueck = CryptFileStream(sAN, ref sCAN);

            return iRueck;
        }

        public int CR_DeCruptFileStriam(String sCAN, ref String sAN)
        {
            int iRueck = 0;

            iRueck = CryptFileStream(sCAN, ref sAN);

            return iRueck;
        }

        /// <summary>
        /// XORs each character of sIn with a key byte chosen by its position within a 16-character
        /// block, and returns the output length. Each char is cast to byte, so only its low 8 bits
        /// take part, and each output char lies in 0 to 255.
        /// </summary>
        private int CryptFileStream(String sIn, ref String sOut)
        {
            int iRueck = 0;
            //pw 17
            byte[] bPW = new byte[17]; // pPW;

            //+ 17
            for (int ii = 0; ii > 17; ii++) { bPW[ii] = 0; } ;

            // GenPW replaces bPW with a fresh 17-byte array holding the key, so the array created
            // above is discarded.
            iRueck = GenPW(ref bPW);

            int iLen = 0;
            int j = 0;
            int iPos = 0;
            ushort i = 0;
            byte cIn = 0;
            byte cPW = 0;
            byte cOut = 0;

            sOut = "";
            if (sIn.Length > 0)
            {
                iLen = sIn.Length;

                // The outer loop advances in steps of 16 while the inner index restarts at 0, so
                // the key repeats every 16 characters. For example, the character at position 20
                // lies in the block that starts at 16 and uses key byte 4. Key byte 16 is never
                // read.
                for (j = 0; j < iLen; j += 16)
                {
                    for (i = 0; i < 16; i++)
                    {
                        iPos = (ushort)(j + i);
                        // Stops inside the last, partly filled block. With a 20-character input,
                        // the inner loop breaks at i = 4 because iPos has reached 20.
                        if (iPos >= iLen) break;

                        cIn = (byte)sIn[iPos];
                        cPW = bPW[i];

                        cOut = (byte)(cIn ^ cPW);

                        sOut = sOut + (char)cOut;

                        iRueck++;
                    }
                    // The same test ends the outer loop after a short final block. When the length
                    // is an exact multiple of 16, the outer loop condition ends it instead.
                    if (iPos >= iLen) break;
                }
            }


            // The per-character count is replaced by the output length. That length equals the
            // input length, and it is 0 for an empty input, which also leaves sOut empty.
            iRueck = (ushort)sOut.Length;

            return iRueck;
        }

        /// <summary>
        /// Ignores the array passed in and allocates a new 17-byte one, starting from zero, of
        /// which only the first 16 bytes are set. Returns 16, the number of key bytes
        /// CryptFileStream uses.
        /// </summary>
        private int GenPW(ref byte[] pPW)
        {
            int iRueck = 0;

            pPW = new byte[17]; // ByVal lstrlen.. nicht mehr unterstützt in dotnet

            if (pPW != null)
            {
                for (int ii = 0; ii < 17; ii++) { pPW[ii] = 0; } ;
            }

            // placeholder key
            pPW[0] = 80;
            pPW[1] = 76;
            pPW[2] = 65;
            pPW[3] = 67;
            pPW[4] = 69;
            pPW[5] = 72;
            pPW[6] = 79;
            pPW[7] = 76;
            pPW[8] = 68;
            pPW[9] = 69;
            pPW[10] = 82;
            pPW[11] = 95;
            pPW[12] = 75;
            pPW[13] = 69;
            pPW[14] = 89;
            pPW[15] = 49;

            // The return value counts the key bytes filled, not the array length.
            iRueck = 16;

            return iRueck;
        }
        //MOD ENDE DECRYPT
        //END OF FILE
    }
}
