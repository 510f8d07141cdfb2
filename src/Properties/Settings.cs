/*
 * Read-only settings used to scale the probe readings: an attenuator gain, the X and Y probe
 * sensitivities in mV/mil, and a SingleProx flag held as text. Each value comes from the
 * application configuration, or from the attribute default when the configuration sets none.
 */
namespace CaltaRix.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps this single instance so that calls from several threads are
        /// serialised, and Default always returns it.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // Gain of the probe channels' attenuator.
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double y1Attenuator
        {
            get { return ((double)(this["y1Attenuator"])); }
        }

        // Sensitivity of the X probe [mV/mil].
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public double Xsens
        {
            get { return ((double)(this["Xsens"])); }
        }

        // Sensitivity of the Y probe [mV/mil].
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public double Ysens
        {
            get { return ((double)(this["Ysens"])); }
        }

        /// <summary>
        /// Typed as string although its default reads like a boolean, so the getter returns the
        /// text "false" and any user of it must compare or parse that text.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public string SingleProx
        {
            get { return ((string)(this["SingleProx"])); }
        }
    }
}
