/*
 * Typed access to the program's settings through ApplicationSettingsBase. Each property reads or
 * writes the indexer entry of the same name and casts the result back to its type. Values missing
 * from the stored configuration fall back to the DefaultSettingValue string, converted to the
 * property's type. Settings.Default is the single static instance, and the dialogs read and write
 * through it.
 */
using System.Configuration;

namespace Zalvalor.Properties
{
    /// <summary>
    /// The program's settings. The user settings are saved per user with Save(); upload_url is
    /// set for the installation in the program's .config file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that concurrent access to its values is serialized,
        /// and Default always returns this same object.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The default "english" is also the name Language.set falls back to for any unknown name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("english")]
        public string language
        {
            get { return (string)this["language"]; }
            set { this["language"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string autodownload_path
        {
            get { return (string)this["autodownload_path"]; }
            set { this["autodownload_path"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool autodownload_enabled
        {
            get { return (bool)this["autodownload_enabled"]; }
            set { this["autodownload_enabled"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool proxy_enabled
        {
            get { return (bool)this["proxy_enabled"]; }
            set { this["proxy_enabled"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string proxy_host
        {
            get { return (string)this["proxy_host"]; }
            set { this["proxy_host"] = value; }
        }

        /// <summary>
        /// The string "8080" is converted to the int 8080. The proxy dialog accepts only 0 to 65535
        /// for this value.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("8080")]
        public int proxy_port
        {
            get { return (int)this["proxy_port"]; }
            set { this["proxy_port"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string proxy_user
        {
            get { return (string)this["proxy_user"]; }
            set { this["proxy_user"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string proxy_pwd
        {
            get { return (string)this["proxy_pwd"]; }
            set { this["proxy_pwd"] = value; }
        }

        /// <summary>
        /// Application-scoped settings are read-only at run time, which is why there is no setter,
        /// and Save leaves them out.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://upload.example")]
        public string upload_url
        {
            get { return (string)this["upload_url"]; }
        }
    }
}
