using System.Linq;
using Xunit;

namespace PowerOfTheShell.Tests
{
    public class PluginTests
    {
        [Fact]
        public void LoadingReadsTheLogSettings()
        {
            var debug = Agent.Traced(() => Agent.Load(Agent.Menu, "Logging=True", "LogLevel=1").Logger("Debug", "probe"));
            Assert.Contains("All log levels is enabled", debug);
            Assert.Contains("[DEBUG] probe", debug);

            var info = Agent.Traced(() => Agent.Load(Agent.Menu, "Logging=True", "LogLevel=2").Logger("Debug", "probe"));
            Assert.Contains("LogLevel is Info and up", info);
            Assert.DoesNotContain("probe", info);
        }

        [Fact]
        public void MenuShowsTheEnabledPagesUnderTheGroupTitle()
        {
            Assert.Equal("== Scripts ==\n  [page 1] Tools | Everyday",
                Agent.Show(Agent.Load(Agent.Menu).GetAdditionalComputerDetails()));

            Assert.Contains("Problem detected in the parser, please check the XML file",
                Agent.Show(Agent.Load("<main><group").GetAdditionalComputerDetails()));
        }

        [Fact]
        public void BrowsingShowsSubpagesThenCommandsWithTheirInputs()
        {
            var plugin = Agent.Load(Agent.Menu);
            plugin.GetAdditionalComputerDetails();
            Assert.Equal("== Available Pages ==\n  [page 2] Run | Scripts\n  [page 7] Inputs | Every kind",
                Agent.Show(plugin.GetPageDetails(1)));

            var subpage = Agent.Show(plugin.GetPageDetails(2));
            Assert.Contains("== Input Controls(Echo) ==\n  [Information] Partial Input Info | ALL input is required!\n" +
                "  [text first] First | f\n  [Important] PLEASE ADD | The required values\n" +
                "  [text second] Second | s\n  [Important] PLEASE ADD | The required values", subpage);
            Assert.Contains("[command 3] Echo | Status: Idle", subpage);
        }

        [Fact]
        public void InputValuesShowOnTheSubpageUntilCleared()
        {
            var plugin = Agent.Load(Agent.Menu);
            plugin.GetAdditionalComputerDetails();
            plugin.TextInputValueChanged("t", "some text");
            plugin.NumericInputValueChanged("n", 42);
            plugin.TimeInputValueChanged("h", new MM.Monitor.Client.Time(9, 30));
            plugin.DateInputValueChanged("d", new MM.Monitor.Client.Date(2026, 12, 11));
            plugin.DateTimeInputValueChanged("dt", new MM.Monitor.Client.DateTime(2026, 12, 11, 9, 30));
            plugin.PickListInputValueChanged("p", 2);

            var subpage = Agent.Show(plugin.GetPageDetails(7));
            foreach (var value in new[] { "some text | T", "42 | N", "0930 | H", "20261211 | D", "202612110930 | DT", "blue | P" })
                Assert.Contains("[Information] " + value, subpage);
            Assert.Contains("[command 10008] Clear input values", subpage);

            plugin.PageCommandReceived(7, 10008);
            subpage = Agent.Show(plugin.GetPageDetails(7));
            Assert.Equal(6, subpage.Split('\n').Count(line => line.Contains("PLEASE ADD")));
            Assert.DoesNotContain("Clear input values", subpage);
        }
    }
}
