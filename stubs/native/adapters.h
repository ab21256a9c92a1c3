/* Stand-in helper: parses the shared FTDI adapter list (FTDI_ADAPTERS or ./adapters.txt)
 * that replaces the USB adapters FTDI's FTD2XX.dll would enumerate.
 * Line format: serial TAB description TAB port path TAB manufacturer TAB user area hex. */
#ifndef ADAPTERS_H
#define ADAPTERS_H

#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_ADAPTERS 16
#define FIELD_LEN 128
#define UA_MAX 64

struct adapter {
    char serial[FIELD_LEN], description[FIELD_LEN], port[FIELD_LEN], manufacturer[FIELD_LEN];
    unsigned char ua[UA_MAX];
    unsigned ua_len;
};

static int hexval(int c)
{
    if (c >= '0' && c <= '9') return c - '0';
    if (c >= 'a' && c <= 'f') return c - 'a' + 10;
    if (c >= 'A' && c <= 'F') return c - 'A' + 10;
    return -1;
}

static void copy_field(char *dst, const char *src)
{
    strncpy(dst, src ? src : "", FIELD_LEN - 1);
    dst[FIELD_LEN - 1] = 0;
}

/* Reads the list into a[]; returns the number of adapters (0 if the file is missing). */
static int load_adapters(struct adapter *a, int max)
{
    const char *path = getenv("FTDI_ADAPTERS");
    FILE *f = fopen(path && *path ? path : "adapters.txt", "r");
    char line[1024];
    int n = 0;
    if (!f) return 0;
    while (n < max && fgets(line, sizeof line, f)) {
        char *field[5] = {0}, *p = line;
        int i;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#' || line[strspn(line, " \t")] == 0) continue;
        for (i = 0; i < 5 && p; i++) {
            field[i] = p;
            p = strchr(p, '\t');
            if (p) *p++ = 0;
        }
        memset(&a[n], 0, sizeof a[n]);
        copy_field(a[n].serial, field[0]);
        copy_field(a[n].description, field[1]);
        copy_field(a[n].port, field[2]);
        copy_field(a[n].manufacturer, field[3]);
        for (p = field[4]; p && a[n].ua_len < UA_MAX && hexval(p[0]) >= 0 && hexval(p[1]) >= 0; p += 2)
            a[n].ua[a[n].ua_len++] = (unsigned char)(hexval(p[0]) * 16 + hexval(p[1]));
        n++;
    }
    fclose(f);
    return n;
}

#endif
