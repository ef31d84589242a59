// Stand-in for the PC Monitor agent and app, which load a plug-in and show what it returns: no registry
// serves them. It loads the plug-in named on its command line, restores the settings in agent-settings.txt,
// and drives the plug-in from lines typed on standard input, as the agent polls and the app's user acts.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MM.Monitor.Client;
using DateTime = MM.Monitor.Client.DateTime;

namespace PcMonitorAgent
{
    public static class Program
    {
        private const string SettingsFile = "agent-settings.txt";

        public static void Main(string[] args)
        {
            var type = Assembly.LoadFrom(args[0]).GetTypes().First(t => t.IsSubclassOf(typeof(ClientPlugin)) && !t.IsAbstract);
            var plugin = (ClientPlugin)Activator.CreateInstance(type);
            if (File.Exists(SettingsFile))
                foreach (var line in File.ReadAllLines(SettingsFile).Where(l => l.Contains("=")))
                    plugin.SetValueForKey(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1));

            Console.WriteLine("{0}: {1} (minimum agent version {2})", plugin.GetPluginName(),
                plugin.GetPluginDescription(), plugin.GetMinimumRequiredAgentVersion());
            plugin.PluginLoaded();

            string input;
            while ((input = Console.ReadLine()) != null)
            {
                plugin.PluginDataCheck();
                var words = input.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    Run(plugin, words);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Could not run '{0}': {1}", input, e.Message);
                }
            }
        }

        private static void Run(ClientPlugin plugin, string[] words)
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "details":
                    Print(plugin.GetAdditionalComputerDetails());
                    break;
                case "page":
                    Print(plugin.GetPageDetails(int.Parse(words[1])));
                    break;
                case "text":
                    plugin.TextInputValueChanged(words[1], string.Join(" ", words.Skip(2)));
                    break;
                case "number":
                    plugin.NumericInputValueChanged(words[1], int.Parse(words[2]));
                    break;
                case "time":
                    plugin.TimeInputValueChanged(words[1], new Time(Part(words[2], 0, 2), Part(words[2], 2, 2)));
                    break;
                case "date":
                    plugin.DateInputValueChanged(words[1],
                        new Date(Part(words[2], 0, 4), Part(words[2], 4, 2), Part(words[2], 6, 2)));
                    break;
                case "datetime":
                    plugin.DateTimeInputValueChanged(words[1], new DateTime(Part(words[2], 0, 4), Part(words[2], 4, 2),
                        Part(words[2], 6, 2), Part(words[2], 8, 2), Part(words[2], 10, 2)));
                    break;
                case "pick":
                    plugin.PickListInputValueChanged(words[1], int.Parse(words[2]));
                    break;
                case "command":
                    plugin.PageCommandReceived(int.Parse(words[1]), int.Parse(words[2]));
                    break;
                case "configure":
                    plugin.GetConfigurationForm().ShowDialog();
                    File.WriteAllLines(SettingsFile, plugin.Settings.Select(s => s.Key + "=" + s.Value));
                    break;
                default:
                    Console.WriteLine("Not a known command: {0}", string.Join(" ", words));
                    break;
            }
        }

        /// <summary>
        /// The number written in the given digits of a value such as yyyymmddhhmm
        /// </summary>
        private static int Part(string value, int start, int length)
        {
            return int.Parse(value.Substring(start, length));
        }

        private static void Print(Groups groups)
        {
            foreach (var group in groups)
            {
                Console.WriteLine(group);
                foreach (var item in group.Items)
                    Console.WriteLine("  " + item);
            }
        }
    }
}
