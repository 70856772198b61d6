namespace IxreZa.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("IxreZa.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap Add {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Add", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Agent {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Agent", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Copy2 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Copy2", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Delete {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Delete", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap DiversityWorkbench {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DiversityWorkbench", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Edit {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Edit", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Export {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Export", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Find {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Find", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap GUC {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("GUC", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap info {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("info", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Insert {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Insert", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap IxreZa {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("IxreZa", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Login {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Login", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Lupe {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Lupe", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Manual {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Manual", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Project {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Project", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap References {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("References", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap SQLServer {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SQLServer", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Stop3 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Stop3", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Time {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Time", resourceCulture)));
            }
        }
    }
}
