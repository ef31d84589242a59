using System;
using System.Windows.Forms;
using MM.Monitor.Client;

namespace PowerOfTheShell
{
    /// <summary>
    /// The form in which the settings of this plugin are edited
    /// </summary>
    public partial class ConfigurationForm : Form
    {
        private readonly ClientPlugin plugin;

        public ConfigurationForm(ClientPlugin plugin)
        {
            this.plugin = plugin;
            InitializeComponent();

            checkBoxImpersonate.Checked = plugin.GetValueForKey("Impersonate") == "True";
            textBoxDomain.Text = plugin.GetValueForKey("Domain");
            textBoxUser.Text = plugin.GetValueForKey("User");
            textBoxPassword.Text = plugin.GetValueForKey("Password");
            checkBoxLogging.Checked = plugin.GetValueForKey("Logging") == "True";
            int logLevel;
            int.TryParse(plugin.GetValueForKey("LogLevel"), out logLevel);
            comboBoxLogLevel.SelectedIndex = logLevel >= 1 && logLevel <= 4 ? logLevel - 1 : 0;
            checkBoxPartialInput.Checked = plugin.GetValueForKey("PartialInput") == "True";
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            plugin.SetValueForKey("Impersonate", checkBoxImpersonate.Checked.ToString());
            plugin.SetValueForKey("Domain", textBoxDomain.Text);
            plugin.SetValueForKey("User", textBoxUser.Text);
            plugin.SetValueForKey("Password", textBoxPassword.Text);
            plugin.SetValueForKey("Logging", checkBoxLogging.Checked.ToString());
            plugin.SetValueForKey("LogLevel", (comboBoxLogLevel.SelectedIndex + 1).ToString());
            plugin.SetValueForKey("PartialInput", checkBoxPartialInput.Checked.ToString());
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
