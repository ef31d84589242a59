using System;
using MM.Monitor.Client;
using System.Windows.Forms;

namespace PowerOfTheShell
{
    /// <summary>
    /// This is PC Monitor's interface for this plugin
    /// </summary>
    public partial class Program : ClientPlugin
    {
        /// <summary>
        /// Gets the name of this plugin
        /// </summary>
        /// <returns></returns>
        public override string GetPluginName()
        {
            return "PowerOfTheShell";
        }

        /// <summary>
        /// Gets the description of this plugin
        /// </summary>
        /// <returns></returns>
        public override string GetPluginDescription()
        {
            return "Run all your powershell scripts from within PC Monitor";
        }

        /// <summary>
        /// Gets the minimum required agent version
        /// </summary>
        /// <returns></returns>
        public override MM.Monitor.Client.Version GetMinimumRequiredAgentVersion()
        {
            return new MM.Monitor.Client.Version(3, 1, 3);
        }

        /// <summary>
        /// Gets the form in which settings for this plugin are provided
        /// </summary>
        /// <returns></returns>
        public override Form GetConfigurationForm()
        {
            return new ConfigurationForm(this);
        }

        /// <summary>
        /// Called when this plugin is loaded
        /// </summary>
        public override void PluginLoaded()
        {
            Trace("Plugin is Loaded");
            logging = GetValueForKey("Logging");
            LogLevel = Convert.ToInt32(GetValueForKey("LogLevel"));
            globalAllowPartialInput = GetValueForKey("PartialInput");
            if (logging == "True")
            {
                switch (LogLevel)
                {
                    case 1:
                        Trace("All log levels is enabled, debug, info, warn and error");
                        break;
                    case 2:
                        Trace("LogLevel is Info and up, so info, warn, error");
                        break;
                    case 3:
                        Trace("LogLevel is Warn and up, so warn, error");
                        break;
                    case 4:
                        Trace("LogLevel is error, only error's will be logged");
                        break;
                }
            }
            else
            {
                Trace("Logging is not enabled in the plugin!");
            }

            if (globalAllowPartialInput == "True")
                Trace("Global setting for partial input is allowed");
        }

    }
}
