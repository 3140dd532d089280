namespace ValraLix.Flow.UiSupportPackage {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class VsPackage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VsPackage() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValraLix.Flow.UiSupportPackage.VsPackage", typeof(VsPackage).Assembly);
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
        
        internal static string _105 {
            get {
                return ResourceManager.GetString("105", resourceCulture);
            }
        }
        
        internal static string _1069 {
            get {
                return ResourceManager.GetString("1069", resourceCulture);
            }
        }
        
        internal static string _110 {
            get {
                return ResourceManager.GetString("110", resourceCulture);
            }
        }
        
        internal static string _200 {
            get {
                return ResourceManager.GetString("200", resourceCulture);
            }
        }
        
        internal static string _210 {
            get {
                return ResourceManager.GetString("210", resourceCulture);
            }
        }
        
        internal static string _211 {
            get {
                return ResourceManager.GetString("211", resourceCulture);
            }
        }
        
        internal static string _2784 {
            get {
                return ResourceManager.GetString("2784", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon _32121 {
            get {
                object obj = ResourceManager.GetObject("32121", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string _4499 {
            get {
                return ResourceManager.GetString("4499", resourceCulture);
            }
        }
    }
}
