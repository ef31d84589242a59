using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace PowerOfTheShell
{
    /// <summary>
    /// Runs the code inside its using block as another user
    /// </summary>
    public class Impersonation : IDisposable
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        private readonly IntPtr token;
        private readonly WindowsImpersonationContext context;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool LogonUser(string user, string domain, string password, int logonType,
            int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Logs on as the user and impersonates it
        /// </summary>
        /// <exception cref="Win32Exception">The logon failed</exception>
        public Impersonation(string domain, string user, string password)
        {
            if (!LogonUser(user, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            context = WindowsIdentity.Impersonate(token);
        }

        /// <summary>
        /// Undoes the impersonation and closes the token
        /// </summary>
        public void Dispose()
        {
            context.Undo();
            CloseHandle(token);
        }
    }
}
