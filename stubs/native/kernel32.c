/* Stand-in for Windows' kernel32 library loading, over dlopen; a backslash in a path is a
 * separator. */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

void *LoadLibrary(const char *fileName)
{
    char *path = strdup(fileName);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    void *library = dlopen(path, RTLD_NOW);
    free(path);
    return library;
}

void *GetProcAddress(void *library, const char *name)
{
    return library == NULL ? NULL : dlsym(library, name);
}

void *FreeLibrary(void *library)
{
    return (void *)(long)(library != NULL && dlclose(library) == 0);
}
