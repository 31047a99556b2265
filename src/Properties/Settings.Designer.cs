namespace DllExport.Properties {
    
    /// <summary>
    /// Provides strongly-typed settings
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://ws-app.privivan.example/PRIVIVANActivation/ActivationService.asmx")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DllExport_ActivationService_ActivationService {
            get {
                return ((string)(this["DllExport_ActivationService_ActivationService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://ws-app.privivan.example/LegalCertificate/LegalCertificateService.asmx")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DllExport_LegalCertificate3_LegalCertificateService {
            get {
                return ((string)(this["DllExport_LegalCertificate3_LegalCertificateService"]));
            }
        }
    }
}
