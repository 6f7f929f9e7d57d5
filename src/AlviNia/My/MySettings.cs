using System.Diagnostics;

namespace AlviNia.My
{
    // This class allows you to handle specific events on the settings class:
    //  The SettingChanging event is raised before a setting's value is changed.
    //  The PropertyChanged event is raised after a setting's value is changed.
    //  The SettingsLoaded event is raised after the setting values are loaded.
    //  The SettingsSaving event is raised before the setting values are saved.
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Built once when the type is initialized. SettingsBase.Synchronized wraps it so property
        /// reads and writes lock on it, which lets every thread share this one copy.
        /// </summary>
        private static MySettings defaultInstance = (MySettings)global::System.Configuration.SettingsBase.Synchronized(new MySettings());

        [DebuggerNonUserCode]
        public MySettings()
        {
        }

        /// <summary>
        /// Hands every caller the same instance, so a change made here is seen program-wide.
        /// </summary>
        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
