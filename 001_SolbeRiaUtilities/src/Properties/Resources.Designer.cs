namespace SolbeRia.Utilities.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up the images of the utilities.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SolbeRia.Utilities.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap open {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("open")));
            }
        }
        
        internal static System.Drawing.Bitmap PdfCompressorLogo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("PdfCompressorLogo")));
            }
        }
    }
}
