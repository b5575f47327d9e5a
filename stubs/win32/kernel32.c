/*
 * Stand-in for the kernel32.dll and mpr.dll functions that RalveRo.Archiver.NativeMethods
 * declares, over POSIX, for Mono outside Windows (RalveRo.exe.config maps the DLL names to
 * libwin32stub.so). It is not Windows code: it gives those calls their Win32 behaviour.
 *
 * Paths come as UTF-16 (CharSet.Unicode); a leading "\\?\" is dropped and "\" is read as "/".
 * On failure errno is set to the Win32 error code, which Mono reads for GetLastWin32Error.
 * A handle from CreateFileW holds no descriptor (Mono never hands a SafeFileHandle back to
 * CloseHandle): it is a slot in a ring of paths, used by SetFileTime.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <fnmatch.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef uint32_t DWORD;
typedef int BOOL;
typedef void *HANDLE;

typedef struct { DWORD dwLowDateTime, dwHighDateTime; } FILETIME;

typedef struct {
    DWORD dwFileAttributes;
    FILETIME ftCreationTime, ftLastAccessTime, ftLastWriteTime;
    DWORD nFileSizeHigh, nFileSizeLow, dwReserved0, dwReserved1;
    WCHAR cFileName[260];
    WCHAR cAlternateFileName[14];
} WIN32_FIND_DATAW;

#define INVALID_HANDLE_VALUE ((HANDLE) (intptr_t) -1)
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_NO_MORE_FILES 18
#define ERROR_NOT_CONNECTED 2250
#define FILE_ATTRIBUTE_READONLY 0x01
#define FILE_ATTRIBUTE_HIDDEN 0x02
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_NORMAL 0x80
#define OPEN_EXISTING 3
#define GENERIC_WRITE 0x40000000
/* Far above any descriptor number, so Mono's own close of a SafeFileHandle finds nothing. */
#define HANDLE_BASE 0x40000000
#define HANDLE_SLOTS 256

/* The Win32 error code for a POSIX errno. */
static int win32_error(int e)
{
    switch(e)
    {
        case ENOENT:       return 2;   /* ERROR_FILE_NOT_FOUND */
        case ENOTDIR:      return 3;   /* ERROR_PATH_NOT_FOUND */
        case EACCES:
        case EPERM:
        case EISDIR:
        case EROFS:        return 5;   /* ERROR_ACCESS_DENIED */
        case EXDEV:        return 17;  /* ERROR_NOT_SAME_DEVICE */
        case ENOSPC:       return 112; /* ERROR_DISK_FULL */
        case ENOTEMPTY:    return 145; /* ERROR_DIR_NOT_EMPTY */
        case EEXIST:       return 183; /* ERROR_ALREADY_EXISTS */
        case ENAMETOOLONG: return 206; /* ERROR_FILENAME_EXCED_RANGE */
        default:           return 31;  /* ERROR_GEN_FAILURE */
    }
}

/* Frees p, sets errno to the Win32 code for e and returns FALSE. */
static BOOL fail(void *p, int e)
{
    free(p);
    errno = win32_error(e);
    return 0;
}

/* A UTF-16 Win32 path as a malloc'd UTF-8 POSIX path. */
static char *posix_path(const WCHAR *w)
{
    size_t n = 0;
    while(w[n]) n++;
    char *s = malloc(n * 3 + 1), *o = s;
    for(size_t i = 0; i < n; i++)
    {
        uint32_t c = w[i];
        if(c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if(c < 0x80) *o++ = c;
        else if(c < 0x800) { *o++ = 0xC0 | c >> 6; *o++ = 0x80 | (c & 0x3F); }
        else if(c < 0x10000) { *o++ = 0xE0 | c >> 12; *o++ = 0x80 | (c >> 6 & 0x3F); *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xF0 | c >> 18; *o++ = 0x80 | (c >> 12 & 0x3F); *o++ = 0x80 | (c >> 6 & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    *o = 0;
    if(strncmp(s, "\\\\?\\", 4) == 0) memmove(s, s + 4, strlen(s + 4) + 1);
    for(o = s; *o; o++) if(*o == '\\') *o = '/';
    return s;
}

/* Copies a UTF-8 name into a UTF-16 buffer of max units, NUL included. */
static void utf16_name(const char *s, WCHAR *w, size_t max)
{
    const unsigned char *p = (const unsigned char *) s;
    size_t n = 0;
    while(*p && n + 2 < max)
    {
        uint32_t c = *p++;
        if(c >= 0xF0) { c = (c & 0x07) << 18; c |= (*p++ & 0x3F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if(c >= 0xE0) { c = (c & 0x0F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if(c >= 0xC0) { c = (c & 0x1F) << 6; c |= *p++ & 0x3F; }
        if(c >= 0x10000) { c -= 0x10000; w[n++] = 0xD800 + (c >> 10); w[n++] = 0xDC00 + (c & 0x3FF); }
        else w[n++] = c;
    }
    w[n] = 0;
}

static FILETIME to_filetime(struct timespec t)
{
    uint64_t v = ((uint64_t) t.tv_sec + 11644473600ULL) * 10000000ULL + t.tv_nsec / 100;
    FILETIME f = { (DWORD) v, (DWORD) (v >> 32) };
    return f;
}

/* Fills fd for the entry name found at path (stat not followed when the link is broken). */
static void fill_find_data(const char *path, const char *name, WIN32_FIND_DATAW *fd)
{
    struct stat st;
    memset(fd, 0, sizeof *fd);
    if(stat(path, &st) != 0 && lstat(path, &st) != 0) memset(&st, 0, sizeof st);
    if(S_ISDIR(st.st_mode)) fd->dwFileAttributes |= FILE_ATTRIBUTE_DIRECTORY;
    else { fd->nFileSizeHigh = (DWORD) ((uint64_t) st.st_size >> 32); fd->nFileSizeLow = (DWORD) st.st_size; }
    if(!(st.st_mode & S_IWUSR)) fd->dwFileAttributes |= FILE_ATTRIBUTE_READONLY;
    if(name[0] == '.' && strcmp(name, ".") != 0 && strcmp(name, "..") != 0) fd->dwFileAttributes |= FILE_ATTRIBUTE_HIDDEN;
    if(fd->dwFileAttributes == 0) fd->dwFileAttributes = FILE_ATTRIBUTE_NORMAL;
    fd->ftCreationTime = to_filetime(st.st_ctim);
    fd->ftLastAccessTime = to_filetime(st.st_atim);
    fd->ftLastWriteTime = to_filetime(st.st_mtim);
    utf16_name(name, fd->cFileName, 260);
}

/* A find handle: the sorted entries of a folder and the pattern they must match, or one path. */
typedef struct {
    char *dir;
    char *pattern;
    struct dirent **list;
    int count, next;
} FIND;

/* Gives the next matching entry of f into fd; FALSE when there is none. */
static BOOL find_next(FIND *f, WIN32_FIND_DATAW *fd)
{
    while(f->next < f->count)
    {
        const char *name = f->list[f->next++]->d_name;
        if(f->pattern == NULL || fnmatch(f->pattern, name, FNM_CASEFOLD) == 0)
        {
            char *full = malloc(strlen(f->dir) + strlen(name) + 2);
            sprintf(full, "%s/%s", f->dir, name);
            fill_find_data(full, name, fd);
            free(full);
            return 1;
        }
    }
    return 0;
}

BOOL FindClose(HANDLE h)
{
    FIND *f = h;
    if(h == INVALID_HANDLE_VALUE || h == NULL) return 0;
    for(int i = 0; i < f->count; i++) free(f->list[i]);
    free(f->list);
    free(f->pattern);
    free(f->dir);
    free(f);
    return 1;
}

/* A folder listed with "*", "*.*" or a pattern such as "*.ext" (case-insensitive, "." and ".."
   included), or one plain path. */
HANDLE FindFirstFileW(const WCHAR *lpFileName, WIN32_FIND_DATAW *fd)
{
    char *path = posix_path(lpFileName);
    FIND *f = calloc(1, sizeof *f);
    size_t len = strlen(path);
    while(len > 1 && path[len - 1] == '/') path[--len] = 0;
    char *slash = strrchr(path, '/');
    char *last = slash ? slash + 1 : path;
    memset(fd, 0, sizeof *fd);

    if(strpbrk(last, "*?") != NULL)
    {
        f->pattern = (strcmp(last, "*") == 0 || strcmp(last, "*.*") == 0) ? NULL : strdup(last);
        *last = 0;
        if(slash && slash != path) *slash = 0;
        f->dir = strdup(slash ? path : ".");
        f->count = scandir(f->dir, &f->list, NULL, alphasort);
        if(f->count < 0)
        {
            int e = errno;
            f->count = 0;
            FindClose(f);
            fail(path, e);
            return INVALID_HANDLE_VALUE;
        }
        free(path);
        if(!find_next(f, fd))
        {
            FindClose(f);
            errno = ERROR_FILE_NOT_FOUND;
            return INVALID_HANDLE_VALUE;
        }
        return f;
    }

    struct stat st;
    if(lstat(path, &st) != 0)
    {
        free(f);
        fail(path, errno);
        return INVALID_HANDLE_VALUE;
    }
    fill_find_data(path, len == 1 ? path : last, fd);
    f->dir = path;
    return f;
}

BOOL FindNextFileW(HANDLE h, WIN32_FIND_DATAW *fd)
{
    if(find_next(h, fd)) return 1;
    errno = ERROR_NO_MORE_FILES;
    return 0;
}

/* Fails when the folder exists or its parent is missing. */
BOOL CreateDirectoryW(const WCHAR *lpPathName, void *lpSecurityAttributes)
{
    char *path = posix_path(lpPathName);
    if(mkdir(path, 0777) != 0) return fail(path, errno);
    free(path);
    return 1;
}

/* Removes an empty folder only. */
BOOL RemoveDirectoryW(const WCHAR *lpPathName)
{
    char *path = posix_path(lpPathName);
    if(rmdir(path) != 0) return fail(path, errno);
    free(path);
    return 1;
}

BOOL DeleteFileW(const WCHAR *lpFileName)
{
    char *path = posix_path(lpFileName);
    if(unlink(path) != 0) return fail(path, errno);
    free(path);
    return 1;
}

/* Copies the content, the mode and the times of a file, as CopyFile copies attributes and the
   last write time; errno is left set on failure. */
static BOOL copy_file(const char *from, const char *to, BOOL failIfExists)
{
    struct stat st;
    char buf[65536];
    ssize_t n = -1;
    int in = open(from, O_RDONLY), out = -1, e;
    if(in >= 0 && fstat(in, &st) == 0)
    {
        if(S_ISDIR(st.st_mode)) errno = EISDIR;
        else if((out = open(to, O_WRONLY | O_CREAT | O_TRUNC | (failIfExists ? O_EXCL : 0), st.st_mode & 07777)) >= 0)
        {
            struct timespec times[2] = { st.st_atim, st.st_mtim };
            while((n = read(in, buf, sizeof buf)) > 0)
                if(write(out, buf, n) != n) { n = -1; break; }
            if(n == 0 && (fchmod(out, st.st_mode & 07777) != 0 || futimens(out, times) != 0)) n = -1;
        }
    }
    e = errno;
    if(in >= 0) close(in);
    if(out >= 0 && close(out) != 0 && n == 0) { e = errno; n = -1; }
    if(n != 0 && out >= 0) unlink(to);
    errno = e;
    return n == 0;
}

BOOL CopyFileW(const WCHAR *lpExistingFileName, const WCHAR *lpNewFileName, BOOL bFailIfExists)
{
    char *from = posix_path(lpExistingFileName), *to = posix_path(lpNewFileName);
    BOOL ok = copy_file(from, to, bFailIfExists);
    int e = errno;
    free(from);
    return ok ? (free(to), 1) : fail(to, e);
}

/* Moves a file or a folder; never replaces an existing target. A file also moves to another
   file system (copied, then deleted); a folder does not, as with MoveFile. */
BOOL MoveFileW(const WCHAR *lpExistingFileName, const WCHAR *lpNewFileName)
{
    char *from = posix_path(lpExistingFileName), *to = posix_path(lpNewFileName);
    struct stat st;
    int e = 0;
    if(lstat(to, &st) == 0) e = EEXIST;
    else if(rename(from, to) != 0)
    {
        e = errno;
        if(e == EXDEV && lstat(from, &st) == 0 && !S_ISDIR(st.st_mode))
            e = copy_file(from, to, 1) ? (unlink(from) == 0 ? 0 : errno) : errno;
    }
    free(from);
    if(e != 0) return fail(to, e);
    free(to);
    return 1;
}

/* Only the read-only attribute has a POSIX meaning: it clears or gives back the write bits. */
BOOL SetFileAttributesW(const WCHAR *lpFileName, DWORD dwFileAttributes)
{
    char *path = posix_path(lpFileName);
    struct stat st;
    if(stat(path, &st) != 0) return fail(path, errno);
    mode_t mode = (dwFileAttributes & FILE_ATTRIBUTE_READONLY) ? st.st_mode & ~0222 : st.st_mode | S_IWUSR;
    if(chmod(path, mode & 07777) != 0) return fail(path, errno);
    free(path);
    return 1;
}

static char *handle_paths[HANDLE_SLOTS];
static unsigned handle_next;

/* Checks or creates the file as dwCreationDisposition asks, closes it at once and returns a
   handle that names the path. */
HANDLE CreateFileW(const WCHAR *lpFileName, DWORD dwDesiredAccess, DWORD dwShareMode, void *lpSecurityAttributes,
                   DWORD dwCreationDisposition, DWORD dwFlagsAndAttributes, HANDLE hTemplateFile)
{
    static const int flags[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    char *path = posix_path(lpFileName);
    struct stat st;
    if(dwCreationDisposition == OPEN_EXISTING || dwCreationDisposition > 5)
    {
        if(stat(path, &st) != 0) { fail(path, errno); return INVALID_HANDLE_VALUE; }
        /* As on Windows, a read-only file refuses write access, whoever asks. */
        if((dwDesiredAccess & GENERIC_WRITE) && S_ISREG(st.st_mode) && !(st.st_mode & S_IWUSR))
        {
            fail(path, EACCES);
            return INVALID_HANDLE_VALUE;
        }
    }
    else
    {
        int fd = open(path, O_WRONLY | flags[dwCreationDisposition], 0666);
        if(fd < 0) { fail(path, errno); return INVALID_HANDLE_VALUE; }
        close(fd);
    }
    unsigned slot = __atomic_fetch_add(&handle_next, 1, __ATOMIC_RELAXED) % HANDLE_SLOTS;
    free(__atomic_exchange_n(&handle_paths[slot], path, __ATOMIC_ACQ_REL));
    return (HANDLE) (intptr_t) (HANDLE_BASE + slot);
}

/* A handle holds no descriptor, so there is no file pointer to move. */
DWORD SetFilePointer(HANDLE hFile, int lDistanceToMove, int *lpDistanceToMoveHigh, DWORD dwMoveMethod)
{
    return 0;
}

static struct timespec to_timespec(const FILETIME *f)
{
    struct timespec t = { 0, UTIME_OMIT };
    uint64_t v = (uint64_t) f->dwHighDateTime << 32 | f->dwLowDateTime;
    if(v != 0)
    {
        t.tv_sec = (time_t) (v / 10000000ULL) - 11644473600LL;
        t.tv_nsec = (long) (v % 10000000ULL) * 100;
    }
    return t;
}

/* A zero FILETIME leaves that time as it is; the creation time cannot be set here. */
BOOL SetFileTime(HANDLE hFile, const FILETIME *lpCreationTime, const FILETIME *lpLastAccessTime,
                 const FILETIME *lpLastWriteTime)
{
    FILETIME zero = { 0, 0 };
    struct timespec times[2] = { to_timespec(lpLastAccessTime ? lpLastAccessTime : &zero),
                                 to_timespec(lpLastWriteTime ? lpLastWriteTime : &zero) };
    if(utimensat(AT_FDCWD, handle_paths[((intptr_t) hFile - HANDLE_BASE) % HANDLE_SLOTS], times, 0) != 0)
        return fail(NULL, errno);
    return 1;
}

/* There are no short names here: the path is copied as it is. */
DWORD GetShortPathNameW(const WCHAR *lpszLongPath, WCHAR *lpszShortPath, DWORD cchBuffer)
{
    DWORD n = 0;
    while(lpszLongPath[n]) n++;
    if(n >= cchBuffer) return n + 1;
    memcpy(lpszShortPath, lpszLongPath, (n + 1) * sizeof(WCHAR));
    return n;
}

/* No drive letter is mapped to a network share here. */
DWORD WNetGetConnectionW(const WCHAR *lpLocalName, WCHAR *lpRemoteName, DWORD *lpnLength)
{
    return ERROR_NOT_CONNECTED;
}
