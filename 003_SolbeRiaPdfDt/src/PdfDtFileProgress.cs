using System;

namespace SolbeRia.PdfDt
{
    /// <remarks>
    /// This callback is run within the GUI thread after running "Convert()" on a separate thread.
    /// </remarks>
    /// <returns>
    /// true, if the process shall be cancelled.
    /// </returns>
    public delegate bool PdfDtFileProgress(
        int fileIndex,
        int step,
        int totalSteps, 
        EngineEnums.PdfDtProcessingStep currentTask);
}
