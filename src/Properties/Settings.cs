using System.Configuration;

namespace SDWorkFrame.Properties
{
    /// <summary>
    /// User settings, kept by the ordinary application settings provider between runs.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Width in pixels of each replace button.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("120")]
        public int ReplaceButtonWidth
        {
            get => (int)this[nameof(ReplaceButtonWidth)];
            set => this[nameof(ReplaceButtonWidth)] = value;
        }
    }
}
