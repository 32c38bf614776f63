namespace GalbeLor.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("GalbeLor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string ApplicationName
        {
            get { return ResourceManager.GetString("ApplicationName"); }
        }

        internal static string ErrorCaption
        {
            get { return ResourceManager.GetString("ErrorCaption"); }
        }

        internal static string WarningCaption
        {
            get { return ResourceManager.GetString("WarningCaption"); }
        }

        internal static string MessageNoTimeSwitch
        {
            get { return ResourceManager.GetString("MessageNoTimeSwitch"); }
        }

        internal static string MessageNoActiveTimeSwitch
        {
            get { return ResourceManager.GetString("MessageNoActiveTimeSwitch"); }
        }

        internal static string MessageBlankEnvironment
        {
            get { return ResourceManager.GetString("MessageBlankEnvironment"); }
        }

        internal static string WarningActiveCommunication
        {
            get { return ResourceManager.GetString("WarningActiveCommunication"); }
        }

        internal static string WarningAskForAbort
        {
            get { return ResourceManager.GetString("WarningAskForAbort"); }
        }

        internal static string WarningNoMatchingEventHoliday
        {
            get { return ResourceManager.GetString("WarningNoMatchingEventHoliday"); }
        }
    }
}
