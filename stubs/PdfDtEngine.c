/*
 * Stand-in for PdfDtEngine.dll, the PDF compression and OCR engine, with the entry points that
 * PdfDtEngine calls. It counts pages (the page objects of a PDF, 1 for an image), writes
 * the output as the inputs one after another (no real compression), reports progress through the
 * caller's callbacks, and answers the protection checks with a refusal. Strings come as UTF-16
 * (CharSet.Unicode), with Windows paths taken as paths of this system; error codes are those of
 * PdfDtEngineError.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_OK 0
#define ERROR_READ_FILE -20
#define ERROR_WRITE_FILE -21
#define ERROR_FILE_IN_INPUT_LIST -2223
#define PASSWORD_CONDITION_FAILED -500
#define LICENSE_NOT_LICENSED 2
/* A callback asked to stop: the run ends early without an error of its own. */
#define STOPPED_BY_CALLER 1

enum { STEP_OTHER, STEP_READ, STEP_COMPRESS, STEP_OCR, STEP_WRITE };

typedef struct {
    uint32_t quality;
    int32_t profile;
    int32_t compatibility;
    uint32_t ocr;
    uint32_t ocrLanguage;
} CompressionOptions;

typedef int (*GeneralProgress)(int32_t step, int32_t totalSteps, uint32_t task);
typedef int (*FileProgress)(int32_t fileIndex, int32_t step, int32_t totalSteps, uint32_t task);
typedef int (*FileCompletion)(int32_t fileIndex, int32_t errorCode);
typedef int (*Logger)(int32_t logLevel, const uint16_t *text);

/* UTF-16 to a newly allocated UTF-8 string; the backslashes of a Windows path become slashes. */
static char *utf8(const uint16_t *w)
{
    size_t n = 0, i = 0;
    char *s, *p;
    if (!w) return NULL;
    while (w[n]) n++;
    s = p = malloc(n * 3 + 1);
    for (; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | c >> 6); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | c >> 12); *p++ = (char)(0x80 | (c >> 6 & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xF0 | c >> 18); *p++ = (char)(0x80 | (c >> 12 & 0x3F)); *p++ = (char)(0x80 | (c >> 6 & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    for (p = s; *p; p++)
        if (*p == '\\') *p = '/';
    return s;
}

static void log_text(Logger logger, int32_t level, const char *text)
{
    uint16_t w[256];
    size_t i;
    if (!logger) return;
    for (i = 0; text[i] && i < 255; i++) w[i] = (unsigned char)text[i];
    w[i] = 0;
    logger(level, w);
}

static char *read_all(const char *path, long *size)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    char *data;
    if (!f) return NULL;
    if (fseek(f, 0, SEEK_END) != 0 || (*size = ftell(f)) < 0) { fclose(f); return NULL; }
    rewind(f);
    data = malloc((size_t)*size + 1);
    if (fread(data, 1, (size_t)*size, f) != (size_t)*size) { free(data); fclose(f); return NULL; }
    fclose(f);
    data[*size] = 0;
    return data;
}

static int is_pdf(const char *path)
{
    size_t n = strlen(path);
    return n >= 4 && strcasecmp(path + n - 4, ".pdf") == 0;
}

/* Objects of "/Type /Page" (not "/Pages"). */
static uint32_t count_pages(const char *data, long size)
{
    uint32_t pages = 0;
    long i;
    for (i = 0; i + 5 <= size; i++) {
        long j;
        if (memcmp(data + i, "/Type", 5) != 0) continue;
        j = i + 5;
        while (j < size && (data[j] == ' ' || data[j] == '\r' || data[j] == '\n' || data[j] == '\t')) j++;
        if (j + 5 <= size && memcmp(data + j, "/Page", 5) == 0 && (j + 5 == size || data[j + 5] != 's'))
            pages++;
    }
    return pages;
}

int PDFDT_CheckFile(const uint16_t *filename, uint32_t *pages)
{
    char *path = utf8(filename);
    long size;
    char *data = read_all(path, &size);
    int result = data ? ERROR_OK : ERROR_READ_FILE;
    *pages = data ? (is_pdf(path) ? count_pages(data, size) : 1) : 0;
    free(path);
    free(data);
    return result;
}

int PDFDT_CompressFiles(const uint16_t **inputFiles, uint32_t count, const uint16_t *outputFile,
                        CompressionOptions *options, GeneralProgress general, FileProgress progress,
                        FileCompletion completion)
{
    char *output = utf8(outputFile);
    FILE *out;
    int result = ERROR_OK;
    uint32_t i;
    (void)options;
    if (count == 0) { free(output); return ERROR_READ_FILE; }
    for (i = 0; i < count; i++) {
        char *input = utf8(inputFiles[i]);
        int same = input && output && strcmp(input, output) == 0;
        free(input);
        if (same) { free(output); return ERROR_FILE_IN_INPUT_LIST; }
    }
    out = output ? fopen(output, "wb") : NULL;
    free(output);
    if (!out) return ERROR_WRITE_FILE;
    for (i = 0; i < count && result == ERROR_OK; i++) {
        char *input = utf8(inputFiles[i]);
        long size;
        char *data = read_all(input, &size);
        free(input);
        if (progress && !progress((int32_t)i, 1, 3, STEP_READ)) { free(data); result = STOPPED_BY_CALLER; break; }
        if (!data) {
            result = ERROR_READ_FILE;
            if (completion) completion((int32_t)i, result);
            break;
        }
        if (progress && !progress((int32_t)i, 2, 3, STEP_COMPRESS)) { free(data); result = STOPPED_BY_CALLER; break; }
        if (fwrite(data, 1, (size_t)size, out) != (size_t)size) result = ERROR_WRITE_FILE;
        free(data);
        if (result == ERROR_OK && progress && !progress((int32_t)i, 3, 3, STEP_WRITE)) result = STOPPED_BY_CALLER;
        if (result != STOPPED_BY_CALLER && completion && !completion((int32_t)i, result)) result = STOPPED_BY_CALLER;
        if (result == ERROR_OK && general && !general((int32_t)i + 1, (int32_t)count, STEP_OTHER)) result = STOPPED_BY_CALLER;
    }
    if (fclose(out) != 0 && result == ERROR_OK) result = ERROR_WRITE_FILE;
    return result;
}

int PDFDT_CheckEncryptedPassword(const uint16_t *password, Logger logger)
{
    (void)password;
    log_text(logger, 1, "PdfDtEngine stand-in: passwords are not checked here, the condition fails.");
    return PASSWORD_CONDITION_FAILED;
}

int PDFDT_GetLicenseStatus(void)
{
    return LICENSE_NOT_LICENSED;
}

int PDFDT_SetLicense(uint32_t key1, uint32_t key2)
{
    (void)key1;
    (void)key2;
    return LICENSE_NOT_LICENSED;
}
