// Stand-in for Windows PowerShell's hosting API (System.Management.Automation), which is part of
// Windows and does not load under Mono. It holds only the members that the project calls and hands
// the work on to PowerShell 7: each pipeline runs in a new `pwsh` process found on PATH.
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Text;

namespace System.Management.Automation
{
    /// <summary>
    /// One object that a command output, as its PowerShell string form
    /// </summary>
    public class PSObject
    {
        private readonly object value;

        public PSObject(object value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// A failure of the pipeline, with PowerShell's error text
    /// </summary>
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class RunspaceInvoke : IDisposable
    {
        public RunspaceInvoke(Runspaces.Runspace runspace)
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace System.Management.Automation.Runspaces
{
    public class RunspaceConfiguration
    {
        public static RunspaceConfiguration Create()
        {
            return new RunspaceConfiguration();
        }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(RunspaceConfiguration configuration)
        {
            return new Runspace();
        }
    }

    /// <summary>
    /// Holds nothing: each pipeline starts and ends its own process
    /// </summary>
    public class Runspace : IDisposable
    {
        public void Open()
        {
        }

        public void Dispose()
        {
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline();
        }
    }

    public class Command
    {
        internal readonly string Text;

        /// <param name="command">The name of a command, or script text when isScript is true</param>
        public Command(string command, bool isScript)
        {
            Text = isScript ? command : "& '" + command.Replace("'", "''") + "'";
        }
    }

    public class Pipeline : IDisposable
    {
        public Collection<Command> Commands { get; } = new Collection<Command>();

        /// <summary>
        /// Runs the commands in `pwsh -NoProfile -NonInteractive` and returns one PSObject for each
        /// object output, or throws with PowerShell's error text when the pipeline fails
        /// </summary>
        public Collection<PSObject> Invoke()
        {
            var script = new StringBuilder("try { & { ");
            for (var i = 0; i < Commands.Count; i++)
                script.Append(i == 0 ? "" : " | ").Append(Commands[i].Text);
            // Only the output stream is kept; each object goes out as one line: '-' for null, else its
            // string form in base64 (UTF-8); a failure goes out as '!' and its message in base64
            script.Append("\n} 3>$null 4>$null 5>$null 6>$null | ForEach-Object { if ($null -eq $_) { '-' } else { ")
                .Append("[Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes(\"$_\")) } } }\n")
                .Append("catch { '!' + [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($_.Exception.Message)) }");

            var startInfo = new ProcessStartInfo("pwsh", "-NoProfile -NonInteractive -EncodedCommand " +
                Convert.ToBase64String(Encoding.Unicode.GetBytes(script.ToString())))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };

            using (var process = Process.Start(startInfo))
            {
                process.StandardInput.Close();
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                var results = new Collection<PSObject>();
                foreach (var line in output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var text = line.Trim();
                    if (text == "-")
                        results.Add(null);
                    else if (text.StartsWith("!"))
                        throw new RuntimeException(Decode(text.Substring(1)));
                    else
                        results.Add(new PSObject(Decode(text)));
                }
                if (process.ExitCode != 0)
                    throw new RuntimeException(error.Result.Trim());
                return results;
            }
        }

        public void Dispose()
        {
        }

        private static string Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
