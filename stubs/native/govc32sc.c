/* Stand-in for the IME's speech engine govc32sc.dll. There is no speech device here: the engine
 * keeps its settings, and while installed GOVOC_textOut appends what it would speak, with the
 * voice, volume and frequency in force, to govoc.log in the folder given by GOVOC_setPath. */
#include "stubfile.h"

static char speech_path[4096] = ".";
static char user_dic[4096];
static int volume, voice_type, rest, freq, echo, installed;

void GOVOC_setPath(const char *path) { snprintf(speech_path, sizeof speech_path, "%s", path); }
int GOVOC_setUserDic(const char *dic, int reload) { snprintf(user_dic, sizeof user_dic, "%s", dic); return 1; }
void GOVOC_setParam(int r, int f, int e) { rest = r; freq = f; echo = e; }
void GOVOC_setVolume(int v) { volume = v; }
void GOVOC_setVoiceType(int v) { voice_type = v; }
void GOVOC_install(void) { installed = 1; }
void GOVOC_release(void) { installed = 0; }
void GOVOC_break(void) { }

int GOVOC_textOut(const char *text)
{
    if (!installed) return 0;
    FILE *log = open_in(speech_path, "govoc.log", "a");
    if (log == NULL) return 0;
    fprintf(log, "voice=%d volume=%d freq=%d text=%s\n", voice_type, volume, freq, text);
    fclose(log);
    return 1;
}
