/*
 * Gives the program one shared TelnoniaSettings and one shared ApplicationSettings through static
 * properties. Each instance is created on first read while its field is null, and a setter can
 * swap in another instance.
 */
namespace GalbeLor.Models.Settings.State
{
    public static class TelnoniaState
    {
        private static TelnoniaSettings currentSettings;
        private static ApplicationSettings appSettings;
        public static TelnoniaSettings CurrentSettings
        {
            get
            {
                if (currentSettings == null) currentSettings = new TelnoniaSettings();
                return currentSettings;
            }
            set { currentSettings = value; }
        }
        public static ApplicationSettings AppSettings
        {
            get
            {
                if (appSettings == null) appSettings = new ApplicationSettings();
                return appSettings;
            }
            // Assigning null makes the next read create a fresh instance with default values.
            set { appSettings = value; }
        }
    }
}
