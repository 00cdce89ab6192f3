/* Stand-in for Windows' shell32: SHGetSpecialFolderPath from the environment variables that hold
 * those folders on Windows (ProgramData, USERPROFILE), which stubs/run sets. */
#include <stdlib.h>
#include <string.h>

#define CSIDL_COMMON_APPDATA 35
#define CSIDL_PROFILE 40
#define MAX_PATH 260

int SHGetSpecialFolderPath(void *owner, char *path, int folder, int create)
{
    const char *value = NULL;
    if (folder == CSIDL_COMMON_APPDATA) value = getenv("ProgramData");
    else if (folder == CSIDL_PROFILE) value = getenv("USERPROFILE");
    if (value == NULL || strlen(value) >= MAX_PATH) return 0;
    strcpy(path, value);
    return 1;
}
