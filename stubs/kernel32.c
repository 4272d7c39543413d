/*
 * Stand-in for the Windows kernel32 calls that TagView makes, so that it runs under Mono on
 * Linux (built as libkernel32.so; TagView.exe.config maps kernel32 to it):
 *   LoadLibrary, GetProcAddress, FreeLibrary  - over dlopen/dlsym/dlclose;
 *   GetPrivateProfileString (UTF-16)          - reads a value from an INI file.
 * Paths arrive in Windows form and are turned into Linux ones as Windows would read them.
 */
#include <ctype.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Backslashes become '/'; with_dll appends ".dll" when the file name has no extension. */
static char *linux_path(const char *path, int with_dll)
{
    size_t n = strlen(path);
    char *p = malloc(n + 5);
    for (size_t i = 0; i <= n; i++)
        p[i] = path[i] == '\\' ? '/' : path[i];
    const char *name = strrchr(p, '/');
    if (with_dll && !strchr(name ? name : p, '.'))
        strcat(p, ".dll");
    return p;
}

/* The module handle is the dlopen handle, a pointer, as on Windows. */
void *LoadLibrary(const char *lpLibFileName)
{
    char *path = linux_path(lpLibFileName, 1);
    void *h = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    free(path);
    return h;
}

void *GetProcAddress(void *hModule, const char *lpProcName)
{
    return hModule ? dlsym(hModule, lpProcName) : NULL;
}

int FreeLibrary(void *hModule)
{
    return hModule && dlclose(hModule) == 0;
}

/* UTF-16 (2-byte units) to UTF-8, and back; NULL stays NULL. */
static char *to_utf8(const uint16_t *s)
{
    if (!s)
        return NULL;
    size_t n = 0;
    while (s[n])
        n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        uint16_t c = s[i];
        if (c < 0x80) {
            *o++ = (char)c;
        } else if (c < 0x800) {
            *o++ = (char)(0xC0 | (c >> 6));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else {
            *o++ = (char)(0xE0 | (c >> 12));
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *o = 0;
    return out;
}

static int to_utf16(const char *s, uint16_t *out, int size)
{
    const unsigned char *u = (const unsigned char *)s;
    int n = 0;
    if (size <= 0)
        return 0;
    while (*u && n < size - 1) {
        uint16_t c;
        if (*u < 0x80) {
            c = *u++;
        } else if ((*u & 0xE0) == 0xC0 && u[1]) {
            c = (uint16_t)(((u[0] & 0x1F) << 6) | (u[1] & 0x3F));
            u += 2;
        } else if (u[1] && u[2]) {
            c = (uint16_t)(((u[0] & 0x0F) << 12) | ((u[1] & 0x3F) << 6) | (u[2] & 0x3F));
            u += 3;
        } else {
            break;
        }
        out[n++] = c;
    }
    out[n] = 0;
    return n;
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* Copies the value of [lpAppName] lpKeyName (both without regard to case), or the default. */
int GetPrivateProfileString(const uint16_t *lpAppName, const uint16_t *lpKeyName,
                            const uint16_t *lpDefault, uint16_t *lpReturnedString, int nSize,
                            const uint16_t *lpFileName)
{
    char *app = to_utf8(lpAppName), *key = to_utf8(lpKeyName), *def = to_utf8(lpDefault);
    char *file = to_utf8(lpFileName), *path = file ? linux_path(file, 0) : NULL;
    char line[4096], *value = NULL;
    int in_section = 0;
    FILE *f = path && app && key ? fopen(path, "r") : NULL;

    while (f && !value && fgets(line, sizeof line, f)) {
        char *l = trim(line);
        if (*l == '[') {
            char *end = strchr(l, ']');
            if (end)
                *end = 0;
            in_section = strcasecmp(trim(l + 1), app) == 0;
        } else if (in_section && *l != ';') {
            char *eq = strchr(l, '=');
            if (eq) {
                *eq = 0;
                if (strcasecmp(trim(l), key) == 0)
                    value = strdup(trim(eq + 1));
            }
        }
    }
    if (f)
        fclose(f);

    int n = to_utf16(value ? value : def ? def : "", lpReturnedString, nSize);
    free(value);
    free(app);
    free(key);
    free(def);
    free(file);
    free(path);
    return n;
}
