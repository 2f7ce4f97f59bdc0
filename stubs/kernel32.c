/*
 * Stand-in for Windows' kernel32 profile functions, which INIFileHelper calls through
 * DllImport("kernel32") and which Mono on Linux does not have. The build compiles it into
 * libkernel32.so beside TestC2b.exe. It reads and writes the INI file for real: [section] lines
 * and key=value lines, names matched without regard to case. Strings arrive as UTF-8.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct
{
    char **lines;
    int count;
} Ini;

static void load(Ini *ini, const char *file)
{
    char *line = NULL;
    size_t cap = 0;
    ssize_t n;
    FILE *f = fopen(file, "r");
    ini->lines = NULL;
    ini->count = 0;
    if (f == NULL)
    {
        return;
    }
    while ((n = getline(&line, &cap, f)) >= 0)
    {
        while (n > 0 && (line[n - 1] == '\n' || line[n - 1] == '\r'))
        {
            line[--n] = '\0';
        }
        ini->lines = realloc(ini->lines, (ini->count + 1) * sizeof(char *));
        ini->lines[ini->count++] = strdup(line);
    }
    free(line);
    fclose(f);
}

static void release(Ini *ini)
{
    for (int i = 0; i < ini->count; i++)
    {
        free(ini->lines[i]);
    }
    free(ini->lines);
}

/* Puts line at index at, moving the lines from there one down. */
static void insert(Ini *ini, int at, char *line)
{
    ini->lines = realloc(ini->lines, (ini->count + 1) * sizeof(char *));
    memmove(ini->lines + at + 1, ini->lines + at, (ini->count - at) * sizeof(char *));
    ini->lines[at] = line;
    ini->count++;
}

/* Gives the length of the name in a "[name]" line and points *name at it, or -1 for other lines. */
static int header(const char *line, const char **name)
{
    const char *close;
    line += strspn(line, " \t");
    if (*line != '[' || (close = strchr(line, ']')) == NULL)
    {
        return -1;
    }
    *name = line + 1;
    return (int) (close - line - 1);
}

/* Tells whether the text before '=' in a "key=value" line, spaces around it left out, is key. */
static int is_key(const char *line, const char *key)
{
    const char *eq = strchr(line, '=');
    int len;
    line += strspn(line, " \t");
    if (eq == NULL)
    {
        return 0;
    }
    for (len = (int) (eq - line); len > 0 && (line[len - 1] == ' ' || line[len - 1] == '\t'); len--)
    {
    }
    return len == (int) strlen(key) && strncasecmp(line, key, len) == 0;
}

static int find_section(Ini *ini, const char *app)
{
    const char *name = NULL;
    for (int i = 0; i < ini->count; i++)
    {
        int len = header(ini->lines[i], &name);
        if (len == (int) strlen(app) && strncasecmp(name, app, len) == 0)
        {
            return i;
        }
    }
    return -1;
}

/* Gives the index of the line after the last line of the section whose header is at start. */
static int section_end(Ini *ini, int start)
{
    const char *name;
    int i = start + 1;
    while (i < ini->count && header(ini->lines[i], &name) < 0)
    {
        i++;
    }
    return i;
}

static int find_key(Ini *ini, const char *app, const char *key)
{
    int start = find_section(ini, app);
    if (start >= 0)
    {
        for (int i = start + 1, end = section_end(ini, start); i < end; i++)
        {
            if (is_key(ini->lines[i], key))
            {
                return i;
            }
        }
    }
    return -1;
}

/* The value of the key, or NULL when the section or the key is absent. */
static const char *lookup(Ini *ini, const char *app, const char *key)
{
    int i = find_key(ini, app, key);
    if (i < 0)
    {
        return NULL;
    }
    const char *value = strchr(ini->lines[i], '=') + 1;
    return value + strspn(value, " \t");
}

int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
    Ini ini;
    load(&ini, file);
    const char *value = lookup(&ini, app, key);
    int result = value == NULL ? def : (int) strtol(value, NULL, 10);
    release(&ini);
    return result;
}

/*
 * Copies the value, or def when the key is absent, into buf, cut to size - 1 characters. With a
 * null app it copies the section names, each ended by '\0', and a last '\0' after them.
 */
int GetPrivateProfileString(const char *app, const char *key, const char *def, char *buf, int size,
                            const char *file)
{
    Ini ini;
    int n = 0;
    load(&ini, file);
    if (app == NULL)
    {
        const char *name;
        for (int i = 0; i < ini.count; i++)
        {
            int len = header(ini.lines[i], &name);
            if (len >= 0 && n + len + 1 < size)
            {
                memcpy(buf + n, name, len);
                n += len;
                buf[n++] = '\0';
            }
        }
    }
    else
    {
        const char *value = lookup(&ini, app, key);
        if (value == NULL)
        {
            value = def == NULL ? "" : def;
        }
        n = (int) strlen(value);
        if (n > size - 1)
        {
            n = size - 1;
        }
        memcpy(buf, value, n);
    }
    buf[n] = '\0';
    release(&ini);
    return n;
}

/* Sets the key, creating the file and the section when missing; a null key deletes the section. */
int WritePrivateProfileString(const char *app, const char *key, const char *str, const char *file)
{
    Ini ini;
    load(&ini, file);
    int start = find_section(&ini, app);
    if (key == NULL)
    {
        if (start >= 0)
        {
            int end = section_end(&ini, start);
            for (int i = start; i < end; i++)
            {
                free(ini.lines[i]);
            }
            memmove(ini.lines + start, ini.lines + end, (ini.count - end) * sizeof(char *));
            ini.count -= end - start;
        }
    }
    else
    {
        char *line = malloc(strlen(key) + strlen(str) + 2);
        int i = find_key(&ini, app, key);
        sprintf(line, "%s=%s", key, str);
        if (i >= 0)
        {
            free(ini.lines[i]);
            ini.lines[i] = line;
        }
        else if (start >= 0)
        {
            insert(&ini, section_end(&ini, start), line);
        }
        else
        {
            char *head = malloc(strlen(app) + 3);
            sprintf(head, "[%s]", app);
            insert(&ini, ini.count, head);
            insert(&ini, ini.count, line);
        }
    }
    FILE *f = fopen(file, "w");
    int written = f != NULL;
    if (written)
    {
        for (int i = 0; i < ini.count; i++)
        {
            fprintf(f, "%s\n", ini.lines[i]);
        }
        fclose(f);
    }
    release(&ini);
    return written;
}
