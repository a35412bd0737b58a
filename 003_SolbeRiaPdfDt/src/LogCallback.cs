using System.Runtime.InteropServices;

namespace SolbeRia.PdfDt
{
    //!
    //! .Net delegate for the unmanaged delegate
    //!
    public delegate bool PdfDtLoggerCallback(int logLevel, [MarshalAs(UnmanagedType.LPWStr)] string logText);
}
