// Stand-in for PC Monitor's plug-in API (MM.Monitor.Client): the agent that loads a plug-in
// cannot be had here, so this holds only the members that PowerOfTheShell and the agent stand-in call.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MM.Monitor.Client
{
    /// <summary>
    /// The base class of a plug-in that the agent loads
    /// </summary>
    public abstract class ClientPlugin
    {
        /// <summary>
        /// The settings that the agent keeps for this plug-in
        /// </summary>
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();

        public abstract string GetPluginName();
        public abstract string GetPluginDescription();
        public abstract Version GetMinimumRequiredAgentVersion();
        public virtual Form GetConfigurationForm() { return null; }
        public virtual void PluginLoaded() { }
        public virtual void PluginDataCheck() { }
        public virtual Groups GetAdditionalComputerDetails() { return new Groups(); }
        public virtual Groups GetPageDetails(int pageId) { return new Groups(); }
        public virtual void PageCommandReceived(int pageId, int commandId) { }
        public virtual void TextInputValueChanged(string inputId, string inputValue) { }
        public virtual void NumericInputValueChanged(string inputId, int inputValue) { }
        public virtual void TimeInputValueChanged(string inputId, Time inputValue) { }
        public virtual void DateInputValueChanged(string inputId, Date inputValue) { }
        public virtual void DateTimeInputValueChanged(string inputId, DateTime inputValue) { }
        public virtual void PickListInputValueChanged(string inputId, int pickListItemId) { }

        /// <summary>
        /// The stored value, or null for a key never set
        /// </summary>
        public string GetValueForKey(string key)
        {
            string value;
            return Settings.TryGetValue(key, out value) ? value : null;
        }

        public void SetValueForKey(string key, string value)
        {
            Settings[key] = value;
        }

        /// <summary>
        /// Writes a line to the agent's output
        /// </summary>
        public void Trace(string message)
        {
            Console.WriteLine("[{0}] {1}", GetPluginName(), message);
        }
    }

    public class Version
    {
        private readonly int major, minor, build;

        public Version(int major, int minor, int build)
        {
            this.major = major;
            this.minor = minor;
            this.build = build;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", major, minor, build);
        }
    }

    /// <summary>
    /// A time of day, printed as hhmm
    /// </summary>
    public class Time
    {
        private readonly int hour, minute;

        public Time(int hour, int minute)
        {
            this.hour = hour;
            this.minute = minute;
        }

        public override string ToString()
        {
            return string.Format("{0:00}{1:00}", hour, minute);
        }
    }

    /// <summary>
    /// A date, printed as yyyymmdd
    /// </summary>
    public class Date
    {
        private readonly int year, month, day;

        public Date(int year, int month, int day)
        {
            this.year = year;
            this.month = month;
            this.day = day;
        }

        public override string ToString()
        {
            return string.Format("{0:0000}{1:00}{2:00}", year, month, day);
        }
    }

    /// <summary>
    /// A date and time, printed as yyyymmddhhmm
    /// </summary>
    public class DateTime
    {
        private readonly Date date;
        private readonly Time time;

        public DateTime(int year, int month, int day, int hour, int minute)
        {
            date = new Date(year, month, day);
            time = new Time(hour, minute);
        }

        public override string ToString()
        {
            return date.ToString() + time;
        }
    }
}
