/*
 * Stand-in for the Windows print spooler (winspool.drv), for running the program under Mono.
 *
 * It exports the spooler entry points the program P/Invokes (ANSI names, here UTF-8):
 *   OpenPrinterA, ClosePrinter, StartDocPrinterA, EndDocPrinter, StartPagePrinter,
 *   EndPagePrinter, WritePrinter, SetDefaultPrinter, and GetDefaultPrinterA, which the report
 *   engine's stand-in reads.
 *
 * Where the bytes go: every document is kept in memory from StartDocPrinter to EndDocPrinter
 * and then APPENDED, in one write under an exclusive lock, to ONE FILE PER PRINTER:
 *     $POS_SPOOL_DIR/<printer name>        (default folder: ./spool, from the current directory)
 * The folder is created when missing. In the printer name '/' and '\' become '_' (so the
 * share name "\\host\queue" gives "__host_queue"), and the names "", "." and ".." are refused.
 * So a test reads what reached a printer from that file, documents one after the other, with
 * the bytes exactly as written (RAW; no header or separator is added).
 *
 * Any non-empty printer name opens (there is no printer list here). ClosePrinter ends a
 * document that is still open. Failures return FALSE and set errno to the Windows error code
 * (ERROR_INVALID_HANDLE, ERROR_INVALID_PRINTER_NAME, ...), which Mono hands to
 * Marshal.GetLastWin32Error for SetLastError=true declarations.
 * SetDefaultPrinter records the name in this process; GetDefaultPrinter returns it (or fails
 * with ERROR_FILE_NOT_FOUND when none was set). It also sets LPDEST to it (unsets it for an
 * empty name), which CUPS takes as the default destination, so what the process prints
 * afterwards through CUPS (Mono's PrintDocument) goes to that printer, as on Windows; other
 * processes keep CUPS's default.
 *
 * Build: gcc -shared -fPIC -O2 -o libwinspool.so winspool.c
 */
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;
typedef uint32_t DWORD;

#define ERROR_FILE_NOT_FOUND        2
#define ERROR_ACCESS_DENIED         5
#define ERROR_INVALID_HANDLE        6
#define ERROR_NOT_ENOUGH_MEMORY     8
#define ERROR_WRITE_FAULT           29
#define ERROR_INVALID_PARAMETER     87
#define ERROR_INSUFFICIENT_BUFFER   122
#define ERROR_INVALID_LEVEL         124
#define ERROR_INVALID_PRINTER_NAME  1801
#define ERROR_SPL_NO_STARTDOC       3003

typedef struct { char *pDocName; char *pOutputFile; char *pDataType; } DOC_INFO_1A;

#define HANDLE_MAGIC 0x57535031u /* "WSP1" */

typedef struct {
    uint32_t magic;
    char *printer;      /* name as given */
    int in_doc;
    int in_page;
    unsigned char *buf; /* bytes of the open document */
    size_t len, cap;
} printer_t;

static DWORD job_counter = 0;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char *default_printer = NULL;

static BOOL fail(int code) { errno = code; return 0; }

/* Open handles, so that a stale or made-up handle is refused without being read. */
static printer_t **handles = NULL;
static size_t n_handles = 0, cap_handles = 0;

static int add_handle(printer_t *p)
{
    pthread_mutex_lock(&lock);
    if (n_handles == cap_handles) {
        size_t cap = cap_handles ? cap_handles * 2 : 16;
        printer_t **h = realloc(handles, cap * sizeof *h);
        if (!h) { pthread_mutex_unlock(&lock); return 0; }
        handles = h; cap_handles = cap;
    }
    handles[n_handles++] = p;
    pthread_mutex_unlock(&lock);
    return 1;
}

static void remove_handle(printer_t *p)
{
    pthread_mutex_lock(&lock);
    for (size_t i = 0; i < n_handles; i++)
        if (handles[i] == p) { handles[i] = handles[--n_handles]; break; }
    pthread_mutex_unlock(&lock);
}

static printer_t *get(void *h)
{
    printer_t *found = NULL;
    if (h == NULL) return NULL;
    pthread_mutex_lock(&lock);
    for (size_t i = 0; i < n_handles; i++)
        if (handles[i] == h) { found = handles[i]; break; }
    pthread_mutex_unlock(&lock);
    if (found && found->magic != HANDLE_MAGIC) return NULL;
    return found;
}

static const char *spool_dir(void)
{
    const char *d = getenv("POS_SPOOL_DIR");
    return (d && *d) ? d : "spool";
}

/* mkdir -p */
static int make_dirs(const char *path)
{
    char *tmp = strdup(path);
    if (!tmp) return -1;
    for (char *s = tmp + 1; *s; s++) {
        if (*s == '/') { *s = 0; mkdir(tmp, 0777); *s = '/'; }
    }
    int r = mkdir(tmp, 0777);
    free(tmp);
    return (r == 0 || errno == EEXIST) ? 0 : -1;
}

/* Spool file of a printer: <dir>/<name with / and \ replaced by _>. */
static char *spool_path(const char *printer)
{
    const char *dir = spool_dir();
    size_t n = strlen(dir) + strlen(printer) + 2;
    char *path = malloc(n);
    if (!path) return NULL;
    strcpy(path, dir);
    strcat(path, "/");
    char *s = path + strlen(path);
    strcat(path, printer);
    for (; *s; s++) if (*s == '/' || *s == '\\') *s = '_';
    return path;
}

static int write_all(int fd, const unsigned char *b, size_t n)
{
    while (n > 0) {
        ssize_t w = write(fd, b, n);
        if (w < 0) { if (errno == EINTR) continue; return -1; }
        b += w; n -= (size_t)w;
    }
    return 0;
}

static void end_doc_reset(printer_t *p)
{
    free(p->buf); p->buf = NULL; p->len = p->cap = 0;
    p->in_doc = 0; p->in_page = 0;
}

/* Writes the finished document. Returns 1 on success. */
static int flush_doc(printer_t *p)
{
    int fd, ok = 0;
    if (make_dirs(spool_dir()) != 0) return 0;
    char *path = spool_path(p->printer);
    if (!path) return 0;
    fd = open(path, O_WRONLY | O_CREAT | O_APPEND, 0666);
    free(path);
    if (fd < 0) return 0;
    flock(fd, LOCK_EX);
    ok = write_all(fd, p->buf, p->len) == 0;
    flock(fd, LOCK_UN);
    close(fd);
    return ok;
}

static BOOL open_printer(const char *name, void **phPrinter)
{
    if (phPrinter == NULL) return fail(ERROR_INVALID_PARAMETER);
    *phPrinter = NULL;
    if (name == NULL || *name == 0 || strcmp(name, ".") == 0 || strcmp(name, "..") == 0)
        return fail(ERROR_INVALID_PRINTER_NAME);
    printer_t *p = calloc(1, sizeof *p);
    if (!p) return fail(ERROR_NOT_ENOUGH_MEMORY);
    p->printer = strdup(name);
    if (!p->printer) { free(p); return fail(ERROR_NOT_ENOUGH_MEMORY); }
    p->magic = HANDLE_MAGIC;
    if (!add_handle(p)) { free(p->printer); free(p); return fail(ERROR_NOT_ENOUGH_MEMORY); }
    *phPrinter = p;
    return 1;
}

EXPORT BOOL OpenPrinterA(const char *pPrinterName, void **phPrinter, void *pDefault)
{
    (void)pDefault;
    return open_printer(pPrinterName, phPrinter);
}

EXPORT BOOL EndDocPrinter(void *hPrinter)
{
    printer_t *p = get(hPrinter);
    if (!p) return fail(ERROR_INVALID_HANDLE);
    if (!p->in_doc) return fail(ERROR_SPL_NO_STARTDOC);
    int ok = flush_doc(p);
    end_doc_reset(p);
    return ok ? 1 : fail(ERROR_WRITE_FAULT);
}

EXPORT BOOL ClosePrinter(void *hPrinter)
{
    printer_t *p = get(hPrinter);
    if (!p) return fail(ERROR_INVALID_HANDLE);
    if (p->in_doc) EndDocPrinter(p);
    remove_handle(p);
    p->magic = 0;
    free(p->printer);
    free(p);
    return 1;
}

static DWORD start_doc(printer_t *p, DWORD level)
{
    if (level != 1) return fail(ERROR_INVALID_LEVEL);
    if (p->in_doc) return fail(ERROR_INVALID_PARAMETER);
    p->len = 0;
    p->in_doc = 1;
    p->in_page = 0;
    pthread_mutex_lock(&lock);
    DWORD job = ++job_counter;
    if (job == 0) job = ++job_counter;
    pthread_mutex_unlock(&lock);
    return job;
}

/* Returns the job id (non-zero) on success, 0 on failure, as the spooler does. */
EXPORT DWORD StartDocPrinterA(void *hPrinter, DWORD Level, DOC_INFO_1A *pDocInfo)
{
    printer_t *p = get(hPrinter);
    if (!p) return fail(ERROR_INVALID_HANDLE);
    if (pDocInfo == NULL) return fail(ERROR_INVALID_PARAMETER);
    return start_doc(p, Level);
}

EXPORT BOOL StartPagePrinter(void *hPrinter)
{
    printer_t *p = get(hPrinter);
    if (!p) return fail(ERROR_INVALID_HANDLE);
    if (!p->in_doc) return fail(ERROR_SPL_NO_STARTDOC);
    p->in_page = 1;
    return 1;
}

EXPORT BOOL EndPagePrinter(void *hPrinter)
{
    printer_t *p = get(hPrinter);
    if (!p) return fail(ERROR_INVALID_HANDLE);
    if (!p->in_doc) return fail(ERROR_SPL_NO_STARTDOC);
    p->in_page = 0;
    return 1;
}

EXPORT BOOL WritePrinter(void *hPrinter, const void *pBuf, DWORD cbBuf, DWORD *pcWritten)
{
    if (pcWritten) *pcWritten = 0;
    printer_t *p = get(hPrinter);
    if (!p) return fail(ERROR_INVALID_HANDLE);
    if (!p->in_doc) return fail(ERROR_SPL_NO_STARTDOC);
    if (cbBuf > 0 && pBuf == NULL) return fail(ERROR_INVALID_PARAMETER);
    if (p->len + cbBuf > p->cap) {
        size_t cap = p->cap ? p->cap : 4096;
        while (cap < p->len + cbBuf) cap *= 2;
        unsigned char *b = realloc(p->buf, cap);
        if (!b) return fail(ERROR_NOT_ENOUGH_MEMORY);
        p->buf = b; p->cap = cap;
    }
    if (cbBuf) memcpy(p->buf + p->len, pBuf, cbBuf);
    p->len += cbBuf;
    if (pcWritten) *pcWritten = cbBuf;
    return 1;
}

static BOOL set_default(char *name_owned)
{
    pthread_mutex_lock(&lock);
    free(default_printer);
    default_printer = (name_owned && *name_owned) ? name_owned : NULL;
    if (default_printer == NULL) free(name_owned);
    pthread_mutex_unlock(&lock);
    return 1;
}

EXPORT BOOL SetDefaultPrinter(const char *pszPrinter)
{
    if (pszPrinter && *pszPrinter) setenv("LPDEST", pszPrinter, 1); else unsetenv("LPDEST");
    return set_default(pszPrinter ? strdup(pszPrinter) : NULL);
}

/* pcchBuffer: in = buffer size in chars, out = chars needed/written including the NUL. */
EXPORT BOOL GetDefaultPrinterA(char *pszBuffer, DWORD *pcchBuffer)
{
    if (pcchBuffer == NULL) return fail(ERROR_INVALID_PARAMETER);
    pthread_mutex_lock(&lock);
    if (default_printer == NULL) { pthread_mutex_unlock(&lock); return fail(ERROR_FILE_NOT_FOUND); }
    DWORD need = (DWORD)strlen(default_printer) + 1;
    if (pszBuffer == NULL || *pcchBuffer < need) {
        *pcchBuffer = need;
        pthread_mutex_unlock(&lock);
        return fail(ERROR_INSUFFICIENT_BUFFER);
    }
    memcpy(pszBuffer, default_printer, need);
    *pcchBuffer = need;
    pthread_mutex_unlock(&lock);
    return 1;
}

