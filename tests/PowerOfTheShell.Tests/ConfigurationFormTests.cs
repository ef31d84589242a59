using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PowerOfTheShell.Tests
{
    public class ConfigurationFormTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SaveStoresTheSettingsAndTheFormShowsThemAgain()
        {
            var plugin = Agent.Load(Agent.Menu);
            using (var form = plugin.GetConfigurationForm())
            {
                form.Shown += (sender, e) =>
                {
                    Find<CheckBox>(form, "checkBoxImpersonate").Checked = true;
                    Find<TextBox>(form, "textBoxDomain").Text = "WORKGROUP";
                    Find<TextBox>(form, "textBoxUser").Text = "nobody";
                    Find<TextBox>(form, "textBoxPassword").Text = "secret";
                    Find<CheckBox>(form, "checkBoxLogging").Checked = true;
                    Find<ComboBox>(form, "comboBoxLogLevel").SelectedIndex = 2;
                    Find<Button>(form, "buttonSave").PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }

            Assert.Equal(new[] { "True", "WORKGROUP", "nobody", "secret", "True", "3", "False" },
                new[] { "Impersonate", "Domain", "User", "Password", "Logging", "LogLevel", "PartialInput" }
                    .Select(plugin.GetValueForKey));

            using (var form = plugin.GetConfigurationForm())
            {
                Assert.True(Find<CheckBox>(form, "checkBoxImpersonate").Checked);
                Assert.Equal("nobody", Find<TextBox>(form, "textBoxUser").Text);
                Assert.Equal("3 Warn", Find<ComboBox>(form, "comboBoxLogLevel").Text);
                Assert.False(Find<CheckBox>(form, "checkBoxPartialInput").Checked);
            }
        }

        [Fact]
        public void GlobalPartialInputOverridesTheCommand()
        {
            var plugin = Agent.Load(Agent.Menu, "PartialInput=True");
            plugin.GetAdditionalComputerDetails();
            Assert.Contains("== Input Controls(Echo) ==\n  [Information] Partial Input Info | Not all input is required",
                Agent.Show(plugin.GetPageDetails(2)));
        }
    }
}
