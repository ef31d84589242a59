/*
 * Runs a PowerShell script file with a caller-supplied argument string in a new runspace and
 * returns the objects its pipeline outputs.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Collections.ObjectModel;

namespace PowerOfTheShell
{
    public class RunPowerShellScript
    {
        public Collection<PSObject> RunPowershellScript(string scriptFile, string scriptParameters)
        {
            try
            {
                RunspaceConfiguration rsConfig = RunspaceConfiguration.Create();
                using (Runspace myRunSpace = RunspaceFactory.CreateRunspace(rsConfig))
                {
                    myRunSpace.Open();
               
                    using (RunspaceInvoke scriptInvoker = new RunspaceInvoke(myRunSpace))
                    using (Pipeline pipeline = myRunSpace.CreatePipeline())
                    {
                        // Doubling single quotes keeps the path one literal, so C:\a'b.ps1 becomes
                        // & 'C:\a''b.ps1'; scriptParameters is appended unquoted and parsed as
                        // PowerShell.
                        Command myCommand = new Command("& '" + scriptFile.Replace("'", "''") + "' " + scriptParameters, true);

                        pipeline.Commands.Add(myCommand);

                        return pipeline.Invoke();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception here yields a one-element collection holding just its message,
                // shaped like normal output.
                return new Collection<PSObject>() { new PSObject(e.Message)};
            }
        }
    }
}
