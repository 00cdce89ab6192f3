/* Stand-in for Windows' user32: there is no input-locale list and there are no foreign windows
 * here, so these report success. */
#include <stdlib.h>

unsigned int LoadKeyboardLayout(const char *klid, unsigned int flags)
{
    return (unsigned int)strtoul(klid, NULL, 16);
}

int ShowWindowAsync(void *window, int command) { return 1; }

int SetForegroundWindow(void *window) { return 1; }
