/* Stand-in for the IME's GoTable.dll. Mode 1 turns the phrase box into udd.txt: the old
 * version's gobox.udd is read in a plain-text form, one phrase a line as "key<TAB>text", and
 * written to outFolder/udd.txt as "key text". Blank lines are dropped; other modes do nothing.
 * Returns the number of phrases written. */
#include "stubfile.h"

int Go_LoadTable(int mode, const char *oldFolder, const char *outFolder)
{
    if (mode != 1) return 0;
    FILE *in = open_in(oldFolder, "gobox.udd", "r");
    if (in == NULL) return 0;
    FILE *out = open_in(outFolder, "udd.txt", "w");
    if (out == NULL) { fclose(in); return 0; }
    char line[4096];
    int count = 0;
    while (fgets(line, sizeof line, in)) {
        chomp(line);
        char *tab = strchr(line, '\t');
        if (line[0] == '\0' || tab == NULL) continue;
        *tab = '\0';
        fprintf(out, "%s %s\n", line, tab + 1);
        count++;
    }
    fclose(in);
    fclose(out);
    return count;
}
