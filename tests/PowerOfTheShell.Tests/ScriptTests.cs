using System.Linq;
using Xunit;

namespace PowerOfTheShell.Tests
{
    public class ScriptTests
    {
        private static string Run(Program plugin, int commandId)
        {
            plugin.PageCommandReceived(2, commandId);
            var results = plugin.GetPageDetails(2).Last();
            Assert.StartsWith("Last updated", results.Title);
            return Agent.Show(new MM.Monitor.Client.Groups { results });
        }

        [Fact]
        public void CommandRunsTheScriptWithEachInputValueWhole()
        {
            var plugin = Agent.Load(Agent.Menu);
            plugin.GetAdditionalComputerDetails();
            plugin.TextInputValueChanged("first", "hello world");
            plugin.TextInputValueChanged("second", "it's");

            var results = Run(plugin, 3);
            Assert.Contains("\n  [Information] first=[hello world] | \n  [Information] second=[it's] | ", results);
        }

        [Fact]
        public void ResultsFollowTheRulesOfInputAndOutput()
        {
            var plugin = Agent.Load(Agent.Menu);
            plugin.GetAdditionalComputerDetails();

            // All input is required, so with one value set the static arguments are used
            plugin.TextInputValueChanged("first", "typed");
            var results = Run(plugin, 3);
            Assert.Contains("first=[static]", results);
            Assert.Contains("second=[]", results);

            // The PartialInput setting allows partial input for a command without its own attribute
            plugin = Agent.Load(Agent.Menu.Replace(@" allowPartialInput=""false""", ""), "PartialInput=True");
            plugin.GetAdditionalComputerDetails();
            plugin.TextInputValueChanged("first", "typed");
            Assert.Contains("first=[typed]", Run(plugin, 3));

            results = Run(plugin, 4);
            Assert.Contains("[Important] Results showing 5 out of 6", results);
            Assert.Equal(5, results.Split('\n').Count(line => line.Contains("[Information]")));

            Assert.Contains("[Failure] There is no results returned from the script!", Run(plugin, 5));

            Assert.Contains("[Information] The term '/no/such/script.ps1' is not recognized", Run(plugin, 6));
        }
    }
}
