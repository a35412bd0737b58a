using System;


namespace SolbeRia.PdfDt
{
    /// <summary>
    /// Used to get the engine. More factories can be implemented, ie. abstract factories.
    /// </summary>
    public class PdfDtFactory
    {
        static IPdfDtEngine _pDFCompressorEngine;

        /// <summary>
        /// Type of engine that is used. This property must be set immediately after application start, before any engine is used.
        /// </summary>
        public static EngineTypes EngineType { get; set; }

        /// <summary>
        /// Get the engine
        /// </summary>
        public static IPdfDtEngine Engine
        {
            get
            {
                if (_pDFCompressorEngine == null)
                {
                    switch (EngineType)
                    {
                        case PdfDtFactory.EngineTypes.DefaultEngine:
                            _pDFCompressorEngine = new PdfDtDefaultEngine();
                            break;
                        case PdfDtFactory.EngineTypes.RealEngine:
                            _pDFCompressorEngine = new PdfDtEngine();
                            break;
                        default:
                            break;
                    }
                }

                return _pDFCompressorEngine;
            }
        }
        /// <summary>
        /// Engine type. Except for the default engine (simulation) you should choose the real engine.
        /// </summary>
        public enum EngineTypes
        {
            RealEngine,
            DefaultEngine
        }
    }
}
