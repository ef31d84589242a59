using Xunit;

namespace PowerOfTheShell.Tests
{
    public class ImpersonationTests
    {
        [Fact]
        public void CommandRunsAsTheImpersonatedUser()
        {
            var plugin = Agent.Load(Agent.Menu, "Impersonate=True", "User=nobody", "Logging=True", "LogLevel=4");
            plugin.GetAdditionalComputerDetails();
            plugin.PageCommandReceived(2, 3);
            Assert.Contains("[Information] user=[nobody]", Agent.Show(plugin.GetPageDetails(2)));

            var stranger = Agent.Load(Agent.Menu, "Impersonate=True", "User=no-such-user", "Logging=True", "LogLevel=4");
            stranger.GetAdditionalComputerDetails();
            Assert.Contains("[ERROR] Exception inside PageCommandReceived", Agent.Traced(() => stranger.PageCommandReceived(2, 3)));
            Assert.DoesNotContain("Last updated", Agent.Show(stranger.GetPageDetails(2)));
        }
    }
}
