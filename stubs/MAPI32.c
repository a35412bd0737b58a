/*
 * Stand-in for the mail client behind Simple MAPI (MAPI32.DLL). MAPISendMail writes each message
 * with its recipients, subject, body and attachments as a MIME mail file (.eml) into the outbox
 * folder named by the environment variable MAPI_OUTBOX. It returns 0 when the mail is written,
 * MAPI_E_ATTACHMENT_NOT_FOUND when an attachment can't be read, MAPI_E_LOGIN_FAILURE when no
 * outbox is named and MAPI_E_FAILURE when the mail file can't be written.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_LOGIN_FAILURE 3
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define BOUNDARY "=_mapi_part_boundary"

typedef struct {
    uint32_t ulReserved;
    uint32_t ulRecipClass;
    char *lpszName;
    char *lpszAddress;
    uint32_t ulEIDSize;
    void *lpEntryID;
} MapiRecipDesc;

typedef struct {
    uint32_t ulReserved;
    uint32_t flFlags;
    uint32_t nPosition;
    char *lpszPathName;
    char *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct {
    uint32_t ulReserved;
    char *lpszSubject;
    char *lpszNoteText;
    char *lpszMessageType;
    char *lpszDateReceived;
    char *lpszConversationID;
    uint32_t flFlags;
    MapiRecipDesc *lpOriginator;
    uint32_t nRecipCount;
    MapiRecipDesc *lpRecips;
    uint32_t nFileCount;
    MapiFileDesc *lpFiles;
} MapiMessage;

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/'), *back = strrchr(path, '\\');
    if (back > slash) slash = back;
    return slash ? slash + 1 : path;
}

static void base64(FILE *out, const unsigned char *data, size_t size)
{
    static const char digits[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    size_t i;
    for (i = 0; i < size; i += 3) {
        uint32_t v = (uint32_t)data[i] << 16 | (i + 1 < size ? (uint32_t)data[i + 1] << 8 : 0) | (i + 2 < size ? data[i + 2] : 0);
        fputc(digits[v >> 18 & 63], out);
        fputc(digits[v >> 12 & 63], out);
        fputc(i + 1 < size ? digits[v >> 6 & 63] : '=', out);
        fputc(i + 2 < size ? digits[v & 63] : '=', out);
        if ((i / 3 + 1) % 19 == 0 || i + 3 >= size) fputc('\n', out);
    }
}

/* Reads a file whose Windows path is taken as a path of this system. */
static unsigned char *read_all(const char *path, size_t *size)
{
    char unix_path[4096], *p;
    FILE *f;
    unsigned char *data;
    long n;
    if (!path || strlen(path) >= sizeof unix_path) return NULL;
    strcpy(unix_path, path);
    for (p = unix_path; *p; p++)
        if (*p == '\\') *p = '/';
    f = fopen(unix_path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    rewind(f);
    data = malloc(n > 0 ? (size_t)n : 1);
    *size = fread(data, 1, (size_t)(n > 0 ? n : 0), f);
    fclose(f);
    return data;
}

uint32_t MAPISendMail(uintptr_t session, uintptr_t uiParam, MapiMessage *message, uint32_t flags, uint32_t reserved)
{
    const char *outbox = getenv("MAPI_OUTBOX");
    static int counter;
    char path[4096];
    unsigned char **contents;
    size_t *sizes;
    uint32_t i, result = SUCCESS_SUCCESS;
    FILE *out;
    (void)session; (void)uiParam; (void)flags; (void)reserved;
    if (!outbox || !*outbox) return MAPI_E_LOGIN_FAILURE;
    if (!message) return MAPI_E_FAILURE;

    contents = calloc(message->nFileCount + 1, sizeof *contents);
    sizes = calloc(message->nFileCount + 1, sizeof *sizes);
    for (i = 0; i < message->nFileCount && result == SUCCESS_SUCCESS; i++)
        if (!(contents[i] = read_all(message->lpFiles[i].lpszPathName, &sizes[i])))
            result = MAPI_E_ATTACHMENT_NOT_FOUND;

    if (result == SUCCESS_SUCCESS) {
        if (mkdir(outbox, 0755) != 0 && errno != EEXIST) result = MAPI_E_FAILURE;
        snprintf(path, sizeof path, "%s/mail-%ld-%d-%d.eml", outbox, (long)time(NULL), (int)getpid(), ++counter);
        out = result == SUCCESS_SUCCESS ? fopen(path, "wb") : NULL;
        if (!out) {
            result = MAPI_E_FAILURE;
        } else {
            for (i = 0; i < message->nRecipCount; i++) {
                MapiRecipDesc *r = &message->lpRecips[i];
                fprintf(out, "To: %s <%s>\n", r->lpszName ? r->lpszName : "", r->lpszAddress ? r->lpszAddress : "");
            }
            fprintf(out, "Subject: %s\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"" BOUNDARY "\"\n\n",
                    message->lpszSubject ? message->lpszSubject : "");
            fprintf(out, "--" BOUNDARY "\nContent-Type: text/plain; charset=utf-8\n\n%s\n",
                    message->lpszNoteText ? message->lpszNoteText : "");
            for (i = 0; i < message->nFileCount; i++) {
                const char *name = message->lpFiles[i].lpszFileName ? message->lpFiles[i].lpszFileName
                                                                    : base_name(message->lpFiles[i].lpszPathName);
                fprintf(out, "--" BOUNDARY "\nContent-Type: application/octet-stream; name=\"%s\"\n"
                             "Content-Disposition: attachment; filename=\"%s\"\nContent-Transfer-Encoding: base64\n\n", name, name);
                base64(out, contents[i], sizes[i]);
            }
            fprintf(out, "--" BOUNDARY "--\n");
            if (fclose(out) != 0) result = MAPI_E_FAILURE;
        }
    }
    for (i = 0; i < message->nFileCount; i++) free(contents[i]);
    free(contents);
    free(sizes);
    return result;
}
