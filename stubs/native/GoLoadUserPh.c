/* Stand-in for the IME's GoLoadUserPh.dll. The old version keeps its user words in a format this
 * stand-in doesn't know; it reads the plain-text form userph.txt in the old folder (one word a
 * line: "word syllable syllable ...") and writes outFolder/user.dic as Going8to9 reads it.
 * Returns the number of lines written. */
#include "stubfile.h"

int LoadUserph(const char *oldFolder, const char *outFolder)
{
    FILE *in = open_in(oldFolder, "userph.txt", "r");
    if (in == NULL) return 0;
    FILE *out = open_in(outFolder, "user.dic", "w");
    if (out == NULL) { fclose(in); return 0; }
    char line[4096];
    int count = 0;
    while (fgets(line, sizeof line, in)) {
        chomp(line);
        fprintf(out, "%s\n", line);
        count++;
    }
    fclose(in);
    fclose(out);
    return count;
}
