using System;


namespace SolbeRia.PdfDt
{
    /// <summary>
    /// Used to get the engine. More factories can be implemented, ie. abstract factories.
    /// </summary>
    public class PdfDtFactory
    {
        static IPdfDtEngine _engine;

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
                if (_engine == null)
                {
                    switch (EngineType)
                    {
                        case PdfDtFactory.EngineTypes.DefaultEngine:
                            _engine = new PdfDtDefaultEngine();
                            break;
                        case PdfDtFactory.EngineTypes.RealEngine:
                            _engine = new PdfDtEngine();
                            break;
                        default:
                            break;
                    }
                }

                return _engine;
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
