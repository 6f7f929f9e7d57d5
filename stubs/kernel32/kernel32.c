/* Stand-in for the Windows kernel32 entries that src/EldeRia/INIDatei.cs calls, built into
   libkernel32.so, which Mono loads beside Security.dll for [DllImport("kernel32")]:
   - the profile functions of INIDatei: GetPrivateProfileStringA/W, WritePrivateProfileStringA/W (its
     DeletePrivateProfileSection is WritePrivateProfileStringA with NULL key and value);
   - the mutex, file mapping and handle functions of Win32Mutex and Win32Cache: CreateMutexA,
     WaitForSingleObject, ReleaseMutex, CreateFileMappingA, OpenFileMappingA, MapViewOfFile,
     UnmapViewOfFile, CloseHandle, and FormatMessage for the messages of the error codes set here.
   The A entries take UTF-8 (as Mono passes CharSet.Ansi strings), the W entries UTF-16 as Windows'
   do; they convert to and from UTF-8 and run the A code, with sizes and lengths in UTF-16 units. An INI file
   without the UTF-16LE mark FF FE is in the ANSI code page, Windows-1252, as Windows keeps it: its text
   is converted to UTF-8 on reading and back on writing (glibc iconv). Errors are
   left in errno as Windows codes: Mono hands errno to Marshal.GetLastWin32Error(). */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <iconv.h>
#include <limits.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_GEN_FAILURE 31
#define ERROR_INVALID_PARAMETER 87
#define ERROR_ALREADY_EXISTS 183
#define ERROR_FILENAME_EXCED_RANGE 206
#define ERROR_NOT_OWNER 288

static int win_error(int e)
{
    switch (e) {
    case ENOENT: return ERROR_FILE_NOT_FOUND;
    case EACCES: case EPERM: case EROFS: return ERROR_ACCESS_DENIED;
    case ENOMEM: return ERROR_NOT_ENOUGH_MEMORY;
    case EINVAL: return ERROR_INVALID_PARAMETER;
    case ENAMETOOLONG: return ERROR_FILENAME_EXCED_RANGE;
    default: return ERROR_GEN_FAILURE;
    }
}

static int fail(int code)
{
    errno = code;
    return 0;
}

/* ---- Profile functions ---- */

/* The file as UTF-8, converted from UTF-16LE (BOM FF FE) or from Windows-1252. */
struct text { char *p; size_t n; int utf16; };

/* Where a section and a key stand in the text (byte offsets). */
struct spot {
    int has_sec, has_key;
    size_t sec, sec_end;       /* header line start; start of the next header or end of text */
    size_t ins;                /* after the last non-blank line of the section */
    size_t key, key_end;       /* key line start and end (without its line break) */
    size_t key_next;           /* start of the line after the key */
    size_t name, name_n, val, val_n;
};

static pthread_mutex_t profile_lock = PTHREAD_MUTEX_INITIALIZER;

static void trim(const char *p, size_t *a, size_t *b)
{
    while (*a < *b && (p[*a] == ' ' || p[*a] == '\t'))
        (*a)++;
    while (*b > *a && (p[*b - 1] == ' ' || p[*b - 1] == '\t' || p[*b - 1] == '\r'))
        (*b)--;
}

/* Compares p[a..b) with the name s, both trimmed, ignoring case. */
static int same(const char *p, size_t a, size_t b, const char *s)
{
    size_t sa = 0, sb = strlen(s);
    trim(s, &sa, &sb);
    return b - a == sb - sa && strncasecmp(p + a, s + sa, sb - sa) == 0;
}

static char *utf8_of_utf16(const unsigned char *s, size_t n, size_t *out_n)
{
    char *o = malloc(n / 2 * 3 + 1), *q = o;
    for (size_t i = 0; o && i + 1 < n; i += 2) {
        unsigned c = s[i] | s[i + 1] << 8;
        if (c >= 0xD800 && c < 0xDC00 && i + 3 < n) {
            unsigned d = s[i + 2] | s[i + 3] << 8;
            if (d >= 0xDC00 && d < 0xE000) {
                c = 0x10000 + ((c - 0xD800) << 10) + (d - 0xDC00);
                i += 2;
            }
        }
        if (c < 0x80) {
            *q++ = c;
        } else if (c < 0x800) {
            *q++ = 0xC0 | c >> 6;
            *q++ = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            *q++ = 0xE0 | c >> 12;
            *q++ = 0x80 | (c >> 6 & 0x3F);
            *q++ = 0x80 | (c & 0x3F);
        } else {
            *q++ = 0xF0 | c >> 18;
            *q++ = 0x80 | (c >> 12 & 0x3F);
            *q++ = 0x80 | (c >> 6 & 0x3F);
            *q++ = 0x80 | (c & 0x3F);
        }
    }
    *out_n = q - o;
    return o;
}

/* UTF-8 to UTF-16LE behind the BOM; a byte that starts no UTF-8 sequence is taken as Latin-1. */
static unsigned char *utf16_of_utf8(const char *p, size_t n, size_t *out_n)
{
    const unsigned char *s = (const unsigned char *)p;
    unsigned char *o = malloc(2 * n + 2), *q = o;
    if (!o)
        return NULL;
    *q++ = 0xFF;
    *q++ = 0xFE;
    for (size_t i = 0; i < n; i++) {
        unsigned c = s[i];
        if (c >= 0xF0 && i + 3 < n) {
            c = (c & 7) << 18 | (s[i + 1] & 0x3F) << 12 | (s[i + 2] & 0x3F) << 6 | (s[i + 3] & 0x3F);
            i += 3;
        } else if (c >= 0xE0 && i + 2 < n) {
            c = (c & 0xF) << 12 | (s[i + 1] & 0x3F) << 6 | (s[i + 2] & 0x3F);
            i += 2;
        } else if (c >= 0xC0 && i + 1 < n) {
            c = (c & 0x1F) << 6 | (s[i + 1] & 0x3F);
            i += 1;
        }
        if (c >= 0x10000) {
            c -= 0x10000;
            unsigned hi = 0xD800 + (c >> 10);
            *q++ = hi & 0xFF;
            *q++ = hi >> 8;
            c = 0xDC00 + (c & 0x3FF);
        }
        *q++ = c & 0xFF;
        *q++ = c >> 8;
    }
    *out_n = q - o;
    return o;
}

/* n bytes of p from one code set to another; NULL with errno set when that fails. */
static char *recode(const char *to, const char *from, char *p, size_t n, size_t *out_n)
{
    iconv_t cd = iconv_open(to, from);
    size_t left = n * 3 + 1;
    char *o, *q;
    if (cd == (iconv_t)-1)
        return NULL;
    o = q = malloc(left);
    if (o && iconv(cd, &p, &n, &q, &left) == (size_t)-1) {
        int e = errno;
        free(o);
        o = NULL;
        errno = e;
    }
    iconv_close(cd);
    *out_n = o ? (size_t)(q - o) : 0;
    return o;
}

/* Windows paths use backslashes. */
static char *unix_path(const char *file)
{
    char *path = strdup(file);
    for (char *c = path; c && *c; c++)
        if (*c == '\\')
            *c = '/';
    return path;
}

/* Reads the file; a missing file is an empty text and returns ENOENT. Returns 0 or an errno. */
static int load(const char *path, struct text *t)
{
    FILE *f = fopen(path, "rb");
    char *u;
    long n;
    t->p = NULL;
    t->n = 0;
    t->utf16 = 0;
    if (!f)
        return errno;
    if (fseek(f, 0, SEEK_END) != 0 || (n = ftell(f)) < 0 || fseek(f, 0, SEEK_SET) != 0) {
        fclose(f);
        return EIO;
    }
    t->p = malloc(n + 1);
    if (!t->p || fread(t->p, 1, n, f) != (size_t)n) {
        fclose(f);
        return EIO;
    }
    fclose(f);
    t->utf16 = n >= 2 && (unsigned char)t->p[0] == 0xFF && (unsigned char)t->p[1] == 0xFE;
    u = t->utf16 ? utf8_of_utf16((unsigned char *)t->p + 2, n - 2, &t->n)
                 : recode("UTF-8", "WINDOWS-1252", t->p, n, &t->n);
    free(t->p);
    t->p = u;
    return u ? 0 : errno;
}

static void find(const struct text *t, const char *sec, const char *key, struct spot *s)
{
    const char *p = t->p;
    size_t pos = 0;
    memset(s, 0, sizeof *s);
    while (pos < t->n) {
        const char *nl = memchr(p + pos, '\n', t->n - pos);
        size_t end = nl ? (size_t)(nl - p) : t->n, next = nl ? end + 1 : t->n, a = pos, b = end;
        trim(p, &a, &b);
        if (a < b && p[a] == '[') {
            const char *close = memchr(p + a, ']', b - a);
            size_t na = a + 1, nb = close ? (size_t)(close - p) : b;
            if (s->has_sec)
                return;
            trim(p, &na, &nb);
            if (same(p, na, nb, sec)) {
                s->has_sec = 1;
                s->sec = pos;
                s->ins = next;
            }
        } else if (s->has_sec) {
            const char *eq = memchr(p + a, '=', b - a);
            if (a < b)
                s->ins = next;
            if (eq && key && !s->has_key) {
                size_t ka = a, kb = eq - p, va = kb + 1, vb = b;
                trim(p, &ka, &kb);
                trim(p, &va, &vb);
                if (same(p, ka, kb, key)) {
                    s->has_key = 1;
                    s->key = pos;
                    s->key_end = end > pos && p[end - 1] == '\r' ? end - 1 : end;
                    s->key_next = next;
                    s->name = ka;
                    s->name_n = kb - ka;
                    s->val = va;
                    s->val_n = vb - va;
                }
            }
        }
        pos = next;
        s->sec_end = pos;
    }
}

static int save(const char *path, const struct text *t)
{
    size_t n;
    void *u = t->utf16 ? (void *)utf16_of_utf8(t->p, t->n, &n)
                       : recode("WINDOWS-1252//TRANSLIT", "UTF-8", t->p, t->n, &n);
    FILE *f;
    int ok;
    if (!u)
        return errno;
    f = fopen(path, "wb");
    if (!f) {
        int e = errno;
        free(u);
        return e;
    }
    ok = fwrite(u, 1, n, f) == n;
    ok = fclose(f) == 0 && ok;
    free(u);
    return ok ? 0 : EIO;
}

int GetPrivateProfileStringA(const char *sec, const char *key, const char *def, char *buf, int size,
                             const char *file)
{
    struct text t = { 0 };
    struct spot s = { 0 };
    char *path = unix_path(file);
    const char *v = def ? def : "";
    size_t n = strlen(v);
    int found;
    pthread_mutex_lock(&profile_lock);
    if (path && load(path, &t) == 0 && sec && key)
        find(&t, sec, key, &s);
    found = s.has_key;
    if (found) {
        v = t.p + s.val;
        n = s.val_n;
        if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) {
            v++;
            n -= 2;
        }
    } else {
        while (n > 0 && v[n - 1] == ' ')
            n--;
    }
    if (size <= 0) {
        n = 0;
    } else {
        if (n > (size_t)size - 1) {
            n = size - 1;
            while (n > 0 && (v[n] & 0xC0) == 0x80)   /* keep UTF-8 sequences whole */
                n--;
        }
        memcpy(buf, v, n);
        buf[n] = 0;
    }
    free(t.p);
    free(path);
    pthread_mutex_unlock(&profile_lock);
    errno = found ? 0 : ERROR_FILE_NOT_FOUND;
    return (int)n;
}

/* A UTF-16 string as a new NUL-terminated UTF-8 string; NULL stays NULL. */
static char *utf8_of_w(const uint16_t *s)
{
    size_t n = 0, out_n;
    char *o;
    if (!s)
        return NULL;
    while (s[n])
        n++;
    o = utf8_of_utf16((const unsigned char *)s, 2 * n, &out_n);
    if (o)
        o[out_n] = 0;
    return o;
}

int GetPrivateProfileStringW(const uint16_t *sec, const uint16_t *key, const uint16_t *def, uint16_t *buf,
                             int size, const uint16_t *file)
{
    char *a[4] = { utf8_of_w(sec), utf8_of_w(key), utf8_of_w(def), utf8_of_w(file) };
    size_t room = size > 0 ? 3 * (size_t)size + 4 : 1, n = 0;
    char *v = malloc(room);
    unsigned char *u = NULL;
    int e = ERROR_NOT_ENOUGH_MEMORY;
    if (v) {
        n = GetPrivateProfileStringA(a[0], a[1], a[2], v, (int)room, a[3]);
        e = errno;
        u = utf16_of_utf8(v, n, &n);
        n = u ? n / 2 - 1 : 0;                  /* UTF-16 units behind the BOM */
    }
    if (size <= 0) {
        n = 0;
    } else {
        if (n > (size_t)size - 1) {
            n = size - 1;
            if (n > 0 && (u[2 * n] | u[2 * n + 1] << 8) >= 0xD800 && (u[2 * n] | u[2 * n + 1] << 8) < 0xDC00)
                n--;                            /* keep a surrogate pair whole */
        }
        if (n > 0)
            memcpy(buf, u + 2, 2 * n);
        buf[n] = 0;
    }
    free(u);
    free(v);
    for (int i = 0; i < 4; i++)
        free(a[i]);
    errno = e;
    return (int)n;
}

/* Writes key=value (replacing the key's line, at the end of its section, or in a new section at the
   end of the file); a NULL value deletes the key, a NULL key the whole section. */
int WritePrivateProfileStringA(const char *sec, const char *key, const char *val, const char *file)
{
    struct text t = { 0 }, out;
    struct spot s;
    char *path, *line = NULL;
    size_t from, to, line_n = 0;
    int e;
    if (!sec || !file)
        return fail(ERROR_INVALID_PARAMETER);
    path = unix_path(file);
    pthread_mutex_lock(&profile_lock);
    e = path ? load(path, &t) : ENOMEM;
    if (e == ENOENT)
        e = 0;
    if (e == 0) {
        find(&t, sec, key, &s);
        from = to = t.n;
        if (!key) {
            if (s.has_sec) {
                from = s.sec;
                to = s.sec_end;
            }
        } else if (!val) {
            if (s.has_key) {
                from = s.key;
                to = s.key_next;
            }
        } else {
            size_t sa = 0, sb = strlen(sec), ka = 0, kb = strlen(key);
            trim(sec, &sa, &sb);
            trim(key, &ka, &kb);
            line = malloc(sb + kb + strlen(val) + 10);
            if (!line) {
                e = ENOMEM;
            } else if (s.has_key) {
                from = s.key;
                to = s.key_end;
                line_n = sprintf(line, "%.*s=%s", (int)s.name_n, t.p + s.name, val);
            } else {
                from = to = s.has_sec ? s.ins : t.n;
                if (from > 0 && t.p[from - 1] != '\n')
                    line_n = sprintf(line, "\r\n");
                if (!s.has_sec)
                    line_n += sprintf(line + line_n, "[%.*s]\r\n", (int)(sb - sa), sec + sa);
                line_n += sprintf(line + line_n, "%.*s=%s\r\n", (int)(kb - ka), key + ka, val);
            }
        }
    }
    if (e == 0 && (from != to || line_n > 0)) {
        out.utf16 = t.utf16;
        out.n = t.n - (to - from) + line_n;
        out.p = malloc(out.n + 1);
        if (!out.p) {
            e = ENOMEM;
        } else {
            memcpy(out.p, t.p, from);
            memcpy(out.p + from, line, line_n);
            memcpy(out.p + from + line_n, t.p + to, t.n - to);
            e = save(path, &out);
            free(out.p);
        }
    }
    free(line);
    free(t.p);
    free(path);
    pthread_mutex_unlock(&profile_lock);
    if (e == ENOENT)
        e = ERROR_PATH_NOT_FOUND;
    else if (e)
        e = win_error(e);
    errno = e;
    return e == 0;
}

int WritePrivateProfileStringW(const uint16_t *sec, const uint16_t *key, const uint16_t *val,
                               const uint16_t *file)
{
    char *a[4] = { utf8_of_w(sec), utf8_of_w(key), utf8_of_w(val), utf8_of_w(file) };
    int ok = WritePrivateProfileStringA(a[0], a[1], a[2], a[3]), e = errno;
    for (int i = 0; i < 4; i++)
        free(a[i]);
    errno = e;
    return ok;
}

/* ---- Mutexes, file mappings, handles ---- */

/* A named mutex: a robust, recursive, process-shared pthread mutex in the shared memory object
   "/k32.mutex.<name>", so other processes see it; owner thread, recursion and WAIT_ABANDONED as on
   Windows. A mapping: the shared memory object "/k32.map.<name>". */
struct shared_mutex { pthread_mutex_t m; int ready; };

enum { FREE, MUTEX, MAPPING };

/* Handles are indexes + 1 into this table (the code keeps them in int). A process keeps one handle
   per mutex name for its lifetime: CreateMutexA hands it to every caller of the process, so
   CloseHandle, which Win32Mutex calls after each release, leaves it open. */
struct handle {
    int kind, fd, created;
    char *name;
    struct shared_mutex *mutex;
};

struct view { void *at; size_t n; struct view *next; };

static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;
static struct handle *handles;
static int handle_count;
static struct view *views;

#define WAIT_OBJECT_0 0
#define WAIT_ABANDONED 0x80
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED (-1)
#define INFINITE (-1)
#define FILE_MAP_WRITE 2

/* "/<prefix><name>", '/' turned into '\\' (no Windows object name holds a backslash). */
static int shm_name(char *out, const char *prefix, const char *name)
{
    if (snprintf(out, NAME_MAX, "/%s%s", prefix, name) >= NAME_MAX)
        return 0;
    for (char *c = out + 1; *c; c++)
        if (*c == '/')
            *c = '\\';
    return 1;
}

/* Under table_lock: a free slot, or 0 when out of memory. */
static int new_handle(int kind)
{
    int i;
    for (i = 0; i < handle_count && handles[i].kind != FREE; i++)
        ;
    if (i == handle_count) {
        struct handle *more = realloc(handles, (handle_count * 2 + 16) * sizeof *handles);
        if (!more)
            return 0;
        handles = more;
        memset(handles + handle_count, 0, (handle_count + 16) * sizeof *handles);
        handle_count = handle_count * 2 + 16;
    }
    handles[i].kind = kind;
    return i + 1;
}

static struct handle *handle_of(intptr_t h, int kind)
{
    return h > 0 && h <= handle_count && handles[h - 1].kind == kind ? &handles[h - 1] : NULL;
}

static struct shared_mutex *open_mutex(const char *shm, int *existed)
{
    struct shared_mutex *m;
    struct stat st;
    int fd = shm_open(shm, O_RDWR | O_CREAT | O_EXCL, 0600);
    *existed = fd < 0 && errno == EEXIST;
    if (*existed)
        fd = shm_open(shm, O_RDWR, 0600);
    if (fd < 0)
        return NULL;
    if (!*existed && ftruncate(fd, sizeof *m) != 0) {
        close(fd);
        return NULL;
    }
    while (fstat(fd, &st) == 0 && st.st_size < (off_t)sizeof *m)   /* the creator is sizing it */
        usleep(1000);
    m = mmap(NULL, sizeof *m, PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0);
    close(fd);
    if (m == MAP_FAILED)
        return NULL;
    if (!*existed) {
        pthread_mutexattr_t a;
        pthread_mutexattr_init(&a);
        pthread_mutexattr_setpshared(&a, PTHREAD_PROCESS_SHARED);
        pthread_mutexattr_setrobust(&a, PTHREAD_MUTEX_ROBUST);
        pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
        pthread_mutex_init(&m->m, &a);
        pthread_mutexattr_destroy(&a);
        __atomic_store_n(&m->ready, 1, __ATOMIC_RELEASE);
    }
    while (!__atomic_load_n(&m->ready, __ATOMIC_ACQUIRE))
        usleep(1000);
    return m;
}

/* The security attributes are not used: the objects belong to the user (mode 0600). */
int CreateMutexA(void *attributes, int initial_owner, const char *name)
{
    char shm[NAME_MAX];
    struct shared_mutex *m = NULL;
    int h = 0, existed = 1, e;
    if (!name || !shm_name(shm, "k32.mutex.", name))
        return fail(name ? ERROR_FILENAME_EXCED_RANGE : ERROR_INVALID_PARAMETER);
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < handle_count && !h; i++)
        if (handles[i].kind == MUTEX && strcmp(handles[i].name, shm) == 0)
            h = i + 1;
    if (!h && (m = open_mutex(shm, &existed)) && (h = new_handle(MUTEX))) {
        handles[h - 1].mutex = m;
        handles[h - 1].name = strdup(shm);
    }
    e = h ? 0 : errno;
    pthread_mutex_unlock(&table_lock);
    if (!h)
        return fail(win_error(e));
    if (initial_owner && !existed)
        pthread_mutex_lock(&m->m);
    errno = existed ? ERROR_ALREADY_EXISTS : 0;
    return h;
}

int WaitForSingleObject(int h, int ms)
{
    struct handle *hd;
    struct shared_mutex *m;
    struct timespec t;
    int r;
    pthread_mutex_lock(&table_lock);
    hd = handle_of(h, MUTEX);
    m = hd ? hd->mutex : NULL;
    pthread_mutex_unlock(&table_lock);
    if (!m) {
        errno = ERROR_INVALID_HANDLE;
        return WAIT_FAILED;
    }
    if (ms == INFINITE) {
        r = pthread_mutex_lock(&m->m);
    } else {
        clock_gettime(CLOCK_REALTIME, &t);
        t.tv_sec += (unsigned)ms / 1000 + ((unsigned)ms % 1000 * 1000000L + t.tv_nsec) / 1000000000L;
        t.tv_nsec = ((unsigned)ms % 1000 * 1000000L + t.tv_nsec) % 1000000000L;
        r = pthread_mutex_timedlock(&m->m, &t);
    }
    errno = 0;
    if (r == EOWNERDEAD) {   /* the owner ended without releasing: the caller owns it now */
        pthread_mutex_consistent(&m->m);
        return WAIT_ABANDONED;
    }
    if (r == ETIMEDOUT)
        return WAIT_TIMEOUT;
    if (r != 0) {
        errno = win_error(r);
        return WAIT_FAILED;
    }
    return WAIT_OBJECT_0;
}

int ReleaseMutex(int h)
{
    struct handle *hd;
    struct shared_mutex *m;
    pthread_mutex_lock(&table_lock);
    hd = handle_of(h, MUTEX);
    m = hd ? hd->mutex : NULL;
    pthread_mutex_unlock(&table_lock);
    if (!m)
        return fail(ERROR_INVALID_HANDLE);
    if (pthread_mutex_unlock(&m->m) != 0)
        return fail(ERROR_NOT_OWNER);
    errno = 0;
    return 1;
}

/* A handle for the open shared memory object fd; the creator's handle unlinks the name on closing. */
static int mapping_handle(int fd, const char *created_name, int error)
{
    int h;
    pthread_mutex_lock(&table_lock);
    h = new_handle(MAPPING);
    if (h) {
        handles[h - 1].fd = fd;
        handles[h - 1].created = created_name != NULL;
        handles[h - 1].name = created_name ? strdup(created_name) : NULL;
    }
    pthread_mutex_unlock(&table_lock);
    if (!h) {
        close(fd);
        return fail(ERROR_NOT_ENOUGH_MEMORY);
    }
    errno = error;
    return h;
}

/* Pagefile-backed mappings only (file = INVALID_HANDLE_VALUE), as Win32Cache makes them. An existing
   mapping smaller than asked is grown: one left behind by a process that crashed would be gone on
   Windows, and the caller would get a new one of its size. */
int CreateFileMappingA(intptr_t file, void *attributes, int protect, int size_high, int size_low,
                       const char *name)
{
    char shm[NAME_MAX];
    off_t size = (off_t)((uint64_t)(uint32_t)size_high << 32 | (uint32_t)size_low);
    struct stat st;
    int fd, created, e;
    if (file != -1 || !name || size == 0)
        return fail(ERROR_INVALID_PARAMETER);
    if (!shm_name(shm, "k32.map.", name))
        return fail(ERROR_FILENAME_EXCED_RANGE);
    fd = shm_open(shm, O_RDWR | O_CREAT | O_EXCL, 0600);
    created = fd >= 0;
    if (!created && errno == EEXIST)
        fd = shm_open(shm, O_RDWR, 0600);
    if (fd < 0)
        return fail(win_error(errno));
    if (fstat(fd, &st) != 0 || (st.st_size < size && ftruncate(fd, size) != 0)) {
        e = errno;
        close(fd);
        return fail(win_error(e));
    }
    return mapping_handle(fd, created ? shm : NULL, created ? 0 : ERROR_ALREADY_EXISTS);
}

int OpenFileMappingA(int access, int inherit, const char *name)
{
    char shm[NAME_MAX];
    int fd;
    if (!name || !shm_name(shm, "k32.map.", name))
        return fail(ERROR_FILE_NOT_FOUND);
    fd = shm_open(shm, O_RDWR, 0600);
    if (fd < 0)
        return fail(win_error(errno));
    return mapping_handle(fd, NULL, 0);
}

/* The view covers the whole mapping (the code passes offsets 0); asking for more than the mapping
   holds is refused, as on Windows. */
void *MapViewOfFile(int h, int access, int offset_high, int offset_low, int n)
{
    struct handle *hd;
    struct view *v = malloc(sizeof *v);
    struct stat st;
    void *p = NULL;
    int e = 0;
    pthread_mutex_lock(&table_lock);
    hd = handle_of(h, MAPPING);
    if (!hd)
        e = ERROR_INVALID_HANDLE;
    else if (offset_high || offset_low || !v)
        e = v ? ERROR_INVALID_PARAMETER : ERROR_NOT_ENOUGH_MEMORY;
    else if (fstat(hd->fd, &st) != 0)
        e = win_error(errno);
    else if ((uint32_t)n > (uint64_t)st.st_size)
        e = ERROR_ACCESS_DENIED;
    else if ((p = mmap(NULL, st.st_size, access & FILE_MAP_WRITE ? PROT_READ | PROT_WRITE : PROT_READ,
                       MAP_SHARED, hd->fd, 0)) == MAP_FAILED)
        p = NULL, e = win_error(errno);
    if (p) {
        v->at = p;
        v->n = st.st_size;
        v->next = views;
        views = v;
    } else {
        free(v);
    }
    pthread_mutex_unlock(&table_lock);
    errno = e;
    return p;
}

int UnmapViewOfFile(void *p)
{
    struct view **v, *found;
    pthread_mutex_lock(&table_lock);
    for (v = &views; *v && (*v)->at != p; v = &(*v)->next)
        ;
    found = *v;
    if (found)
        *v = found->next;
    pthread_mutex_unlock(&table_lock);
    if (!found)
        return 0;
    munmap(found->at, found->n);
    free(found);
    return 1;
}

/* A mapping goes when the handle that created it is closed (other processes' views keep their
   memory); a mutex handle stays for the process (see struct handle). */
int CloseHandle(intptr_t h)
{
    struct handle *hd;
    int ok = 1;
    pthread_mutex_lock(&table_lock);
    hd = handle_of(h, MAPPING);
    if (hd) {
        close(hd->fd);
        if (hd->created)
            shm_unlink(hd->name);
        free(hd->name);
        memset(hd, 0, sizeof *hd);
    } else {
        ok = handle_of(h, MUTEX) != NULL;
    }
    pthread_mutex_unlock(&table_lock);
    errno = ok ? 0 : ERROR_INVALID_HANDLE;
    return ok;
}

/* The process's handles close when it ends, as on Windows: the mappings it created go with them. */
__attribute__((destructor)) static void close_at_exit(void)
{
    for (int i = 0; i < handle_count; i++)
        if (handles[i].kind == MAPPING && handles[i].created)
            shm_unlink(handles[i].name);
}

/* FORMAT_MESSAGE_FROM_SYSTEM for the codes this library sets; 0 for others. */
int FormatMessage(int flags, void *source, int code, int language, char *buf, int size, void *args)
{
    static const struct { int code; const char *text; } messages[] = {
        { 0, "The operation completed successfully." },
        { ERROR_FILE_NOT_FOUND, "The system cannot find the file specified." },
        { ERROR_PATH_NOT_FOUND, "The system cannot find the path specified." },
        { ERROR_ACCESS_DENIED, "Access is denied." },
        { ERROR_INVALID_HANDLE, "The handle is invalid." },
        { ERROR_NOT_ENOUGH_MEMORY, "Not enough memory resources are available to process this command." },
        { ERROR_GEN_FAILURE, "A device attached to the system is not functioning." },
        { ERROR_INVALID_PARAMETER, "The parameter is incorrect." },
        { ERROR_ALREADY_EXISTS, "Cannot create a file when that file already exists." },
        { ERROR_FILENAME_EXCED_RANGE, "The filename or extension is too long." },
        { ERROR_NOT_OWNER, "Attempt to release mutex not owned by caller." },
    };
    for (size_t i = 0; i < sizeof messages / sizeof messages[0]; i++)
        if (messages[i].code == code) {
            int n = snprintf(buf, size, "%s\r\n", messages[i].text);
            return n < size ? n : 0;
        }
    return 0;
}
