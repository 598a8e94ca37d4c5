/*
 * Declares the print spooler constants, structures and winspool.drv entry points that the
 * installer calls. The structures pass into or come out of these functions as Windows defines
 * them. PRINTER_DEFAULTS goes to OpenPrinterW. PORT_DATA_1 goes through XcvDataW to a port
 * monitor. DRIVER_INFO_6 is the level 6 record that EnumPrinterDriversW writes. PRINTER_INFO_2 is
 * the level 2 input of AddPrinterW. Handles from OpenPrinterW must be released with ClosePrinter.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LanneVan
{
    /// <summary>
    /// The print spooler's functions in winspool.drv that the installer calls, with Windows'
    /// signatures and structures. Strings are UTF-16. The BOOL and HANDLE functions leave their
    /// error in the last Win32 error; the driver package functions return an HRESULT.
    /// </summary>
    internal static class WinSpool
    {
        /// <summary>
        /// Goes in PRINTER_DEFAULTS.DesiredAccess when opening a server or port monitor handle that
        /// must be allowed to change the spooler's settings.
        /// </summary>
        public const uint SERVER_ACCESS_ADMINISTER = 0x00000001;
        public const uint PRINTER_ALL_ACCESS = 0x000F000C;
        public const uint PROTOCOL_RAWTCP_TYPE = 1;
        /// <summary>
        /// dwDeleteFlag for DeletePrinterDriverExW: also deletes the driver's files when no other
        /// installed driver uses them.
        /// </summary>
        public const uint DPD_DELETE_UNUSED_FILES = 0x00000001;
        /// <summary>
        /// Win32 error for a driver name the spooler does not know, for example when asked to
        /// delete a driver that is not installed.
        /// </summary>
        public const int ERROR_UNKNOWN_PRINTER_DRIVER = 1797;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PORT_INFO_1
        {
            public String pName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DRIVER_INFO_6
        {
            public uint cVersion;
            public String pName;
            public String pEnvironment;
            public String pDriverPath;
            public String pDataFile;
            public String pConfigFile;
            public String pHelpFile;
            /// <summary>
            /// A pointer, not a String, because this is a list of strings separated by '\0' and
            /// ending in two '\0'. Default string marshaling would stop at the first name.
            /// </summary>
            public IntPtr pDependentFiles;
            public String pMonitorName;
            public String pDefaultDataType;
            /// <summary>
            /// Same double '\0' list form as pDependentFiles, so it is also kept as a raw pointer.
            /// </summary>
            public IntPtr pszzPreviousNames;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftDriverDate;
            /// <summary>
            /// Four 16-bit parts, the major one highest: 1.2.3.4 is 0x0001000200030004.
            /// </summary>
            public ulong dwlDriverVersion;
            public String pszMfgName;
            public String pszOEMUrl;
            public String pszHardwareID;
            public String pszProvider;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PRINTER_INFO_2
        {
            public String pServerName;
            public String pPrinterName;
            public String pShareName;
            public String pPortName;
            public String pDriverName;
            public String pComment;
            public String pLocation;
            /// <summary>
            /// A pointer to a DEVMODE; IntPtr.Zero leaves the printer with its driver's default
            /// settings.
            /// </summary>
            public IntPtr pDevMode;
            public String pSepFile;
            public String pPrintProcessor;
            public String pDatatype;
            public String pParameters;
            /// <summary>
            /// IntPtr.Zero means no security descriptor is given, so the spooler applies its own
            /// default.
            /// </summary>
            public IntPtr pSecurityDescriptor;
            public uint Attributes;
            public uint Priority;
            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            public uint Status;
            public uint cJobs;
            public uint AveragePPM;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PRINTER_DEFAULTS
        {
            public String pDatatype;
            public IntPtr pDevMode;
            public uint DesiredAccess;
        }

        /// <summary>
        /// The Standard TCP/IP port monitor's "AddPort" input. The strings are fixed arrays that
        /// end in '\0'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public unsafe struct PORT_DATA_1
        {
            /// <summary>
            /// The array lengths are the Windows header limits for each field. Reserved keeps the
            /// native size, so dwPortNumber and the SNMP fields sit at the offsets the monitor
            /// reads.
            /// </summary>
            public fixed char sztPortName[64];
            public uint dwVersion;
            public uint dwProtocol;
            public uint cbSize;
            public uint dwReserved;
            public fixed char sztHostAddress[49];
            public fixed char sztSNMPCommunity[33];
            public uint dwDoubleSpool;
            public fixed char sztQueue[33];
            public fixed char sztIPAddress[16];
            public fixed byte Reserved[540];
            public uint dwPortNumber;
            public uint dwSNMPEnabled;
            public uint dwSNMPDevIndex;
        }

        /// <summary>
        /// Two-call pattern: a first call with cbBuf 0 fails and sets pcbNeeded. A second call with
        /// that many bytes fills pcReturned structures, followed by the strings they point into.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern bool EnumPortsW(String pName, uint Level, IntPtr pPort, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern bool OpenPrinterW(String pPrinterName, out IntPtr phPrinter, ref PRINTER_DEFAULTS pDefault);

        [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// A TRUE result only means the request reached the monitor. pdwStatus carries the
        /// monitor's own Win32 result, such as a refusal to add a port.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern bool XcvDataW(IntPtr hXcv, String pszDataName, IntPtr pInputData, uint cbInputData, IntPtr pOutputData, uint cbOutputData, out uint pcbOutputNeeded, out uint pdwStatus);

        /// <summary>
        /// pcchDestInfPath counts characters, not bytes: the capacity of pszDestInfPath going in,
        /// the length used coming out. The buffer receives the INF path inside the driver store.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int UploadPrinterDriverPackageW(String pszServer, String pszInfPath, String pszEnvironment, uint dwFlags, IntPtr hwnd, StringBuilder pszDestInfPath, ref uint pcchDestInfPath);

        /// <summary>
        /// Returns an HRESULT, so failure is a negative value rather than a last-error code.
        /// pszInfPath takes a driver store INF path like the one the upload call writes.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int InstallPrinterDriverFromPackageW(String pszServer, String pszInfPath, String pszDriverName, String pszEnvironment, uint dwFlags);

        /// <summary>
        /// Uses the same two-call buffer sizing as EnumPortsW; at level 6 the buffer holds
        /// DRIVER_INFO_6 records.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern bool EnumPrinterDriversW(String pName, String pEnvironment, uint Level, IntPtr pDriverInfo, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

        /// <summary>
        /// Returns the new printer's handle, or IntPtr.Zero on failure with the reason in the last
        /// Win32 error. The returned handle still needs ClosePrinter.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr AddPrinterW(String pName, uint Level, ref PRINTER_INFO_2 pPrinter);

        /// <summary>
        /// The printer is removed once its handle is closed and it has no pending jobs, so
        /// ClosePrinter must still follow.
        /// </summary>
        [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
        public static extern bool DeletePrinter(IntPtr hPrinter);

        /// <summary>
        /// dwVersionFlag only takes effect when dwDeleteFlag asks for a specific driver version;
        /// otherwise it is ignored.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern bool DeletePrinterDriverExW(String pName, String pEnvironment, String pDriverName, uint dwDeleteFlag, uint dwVersionFlag);
    }
}
