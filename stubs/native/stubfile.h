/* Shared by the IME stand-ins: folder + name with the backslashes of Windows paths as separators. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *open_in(const char *folder, const char *name, const char *mode)
{
    char path[4096];
    snprintf(path, sizeof path, "%s/%s", folder, name);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    return fopen(path, mode);
}

static void chomp(char *line)
{
    line[strcspn(line, "\r\n")] = '\0';
}
