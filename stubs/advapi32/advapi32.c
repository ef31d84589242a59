/* Stand-in for the Windows logon API (advapi32 LogonUser, kernel32 CloseHandle), which cannot be had
 * here. The token is the uid of the local user of that name, which Mono's WindowsIdentity takes as a
 * uid; the password is not checked, and an unknown user fails with ERROR_LOGON_FAILURE. */
#include <errno.h>
#include <pwd.h>
#include <stddef.h>
#include <stdint.h>

#define ERROR_LOGON_FAILURE 1326

int LogonUser(const char *user, const char *domain, const char *password, int logonType, int logonProvider,
              intptr_t *token)
{
    struct passwd *entry = getpwnam(user);
    if (entry == NULL) {
        errno = ERROR_LOGON_FAILURE;
        return 0;
    }
    *token = (intptr_t)entry->pw_uid;
    return 1;
}

/* A uid holds nothing to close */
int CloseHandle(intptr_t handle)
{
    return 1;
}
