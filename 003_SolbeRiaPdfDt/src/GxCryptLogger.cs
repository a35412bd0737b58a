using System;
using System.Runtime.InteropServices;

namespace SolbeRia.PdfDt
{
    /// <summary>
    /// Users of <see cref="IPdfDtEngine.CheckPassword"/> can memorize messages from PdfDt via this delegate.
    /// </summary>
    public delegate bool GxCryptLogger(Int32 logLevel, [MarshalAs(UnmanagedType.LPWStr)] string logText);
}
