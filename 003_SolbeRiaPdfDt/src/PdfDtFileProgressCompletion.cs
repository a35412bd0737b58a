using System;

namespace SolbeRia.PdfDt
{
    /// <summary>
    /// This callback is run within the GUI thread after running "Convert()" on a separate thread.
    /// </summary>
    /// <returns>
    /// true, if the process shall be cancelled.
    /// </returns>
    public delegate bool PdfDtFileProgressCompletion(int fileIndex, int errorCode);
}
