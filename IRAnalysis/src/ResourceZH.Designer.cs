namespace IRAnalysis {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ResourceZH {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal ResourceZH() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IRAnalysis.ResourceZH", typeof(ResourceZH).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string altitude {
            get {
                return ResourceManager.GetString("altitude", resourceCulture);
            }
        }
        internal static string ambientTemperature {
            get {
                return ResourceManager.GetString("ambientTemperature", resourceCulture);
            }
        }
        internal static string creationTime {
            get {
                return ResourceManager.GetString("creationTime", resourceCulture);
            }
        }
        internal static string failedGenerateReport {
            get {
                return ResourceManager.GetString("failedGenerateReport", resourceCulture);
            }
        }
        internal static string fileSize {
            get {
                return ResourceManager.GetString("fileSize", resourceCulture);
            }
        }
        internal static string geographicalPosition {
            get {
                return ResourceManager.GetString("geographicalPosition", resourceCulture);
            }
        }
        internal static string hResolution {
            get {
                return ResourceManager.GetString("hResolution", resourceCulture);
            }
        }
        internal static string imageHeight {
            get {
                return ResourceManager.GetString("imageHeight", resourceCulture);
            }
        }
        internal static string imageInformation {
            get {
                return ResourceManager.GetString("imageInformation", resourceCulture);
            }
        }
        internal static string imageSize {
            get {
                return ResourceManager.GetString("imageSize", resourceCulture);
            }
        }
        internal static string imageWidth {
            get {
                return ResourceManager.GetString("imageWidth", resourceCulture);
            }
        }
        internal static string latitude {
            get {
                return ResourceManager.GetString("latitude", resourceCulture);
            }
        }
        internal static string longitude {
            get {
                return ResourceManager.GetString("longitude", resourceCulture);
            }
        }
        internal static string modeNotExist {
            get {
                return ResourceManager.GetString("modeNotExist", resourceCulture);
            }
        }
        internal static string modificationTime {
            get {
                return ResourceManager.GetString("modificationTime", resourceCulture);
            }
        }
        internal static string notEdit {
            get {
                return ResourceManager.GetString("notEdit", resourceCulture);
            }
        }
        internal static string notWord {
            get {
                return ResourceManager.GetString("notWord", resourceCulture);
            }
        }
        internal static string parameter {
            get {
                return ResourceManager.GetString("parameter", resourceCulture);
            }
        }
        internal static string prompt {
            get {
                return ResourceManager.GetString("prompt", resourceCulture);
            }
        }
        internal static string saveObjs {
            get {
                return ResourceManager.GetString("saveObjs", resourceCulture);
            }
        }
        internal static string vResolution {
            get {
                return ResourceManager.GetString("vResolution", resourceCulture);
            }
        }
    }
}
