/*
 * Stand-in for the Windows shlwapi.dll path and URL functions that PathUtils calls
 * (PathCanonicalize, PathRelativePathTo, UrlCombine). It works on
 * Windows-style paths with backslashes, comparing names without regard to case, and on URLs.
 * Strings come as UTF-8, which is how Mono marshals CharSet.Auto on Linux.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_PATH 260
#define MAX_PARTS 128
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define S_OK 0
#define E_INVALIDARG ((int)0x80070057)
#define E_POINTER ((int)0x80004003)

/* Splits a path at its backslashes into a leading root ("C:" or "") and names; the buffer is
   changed in place. */
static int split(char *path, char **parts)
{
    int n = 0;
    char *s = path;
    for (;;) {
        char *e = strchr(s, '\\');
        if (e) *e = 0;
        if (n < MAX_PARTS) parts[n++] = s;
        if (!e) break;
        s = e + 1;
    }
    return n;
}

static int append(char *out, size_t size, const char *s)
{
    if (strlen(out) + strlen(s) + 1 > size) return 0;
    strcat(out, s);
    return 1;
}

/* Removes "." and ".." names; ".." never climbs above the root. */
int PathCanonicalize(char *out, const char *path)
{
    char buf[MAX_PATH * 4], *parts[MAX_PARTS], *keep[MAX_PARTS];
    int n, k = 0, i, trailing;
    if (!out || !path || strlen(path) >= sizeof(buf)) return 0;
    strcpy(buf, path);
    trailing = buf[0] && buf[strlen(buf) - 1] == '\\';
    n = split(buf, parts);
    for (i = 1; i < n; i++) {
        if (!strcmp(parts[i], ".") || !parts[i][0]) continue;
        if (!strcmp(parts[i], "..")) { if (k > 0) k--; continue; }
        keep[k++] = parts[i];
    }
    out[0] = 0;
    if (!append(out, MAX_PATH, parts[0])) return 0;
    if (n > 1) {
        for (i = 0; i < k; i++)
            if (!append(out, MAX_PATH, "\\") || !append(out, MAX_PATH, keep[i])) return 0;
        if ((k == 0 || trailing) && !append(out, MAX_PATH, "\\")) return 0;
    }
    return 1;
}

/* Number of the common leading names of two paths, root included. */
static int common(char **a, int na, char **b, int nb)
{
    int i = 0;
    while (i < na && i < nb && strcasecmp(a[i], b[i]) == 0 && (i == 0 || a[i][0])) i++;
    return i;
}

/* Path from "from" to "to": one ".." for each name of "from" below the common prefix (its last
   name is dropped when it is a file), then the rest of "to". Fails without a common root. */
int PathRelativePathTo(char *out, const char *from, uint32_t attrFrom, const char *to, uint32_t attrTo)
{
    char b1[MAX_PATH * 4], b2[MAX_PATH * 4], *p1[MAX_PARTS], *p2[MAX_PARTS];
    int n1, n2, c, i;
    (void)attrTo;
    if (!out || !from || !to || strlen(from) >= sizeof(b1) || strlen(to) >= sizeof(b2)) return 0;
    strcpy(b1, from);
    strcpy(b2, to);
    n1 = split(b1, p1);
    n2 = split(b2, p2);
    if (n1 > 1 && !p1[n1 - 1][0]) n1--;
    if (!(attrFrom & FILE_ATTRIBUTE_DIRECTORY) && n1 > 1) n1--;
    c = common(p1, n1, p2, n2);
    if (c == 0) return 0;
    out[0] = 0;
    if (c == n1) {
        if (!append(out, MAX_PATH, ".")) return 0;
    } else {
        for (i = c; i < n1; i++)
            if (!append(out, MAX_PATH, i == c ? ".." : "\\..")) return 0;
    }
    for (i = c; i < n2; i++)
        if (p2[i][0] && (!append(out, MAX_PATH, "\\") || !append(out, MAX_PATH, p2[i]))) return 0;
    return 1;
}

/* RFC 3986 reference resolution. Backslashes count as slashes, a DOS path such as "d:\x\"
   becomes "file:///d:/x/", and with URL_UNESCAPE the result's %XX escapes are decoded. */
#define URL_UNESCAPE 0x10000000

static void remove_dots(char *path)
{
    char out[8192];
    const char *in = path;
    out[0] = 0;
    while (*in) {
        if (!strncmp(in, "../", 3)) in += 3;
        else if (!strncmp(in, "./", 2)) in += 2;
        else if (!strncmp(in, "/./", 3)) in += 2;
        else if (!strcmp(in, "/.")) in = "/";
        else if (!strncmp(in, "/../", 4) || !strcmp(in, "/..")) {
            char *slash = strrchr(out, '/');
            if (slash) *slash = 0; else out[0] = 0;
            in = in[3] ? in + 3 : "/";
        }
        else if (!strcmp(in, ".") || !strcmp(in, "..")) break;
        else {
            const char *next = strchr(in + 1, '/');
            size_t len = next ? (size_t)(next - in) : strlen(in);
            strncat(out, in, len);
            in += len;
        }
    }
    strcpy(path, out);
}

static int scheme_length(const char *s)
{
    int i = 0;
    if (!isalpha((unsigned char)s[0])) return 0;
    while (isalnum((unsigned char)s[i]) || s[i] == '+' || s[i] == '-' || s[i] == '.') i++;
    return (s[i] == ':' && i > 1) ? i : 0;
}

static void to_url(const char *in, char *out)
{
    char *p;
    if (isalpha((unsigned char)in[0]) && in[1] == ':' && (in[2] == '\\' || in[2] == '/'))
        strcpy(out, "file:///");
    else
        out[0] = 0;
    strcat(out, in);
    if (strncmp(out, "file:", 5) == 0 || !scheme_length(out))
        for (p = out; *p; p++) if (*p == '\\') *p = '/';
}

int UrlCombine(const char *base, const char *relative, char *out, uint32_t *pcch, uint32_t flags)
{
    char b[4096], r[4096], res[8192], path[8192];
    const char *bpath, *rest;
    int sl;
    size_t len;
    if (!base || !relative || !pcch || strlen(base) > 2000 || strlen(relative) > 2000) return E_INVALIDARG;
    to_url(base, b);
    to_url(relative, r);
    if (scheme_length(r)) {
        strcpy(res, r);
    } else {
        sl = scheme_length(b);
        bpath = b + (sl ? sl + 1 : 0);
        if (bpath[0] == '/' && bpath[1] == '/') {
            const char *end = strchr(bpath + 2, '/');
            bpath = end ? end : bpath + strlen(bpath);
        }
        len = (size_t)(bpath - b);
        memcpy(res, b, len);
        res[len] = 0;
        if (r[0] == '/' && r[1] == '/') {
            res[sl ? sl + 1 : 0] = 0;
            strcat(res, r);
        } else {
            if (r[0] == '/') {
                strcpy(path, r);
            } else if (!r[0]) {
                strcpy(path, bpath);
            } else {
                const char *slash = strrchr(bpath, '/');
                len = slash ? (size_t)(slash - bpath + 1) : 0;
                memcpy(path, bpath, len);
                path[len] = 0;
                strcat(path, r);
            }
            rest = strpbrk(path, "?#");
            if (rest) {
                char tail[4096];
                strcpy(tail, rest);
                path[rest - path] = 0;
                remove_dots(path);
                strcat(path, tail);
            } else {
                remove_dots(path);
            }
            strcat(res, path);
        }
    }
    if (flags & URL_UNESCAPE) {
        char *s = res, *d = res;
        while (*s) {
            if (s[0] == '%' && isxdigit((unsigned char)s[1]) && isxdigit((unsigned char)s[2])) {
                char hex[3] = { s[1], s[2], 0 };
                *d++ = (char)strtol(hex, NULL, 16);
                s += 3;
            } else {
                *d++ = *s++;
            }
        }
        *d = 0;
    }
    len = strlen(res);
    if (!out || len + 1 > *pcch) {
        *pcch = (uint32_t)len + 1;
        return E_POINTER;
    }
    strcpy(out, res);
    *pcch = (uint32_t)len;
    return S_OK;
}
