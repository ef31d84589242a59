using System;
using System.IO;
using System.Linq;
using MM.Monitor.Client;
using Xunit;

// The tests share config.xml beside the plug-in and the console that Trace writes to
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PowerOfTheShell.Tests
{
    /// <summary>
    /// Drives the plug-in as the agent does, with a config.xml written beside its DLL
    /// </summary>
    internal static class Agent
    {
        /// <summary>
        /// A script that prints its two arguments as it received them, and its user
        /// </summary>
        private static readonly string Script = WriteScript(
            "param($first, $second)\n\"first=[$first]\"\n\"second=[$second]\"\n\"user=[$(id -un)]\"\n");

        /// <summary>
        /// Page 1 holds subpage 2, with the script's command 3 and commands 4 to 6 that run built-in
        /// commands or a missing script, and subpage 7, with command 8 and an input of each kind
        /// </summary>
        public static readonly string Menu = @"<main>
  <group title=""Scripts"" enabled=""True"" maxResults=""5"">
    <page title=""Tools"" pageId=""1"" subtitle=""Everyday"" enabled=""True"">
      <subpage title=""Run"" pageId=""2"" subtitle=""Scripts"" enabled=""True"">
        <command title=""Echo"" commandId=""3"" path=""" + Script + @""" arguments=""static"" allowPartialInput=""false"">
          <commandInput name=""first"" inputType=""TextInputItem"" title=""First"" subtitle=""f"" />
          <commandInput name=""second"" inputType=""TextInputItem"" title=""Second"" subtitle=""s"" />
        </command>
        <command title=""Count"" commandId=""4"" path=""Write-Output"" arguments=""1 2 3 4 5 6"" />
        <command title=""Nothing"" commandId=""5"" path=""Out-Null"" arguments="""" />
        <command title=""Missing"" commandId=""6"" path=""/no/such/script.ps1"" arguments="""" />
      </subpage>
      <subpage title=""Inputs"" pageId=""7"" subtitle=""Every kind"" enabled=""True"">
        <command title=""Show"" commandId=""8"" path=""Write-Output"" arguments="""" allowPartialInput=""true"">
          <commandInput name=""t"" inputType=""TextInputItem"" title=""T"" subtitle="""" />
          <commandInput name=""n"" inputType=""NumberInputItem"" title=""N"" subtitle="""" />
          <commandInput name=""h"" inputType=""TimeInputItem"" title=""H"" subtitle="""" />
          <commandInput name=""d"" inputType=""DateInputItem"" title=""D"" subtitle="""" />
          <commandInput name=""dt"" inputType=""DateTimeInputItem"" title=""DT"" subtitle="""" />
          <commandInput name=""p"" inputType=""PickListInputItem"" title=""P"" subtitle="""">
            <pickItem title=""red"" />
            <pickItem title=""blue"" />
          </commandInput>
        </command>
      </subpage>
    </page>
    <page title=""Hidden"" pageId=""9"" subtitle=""Off"" enabled=""False"" />
  </group>
</main>";

        /// <summary>
        /// Writes the config beside the plug-in, then loads it with the settings given as Key=Value
        /// </summary>
        public static Program Load(string config, params string[] settings)
        {
            var location = Path.GetDirectoryName(new Uri(typeof(Program).Assembly.CodeBase).LocalPath);
            File.WriteAllText(Path.Combine(location, "config.xml"), config);
            var plugin = new Program();
            foreach (var setting in settings)
                plugin.SetValueForKey(setting.Split('=')[0], setting.Split('=')[1]);
            plugin.PluginLoaded();
            plugin.PluginDataCheck();
            return plugin;
        }

        /// <summary>
        /// The groups as the agent prints them
        /// </summary>
        public static string Show(Groups groups)
        {
            return string.Join("\n", groups.SelectMany(g => new[] { g.ToString() }.Concat(g.Items.Select(i => "  " + i))));
        }

        /// <summary>
        /// Runs the action and returns what it traced
        /// </summary>
        public static string Traced(Action action)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private static string WriteScript(string text)
        {
            var path = Path.Combine(Path.GetTempPath(), "PowerOfTheShell-" + Guid.NewGuid() + ".ps1");
            File.WriteAllText(path, text);
            return path;
        }
    }
}
