/* Stand-in for the kernel32.dll functions the project calls: the private-profile (INI file)
   functions of 003's IniFile, GetPrivateProfileString and WritePrivateProfileString (ANSI; Mono
   passes UTF-8), and 006's GetEnvironmentVariable and SetEnvironmentVariable.
   Mono loads it for "kernel32" as libkernel32.so from the program folder. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* A file name as Windows writes it: '\' separates folders. */
static FILE *open_ini(const char *file, const char *mode)
{
    char *p = strdup(file), *c;
    FILE *f;
    for (c = p; *c; c++) if (*c == '\\') *c = '/';
    f = fopen(p, mode);
    free(p);
    return f;
}

/* The section name of a "[name]" line (trimmed, in buf), or NULL. */
static char *section_of(const char *line, char *buf, size_t n)
{
    char *s, *e;
    snprintf(buf, n, "%s", line);
    s = trim(buf);
    if (*s != '[' || !(e = strchr(s, ']'))) return NULL;
    *e = 0;
    return trim(s + 1);
}

/* The key of a "key=value" line (trimmed, in buf), value set to the text after '=', or NULL. */
static char *key_of(const char *line, char *buf, size_t n, char **value)
{
    char *eq;
    snprintf(buf, n, "%s", line);
    if (!(eq = strchr(buf, '='))) return NULL;
    *eq = 0;
    *value = trim(eq + 1);
    return trim(buf);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    char *line = NULL, buf[4096], *name, *value, *found = NULL;
    size_t cap = 0, len;
    int in = 0;
    FILE *f = open_ini(file, "r");
    if (f) {
        while (!found && getline(&line, &cap, f) != -1) {
            if ((name = section_of(line, buf, sizeof buf))) in = !strcasecmp(name, section);
            else if (in && (name = key_of(line, buf, sizeof buf, &value)) && !strcasecmp(name, key)) {
                len = strlen(value);
                if (len > 1 && (*value == '"' || *value == '\'') && value[len - 1] == *value) {
                    value[len - 1] = 0;
                    value++;
                }
                found = strdup(value);
            }
        }
        free(line);
        fclose(f);
    }
    if (size <= 0) { free(found); return 0; }
    snprintf(ret, size, "%s", found ? found : def ? def : "");
    if (!found) trim(ret);
    free(found);
    return (int)strlen(ret);
}

/* Sets key=val in section (adding both as needed); a NULL val removes the key, a NULL key the section. */
int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char **lines = NULL, *line = NULL, buf[4096], *name, *value;
    size_t cap = 0, n = 0, i;
    int in = 0, seen = 0, done = 0;
    FILE *f = open_ini(file, "r");
    if (f) {
        while (getline(&line, &cap, f) != -1) {
            lines = realloc(lines, (n + 1) * sizeof *lines);
            lines[n++] = strdup(line);
        }
        free(line);
        fclose(f);
    }
    if (!(f = open_ini(file, "w"))) return 0;
    for (i = 0; i <= n; i++) {
        name = i < n ? section_of(lines[i], buf, sizeof buf) : NULL;
        if ((name || i == n) && in && !done && key && val) {
            fprintf(f, "%s=%s\r\n", key, val);
            done = 1;
        }
        if (i == n) break;
        if (name) seen |= in = !strcasecmp(name, section);
        else if (in && key && (name = key_of(lines[i], buf, sizeof buf, &value)) && !strcasecmp(name, key)) {
            if (val && !done) fprintf(f, "%s=%s\r\n", key, val);
            done = 1;
            continue;
        }
        if (!(in && !key)) fprintf(f, "%s%s", lines[i], strchr(lines[i], '\n') ? "" : "\r\n");
    }
    if (!seen && key && val) fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, val);
    for (i = 0; i < n; i++) free(lines[i]);
    free(lines);
    return fclose(f) == 0;
}

int SetEnvironmentVariable(const char *name, const char *val)
{
    return (val ? setenv(name, val, 1) : unsetenv(name)) == 0;
}

/* The length copied, or the size needed (with the ending NUL) when buf is too small; 0 if unset. */
unsigned int GetEnvironmentVariable(const char *name, char *buf, unsigned int size)
{
    const char *v = getenv(name);
    size_t len = v ? strlen(v) : 0;
    if (!v) return 0;
    if (len >= size) return (unsigned int)len + 1;
    memcpy(buf, v, len + 1);
    return (unsigned int)len;
}
