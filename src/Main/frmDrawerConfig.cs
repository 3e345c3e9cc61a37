/*
 * Windows spooler (winspool.drv) imports for sending raw bytes to a printer. The usual order of
 * calls is OpenPrinter, StartDocPrinter, StartPagePrinter, WritePrinter, EndPagePrinter,
 * EndDocPrinter and ClosePrinter. Each Start must be matched by its End, and the handle must be
 * closed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Main
{
    /// <summary>
    /// Holds the spooler declarations that global.OpenDrawer sends the drawer kick through.
    /// </summary>
    public class frmDrawerConfig : Form
    {
        /// <summary>
        /// Sequential ANSI layout matching the spooler's DOC_INFO_1A structure: three string
        /// pointers in this order. pDataType names how the spooler treats the bytes, such as RAW
        /// for printer commands.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }

        /// <summary>
        /// Uses the ANSI entry point. A true result gives a handle in hPrinter that must later go
        /// to ClosePrinter. SetLastError lets Marshal.GetLastWin32Error read the failure code after
        /// a false result.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Level 1 tells the spooler that di is a DOC_INFO_1 structure, which is what DOCINFOA lays
        /// out.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// pBytes must point to unmanaged memory holding dwCount bytes. dwWritten reports how many
        /// the spooler accepted.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
    }
}
