namespace T_BuffetCtrl.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;
        
        public static Settings Default {
            get {
                return null;
            }
        }

        public Settings() { }

        static Settings()
        {
            defaultInstance = new Settings();
        }
    }
}
