/* Stand-in for NCTinyUpdater.dll, the native patch client that 007 (TinyUpdater.NET) binds: its 15 exports, doing the work over plain HTTP against the patch server (stubs/PatchServer). */
/*
 * The server speaks these paths under the address it is given (the same in stubs/PatchServer):
 *   {gameId}/info                      key=value lines: globalVersion, forwardVersion, exe and full download fields
 *   {gameId}/{version}/manifest        one line a file: level size crc32(hex) path
 *   {gameId}/{version}/files/{path}    the file
 * The local state lives in the target folder: the game's files and "{gameId}.version".
 */
#define _GNU_SOURCE
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <pthread.h>
#include <stddef.h>
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#if defined(__i386__)
#define CB __attribute__((stdcall))
#else
#define CB
#endif
#define EXPORT __attribute__((visibility("default")))

/* Formula.Updaters.Data.UpdateError */
enum { ERR_CONNECTION = 1, ERR_SERVICE_INFO, ERR_MANIFEST, ERR_DOWNLOAD, ERR_WRITE, ERR_HASH, ERR_NO_INSTALLER };
/* What JobState reports when a job ends. */
enum { STATE_COMPLETED = 0, STATE_FAILED = 1, STATE_STOPPED = 2 };
/* Formula.Updaters.Data.TinyUpdateMode */
enum { MODE_PATCH = 0, MODE_INSTALL = 1 };
enum { JOB_UPDATE, JOB_CHECK, JOB_INSTALLER };
#define STOPPED (-1)
#define CHUNK 8192

typedef int32_t (CB *check_local_file_fn)(uint32_t local_version);
typedef uint32_t (CB *update_target_fn)(uint32_t global_version, uint32_t forward_version);
typedef void (CB *count_bytes_fn)(uint32_t count, uint64_t bytes);
typedef void (CB *u32_fn)(uint32_t value);
typedef void (CB *text_fn)(const char *text);
typedef void (CB *code_text_fn)(uint32_t code, const char *text);
typedef void (CB *progress_fn)(uint64_t updated, uint64_t total, uint32_t count);
typedef void (CB *check_progress_fn)(uint64_t checked, uint64_t total);
typedef void (CB *void_fn)(void);

typedef struct {
    check_local_file_fn check_local_file;
    update_target_fn update_target;
    u32_fn update_mode, download_byte, job_state, completed_level;
    count_bytes_fn update_info, level_info;
    text_fn download_file_name, finished;
    code_text_fn error, log;
    progress_fn progress;
    check_progress_fn file_check_progress;
    void_fn paused;
} callbacks;

#pragma pack(push, 4)
typedef struct {
    unsigned char exeFileName[1024];
    char exeArgument[1024], gameArgument[2049], gameLanguagePack[1025];
    uint32_t updateMethodCode, exeEnableFlag, globalVersion, forwardVersion;
    char postPageUrl[1024], fullDownloadUrl[4096];
    uint32_t fullDownloadType;
    char fullDownloadSize[1024], fullDownloadVersion[1024], message[1024];
    int32_t success;
} company_service_info;
#pragma pack(pop)
_Static_assert(sizeof(company_service_info) == 13340, "layout of USNativeMethods.CompanyServiceInfo");

typedef struct { char host[256], port[8], base[2048], ip[64]; } endpoint;
typedef struct { uint32_t level; uint64_t size; uint32_t crc; char *path; } entry;
typedef struct { char *text; entry *items; size_t count; } manifest;

typedef struct {
    pthread_mutex_t lock;
    pthread_cond_t cond;
    pthread_t thread;
    bool has_thread, running, paused, stop, closing, orphan;
    int64_t speed;
    void_fn stopped;
    int kind;
    bool force;
    char *address, *game_id, *target, *folders;
    callbacks cb;
} updater;

static bool bootstrap_mode;

/* ---- text helpers ---- */

static char *utf16_to_utf8(const uint16_t *w)
{
    if (!w) return NULL;
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(n * 3 + 1), *o = s;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = (char)(0xC0 | c >> 6); *o++ = (char)(0x80 | (c & 63)); }
        else if (c < 0x10000) { *o++ = (char)(0xE0 | c >> 12); *o++ = (char)(0x80 | (c >> 6 & 63)); *o++ = (char)(0x80 | (c & 63)); }
        else { *o++ = (char)(0xF0 | c >> 18); *o++ = (char)(0x80 | (c >> 12 & 63)); *o++ = (char)(0x80 | (c >> 6 & 63)); *o++ = (char)(0x80 | (c & 63)); }
    }
    *o = 0;
    for (o = s; *o; o++) if (*o == '\\') *o = '/';
    return s;
}

static char *copy(const char *s) { return s ? strdup(s) : NULL; }

/* Copies the value of "key=value" in text into out; false when the key is absent. */
static bool info_get(const char *text, const char *key, char *out, size_t cap)
{
    size_t k = strlen(key);
    for (const char *p = text; p && *p; p = strchr(p, '\n') ? strchr(p, '\n') + 1 : NULL) {
        if (strncmp(p, key, k) == 0 && p[k] == '=') {
            const char *v = p + k + 1;
            size_t n = strcspn(v, "\r\n");
            if (n >= cap) n = cap - 1;
            memcpy(out, v, n);
            out[n] = 0;
            return true;
        }
    }
    return false;
}

static uint32_t info_u32(const char *text, const char *key)
{
    char v[32];
    return info_get(text, key, v, sizeof v) ? (uint32_t)strtoul(v, NULL, 10) : 0;
}

/* A path is selected when no folders are given or it lies in one of the ';'-separated folders. */
static bool selected(const char *folders, const char *path)
{
    if (!folders || !*folders) return true;
    for (const char *p = folders; *p;) {
        size_t n = strcspn(p, ";,");
        size_t m = n;
        while (m && (p[m - 1] == '/' || p[m - 1] == '\\')) m--;
        if (m && strncmp(path, p, m) == 0 && (path[m] == '/' || path[m] == 0)) return true;
        p += n;
        if (*p) p++;
    }
    return false;
}

/* ---- local state ---- */

static uint32_t crc_table[256];

static void crc_init(void)
{
    for (uint32_t i = 0; i < 256; i++) {
        uint32_t c = i;
        for (int k = 0; k < 8; k++) c = c & 1 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
        crc_table[i] = c;
    }
}

/* CRC-32 and size of a local file; false when it cannot be read. */
static bool file_crc(const char *path, uint64_t *size, uint32_t *crc)
{
    static pthread_once_t once = PTHREAD_ONCE_INIT;
    pthread_once(&once, crc_init);
    FILE *f = fopen(path, "rb");
    if (!f) return false;
    unsigned char buf[CHUNK];
    size_t n;
    uint32_t c = 0xFFFFFFFFu;
    *size = 0;
    while ((n = fread(buf, 1, sizeof buf, f)) > 0) {
        for (size_t i = 0; i < n; i++) c = crc_table[(c ^ buf[i]) & 255] ^ (c >> 8);
        *size += n;
    }
    fclose(f);
    *crc = c ^ 0xFFFFFFFFu;
    return true;
}

static char *local_path(const char *target, const char *rel)
{
    char *p;
    return asprintf(&p, "%s/%s", target, rel) < 0 ? NULL : p;
}

static bool matches(const char *target, const entry *e)
{
    char *p = local_path(target, e->path);
    uint64_t size;
    uint32_t crc;
    bool ok = file_crc(p, &size, &crc) && size == e->size && crc == e->crc;
    free(p);
    return ok;
}

static uint32_t read_version(const char *target, const char *game_id)
{
    char path[4096];
    unsigned v = 0;
    snprintf(path, sizeof path, "%s/%s.version", target, game_id);
    FILE *f = fopen(path, "r");
    if (f) {
        if (fscanf(f, "%u", &v) != 1) v = 0;
        fclose(f);
    }
    return v;
}

static bool write_version(const char *target, const char *game_id, uint32_t version)
{
    char path[4096];
    snprintf(path, sizeof path, "%s/%s.version", target, game_id);
    FILE *f = fopen(path, "w");
    return f && fprintf(f, "%u\n", version) > 0 && fclose(f) == 0;
}

static void make_parents(char *path)
{
    for (char *p = path + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(path, 0755); *p = '/'; }
}

/* ---- HTTP/1.1 GET over a socket ---- */

static bool parse_url(const char *url, endpoint *e)
{
    memset(e, 0, sizeof *e);
    if (!url) return false;
    const char *p = strncasecmp(url, "http://", 7) == 0 ? url + 7 : url;
    size_t hl = strcspn(p, "/");
    char hostport[300];
    if (!hl || hl >= sizeof hostport) return false;
    memcpy(hostport, p, hl);
    hostport[hl] = 0;
    char *colon = strrchr(hostport, ':');
    snprintf(e->port, sizeof e->port, "%s", colon ? colon + 1 : "80");
    if (colon) *colon = 0;
    snprintf(e->host, sizeof e->host, "%s", hostport);
    snprintf(e->base, sizeof e->base, "%s", p + hl);
    size_t bl = strlen(e->base);
    while (bl && e->base[bl - 1] == '/') e->base[--bl] = 0;
    return true;
}

/* Appends s to out, percent-encoding what a URL path may not hold as is. */
static void url_append(char *out, size_t cap, const char *s)
{
    size_t n = strlen(out);
    for (; *s && n + 4 < cap; s++) {
        unsigned char c = (unsigned char)*s;
        if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || strchr("/-._~", c)) out[n++] = c;
        else n += sprintf(out + n, "%%%02X", c);
    }
    out[n] = 0;
}

/* Mono stops the threads it knows with signals (its garbage collector), and the job and query
   threads call into it: a socket call that a signal interrupts is made again. */
static ssize_t recv_again(int fd, void *buf, size_t n)
{
    ssize_t k;
    while ((k = recv(fd, buf, n, 0)) < 0 && errno == EINTR) {}
    return k;
}

static ssize_t send_again(int fd, const void *buf, size_t n)
{
    ssize_t k;
    while ((k = send(fd, buf, n, MSG_NOSIGNAL)) < 0 && errno == EINTR) {}
    return k;
}

/* An interrupted connect goes on by itself: waits for it and reads how it ended. */
static bool connect_again(int fd, const struct sockaddr *addr, socklen_t addrlen)
{
    if (connect(fd, addr, addrlen) == 0) return true;
    if (errno != EINTR) return false;
    struct pollfd p = { .fd = fd, .events = POLLOUT };
    int err = 0;
    socklen_t el = sizeof err;
    while (poll(&p, 1, -1) < 0)
        if (errno != EINTR) return false;
    return getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &el) == 0 && err == 0;
}

/* Sends GET for the endpoint's base and path and reads the head. Returns the socket, or -1 when
   the server cannot be reached; sets the HTTP status and the Content-Length (-1 if none). */
static int http_open(endpoint *e, const char *path, int *status, long long *length)
{
    struct addrinfo hints = { .ai_socktype = SOCK_STREAM }, *res, *ai;
    int fd = -1;
    *status = 0;
    *length = -1;
    if (getaddrinfo(e->host, e->port, &hints, &res) != 0) return -1;
    for (ai = res; ai; ai = ai->ai_next) {
        fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
        if (fd >= 0 && connect_again(fd, ai->ai_addr, ai->ai_addrlen)) break;
        if (fd >= 0) close(fd);
        fd = -1;
    }
    if (ai) getnameinfo(ai->ai_addr, ai->ai_addrlen, e->ip, sizeof e->ip, NULL, 0, NI_NUMERICHOST);
    freeaddrinfo(res);
    if (fd < 0) return -1;
    struct timeval tv = { 30, 0 };
    setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    char target[4096] = "", req[4500];
    url_append(target, sizeof target, e->base);
    url_append(target, sizeof target, path);
    int n = snprintf(req, sizeof req, "GET %s HTTP/1.1\r\nHost: %s:%s\r\nConnection: close\r\n\r\n",
                     *target ? target : "/", e->host, e->port);
    for (int sent = 0, k; sent < n; sent += k)
        if ((k = (int)send_again(fd, req + sent, n - sent)) <= 0) { close(fd); return -1; }
    char head[8192];
    size_t len = 0;
    while (len < sizeof head - 1 && recv_again(fd, head + len, 1) == 1)
        if (++len >= 4 && memcmp(head + len - 4, "\r\n\r\n", 4) == 0) break;
    head[len] = 0;
    if (sscanf(head, "HTTP/%*s %d", status) != 1) { close(fd); *status = 0; return -1; }
    for (char *l = strstr(head, "\r\n"); l; l = strstr(l + 2, "\r\n"))
        if (strncasecmp(l + 2, "Content-Length:", 15) == 0) *length = atoll(l + 17);
    return fd;
}

/* Reads a whole small body into *body (NUL-ended). Returns the HTTP status, 0 when unreachable. */
static int http_text(endpoint *e, const char *path, char **body)
{
    int status;
    long long length;
    *body = NULL;
    int fd = http_open(e, path, &status, &length);
    if (fd < 0) return 0;
    size_t cap = 4096, len = 0;
    char *buf = malloc(cap);
    ssize_t k;
    while ((k = recv_again(fd, buf + len, cap - len - 1)) > 0)
        if ((len += (size_t)k) + 1 >= cap) buf = realloc(buf, cap *= 2);
    close(fd);
    buf[len] = 0;
    *body = buf;
    return status;
}

static void fail(char *msg, size_t cap, const char *what, int status)
{
    if (status) snprintf(msg, cap, "%s: HTTP %d", what, status);
    else snprintf(msg, cap, "%s: the server cannot be reached", what);
}

static int get_info(endpoint *e, const char *game_id, char **info, char *msg, size_t cap)
{
    char path[1024];
    snprintf(path, sizeof path, "/%s/info", game_id);
    int st = http_text(e, path, info);
    if (st == 200) return 0;
    fail(msg, cap, "service info", st);
    free(*info);
    *info = NULL;
    return st ? ERR_SERVICE_INFO : ERR_CONNECTION;
}

static int get_manifest(endpoint *e, const char *game_id, uint32_t version, manifest *m, char *msg, size_t cap)
{
    char path[1024];
    memset(m, 0, sizeof *m);
    snprintf(path, sizeof path, "/%s/%u/manifest", game_id, version);
    int st = http_text(e, path, &m->text);
    if (st != 200) {
        fail(msg, cap, "manifest", st);
        free(m->text);
        m->text = NULL;
        return st ? ERR_MANIFEST : ERR_CONNECTION;
    }
    size_t cap_items = 16;
    m->items = malloc(cap_items * sizeof *m->items);
    /* strtok_r: a job thread and a caller's query may read manifests at once. */
    char *next;
    for (char *line = strtok_r(m->text, "\n", &next); line; line = strtok_r(NULL, "\n", &next)) {
        entry it;
        unsigned long long size;
        int used = 0;
        line[strcspn(line, "\r")] = 0;
        if (sscanf(line, "%u %llu %x %n", &it.level, &size, &it.crc, &used) < 3 || !used || !line[used]) continue;
        it.size = size;
        it.path = line + used;
        if (m->count == cap_items) m->items = realloc(m->items, (cap_items *= 2) * sizeof *m->items);
        m->items[m->count++] = it;
    }
    return 0;
}

static void free_manifest(manifest *m)
{
    free(m->text);
    free(m->items);
}

/* ---- jobs ---- */

static double now_seconds(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

/* Between chunks: waits while paused and keeps to the speed limit. True when the job must stop. */
static bool between_chunks(updater *u, size_t bytes, double chunk_start)
{
    pthread_mutex_lock(&u->lock);
    if (u->paused && !u->stop) {
        pthread_mutex_unlock(&u->lock);
        if (u->cb.paused) u->cb.paused();
        pthread_mutex_lock(&u->lock);
        while (u->paused && !u->stop) pthread_cond_wait(&u->cond, &u->lock);
    }
    if (!u->stop && u->speed > 0) {
        double until = chunk_start + (double)bytes / (double)u->speed;
        struct timespec ts;
        clock_gettime(CLOCK_REALTIME, &ts);
        double wait = until - now_seconds();
        if (wait > 0) {
            long long ns = ts.tv_nsec + (long long)(wait * 1e9);
            ts.tv_sec += ns / 1000000000LL;
            ts.tv_nsec = ns % 1000000000LL;
            while (!u->stop && !u->paused && pthread_cond_timedwait(&u->cond, &u->lock, &ts) == 0) {}
        }
    }
    bool stop = u->stop;
    pthread_mutex_unlock(&u->lock);
    return stop;
}

/* Downloads base+path into dest through dest.part. Returns 0, an error code, or STOPPED. */
static int download(updater *u, endpoint *e, const char *path, const char *dest,
                    uint64_t *updated, uint64_t total, uint32_t count, char *msg, size_t cap)
{
    int status;
    long long length;
    int fd = http_open(e, path, &status, &length);
    if (fd < 0 || status != 200) {
        if (fd >= 0) close(fd);
        fail(msg, cap, *path ? path : e->base, fd < 0 ? 0 : status);
        return fd < 0 ? ERR_CONNECTION : ERR_DOWNLOAD;
    }
    char *part;
    if (asprintf(&part, "%s.part", dest) < 0) { close(fd); return ERR_WRITE; }
    make_parents(part);
    FILE *f = fopen(part, "wb");
    int result = f ? 0 : ERR_WRITE;
    long long got = 0;
    char buf[CHUNK];
    double start = now_seconds();
    ssize_t k;
    while (!result && (k = recv_again(fd, buf, sizeof buf)) > 0) {
        if (fwrite(buf, 1, (size_t)k, f) != (size_t)k) { result = ERR_WRITE; break; }
        got += k;
        *updated += (uint64_t)k;
        if (u->cb.download_byte) u->cb.download_byte((uint32_t)k);
        if (u->cb.progress) u->cb.progress(*updated, total, count);
        if (between_chunks(u, (size_t)k, start)) result = STOPPED;
        start = now_seconds();
    }
    close(fd);
    if (f && fclose(f) != 0 && !result) result = ERR_WRITE;
    if (!result && length >= 0 && got != length) result = ERR_DOWNLOAD;
    if (!result && rename(part, dest) != 0) result = ERR_WRITE;
    if (result) unlink(part);
    if (result == ERR_WRITE) snprintf(msg, cap, "%s: cannot be written", dest);
    if (result == ERR_DOWNLOAD) snprintf(msg, cap, "%s: %lld of %lld bytes", path, got, length);
    free(part);
    return result;
}

static int compare_level(const void *a, const void *b)
{
    const entry *x = *(entry *const *)a, *y = *(entry *const *)b;
    return x->level < y->level ? -1 : x->level > y->level;
}

/* Start and CheckFiles: brings the files of the target version into the target folder. */
static int run_update(updater *u, endpoint *e, char *msg, size_t cap)
{
    callbacks *cb = &u->cb;
    uint32_t local = read_version(u->target, u->game_id);
    if (cb->check_local_file && !cb->check_local_file(local)) return STOPPED;
    char *info;
    int err = get_info(e, u->game_id, &info, msg, cap);
    if (err) return err;
    uint32_t gv = info_u32(info, "globalVersion"), fv = info_u32(info, "forwardVersion");
    free(info);
    uint32_t version = cb->update_target ? cb->update_target(gv, fv) : gv;
    if (cb->update_mode) cb->update_mode(local == 0 || u->force ? MODE_INSTALL : MODE_PATCH);
    manifest m;
    if ((err = get_manifest(e, u->game_id, version, &m, msg, cap))) return err;

    entry **todo = malloc((m.count + 1) * sizeof *todo);
    size_t n = 0, files = 0;
    uint64_t bytes = 0, level1_bytes = 0;
    uint32_t level1_count = 0;
    for (size_t i = 0; i < m.count; i++) {
        if (!selected(u->folders, m.items[i].path)) continue;
        files++;
        if (!u->force && matches(u->target, &m.items[i])) continue;
        todo[n++] = &m.items[i];
        bytes += m.items[i].size;
        if (m.items[i].level <= 1) { level1_count++; level1_bytes += m.items[i].size; }
    }
    qsort(todo, n, sizeof *todo, compare_level);
    if (cb->update_info) cb->update_info((uint32_t)n, bytes);
    if (cb->level_info) cb->level_info(level1_count, level1_bytes);

    uint64_t updated = 0;
    for (size_t i = 0; i < n && !err; i++) {
        char path[4096], *dest = local_path(u->target, todo[i]->path);
        snprintf(path, sizeof path, "/%s/%u/files/%s", u->game_id, version, todo[i]->path);
        if (cb->download_file_name) cb->download_file_name(todo[i]->path);
        err = download(u, e, path, dest, &updated, bytes, (uint32_t)(i + 1), msg, cap);
        free(dest);
    }
    size_t checked = 0;
    for (size_t i = 0; i < m.count && !err; i++) {
        if (!selected(u->folders, m.items[i].path)) continue;
        if (!matches(u->target, &m.items[i])) {
            snprintf(msg, cap, "%s: hash differs from the manifest", m.items[i].path);
            err = ERR_HASH;
        } else if (cb->file_check_progress) cb->file_check_progress(++checked, files);
    }
    if (!err && cb->completed_level)
        for (size_t i = 0; i < n; i++)
            if (i + 1 == n || todo[i + 1]->level != todo[i]->level) cb->completed_level(todo[i]->level);
    if (!err && !write_version(u->target, u->game_id, version)) {
        snprintf(msg, cap, "%s.version: cannot be written", u->game_id);
        err = ERR_WRITE;
    }
    if (!err) snprintf(msg, cap, "version %u: %zu of %zu files, %llu bytes", version, n, files, (unsigned long long)bytes);
    free(todo);
    free_manifest(&m);
    return err;
}

/* DownloadInstaller: the full installer named by the service info, into the target folder. */
static int run_installer(updater *u, endpoint *e, char *msg, size_t cap)
{
    char *info, url[4096], size[64] = "0";
    int err = get_info(e, u->game_id, &info, msg, cap);
    if (err) return err;
    bool found = info_get(info, "fullDownloadUrl", url, sizeof url) && *url;
    info_get(info, "fullDownloadSize", size, sizeof size);
    free(info);
    endpoint ie;
    if (!found || !parse_url(url, &ie)) {
        snprintf(msg, cap, "%s: no full download", u->game_id);
        return ERR_NO_INSTALLER;
    }
    const char *name = strrchr(ie.base, '/') ? strrchr(ie.base, '/') + 1 : ie.base;
    uint64_t total = strtoull(size, NULL, 10), updated = 0;
    char *dest = local_path(u->target, name);
    if (u->cb.update_info) u->cb.update_info(1, total);
    if (u->cb.download_file_name) u->cb.download_file_name(name);
    err = download(u, &ie, "", dest, &updated, total, 1, msg, cap);
    snprintf(e->ip, sizeof e->ip, "%s", ie.ip);
    if (!err) snprintf(msg, cap, "%s: %llu bytes", name, (unsigned long long)updated);
    free(dest);
    return err;
}

static void free_job(updater *u)
{
    free(u->address);
    free(u->game_id);
    free(u->target);
    free(u->folders);
    u->address = u->game_id = u->target = u->folders = NULL;
}

static void *job(void *arg)
{
    updater *u = arg;
    callbacks *cb = &u->cb;
    char msg[1024] = "";
    endpoint e;
    int err;
    if (!parse_url(u->address, &e)) {
        snprintf(msg, sizeof msg, "bad address");
        err = ERR_CONNECTION;
    } else err = u->kind == JOB_INSTALLER ? run_installer(u, &e, msg, sizeof msg) : run_update(u, &e, msg, sizeof msg);
    if (err == STOPPED) {
        pthread_mutex_lock(&u->lock);
        void_fn stopped = u->stopped;
        pthread_mutex_unlock(&u->lock);
        if (stopped) stopped();
        if (cb->job_state) cb->job_state(STATE_STOPPED);
        if (cb->log) cb->log(0, "stopped");
    } else {
        if (cb->job_state) cb->job_state(err ? STATE_FAILED : STATE_COMPLETED);
        if (cb->log) cb->log((uint32_t)err, msg);
        if (err && cb->error) cb->error((uint32_t)err, msg);
    }
    if (cb->finished) cb->finished(e.ip);
    pthread_mutex_lock(&u->lock);
    u->running = false;
    bool orphan = u->orphan;
    free_job(u);
    pthread_mutex_unlock(&u->lock);
    if (orphan) {
        /* Close was called from a callback on this thread: the handle is ours to free. */
        pthread_detach(pthread_self());
        pthread_mutex_destroy(&u->lock);
        pthread_cond_destroy(&u->cond);
        free(u);
    }
    return NULL;
}

static bool start_job(updater *u, int kind, const char *address, const char *game_id, const uint16_t *target,
                      const char *folders, bool force, int64_t speed, const callbacks *cb)
{
    if (!u) return false;
    pthread_mutex_lock(&u->lock);
    if (u->running || u->closing) {
        pthread_mutex_unlock(&u->lock);
        return false;
    }
    if (u->has_thread) pthread_join(u->thread, NULL);
    u->has_thread = false;
    u->kind = kind;
    u->address = copy(address);
    u->game_id = copy(game_id ? game_id : "");
    u->target = utf16_to_utf8(target);
    u->folders = copy(folders);
    u->force = force;
    u->speed = speed;
    u->paused = u->stop = false;
    u->stopped = NULL;
    u->cb = *cb;
    if (!u->target) u->target = copy(".");
    u->running = pthread_create(&u->thread, NULL, job, u) == 0;
    u->has_thread = u->running;
    if (!u->running) free_job(u);
    bool started = u->running;
    pthread_mutex_unlock(&u->lock);
    return started;
}

/* ---- exports ---- */

EXPORT void *Create(void)
{
    updater *u = calloc(1, sizeof *u);
    pthread_mutex_init(&u->lock, NULL);
    pthread_cond_init(&u->cond, NULL);
    return u;
}

/* The stand-in has no bootstrap behaviour of its own; it keeps the flag it is given. */
EXPORT void SetBootstrapMode(int32_t enable)
{
    bootstrap_mode = enable != 0;
}

EXPORT uint32_t GetLocalVersion(const uint16_t *target_directory, const char *game_id)
{
    char *target = utf16_to_utf8(target_directory);
    uint32_t v = target && game_id ? read_version(target, game_id) : 0;
    free(target);
    return v;
}

EXPORT int32_t GetCompanyServiceInfo(void *tiny, company_service_info *out, const char *address, const char *game_id, uint32_t company_id)
{
    static const struct { const char *key; size_t offset, size; } texts[] = {
        { "exeFileName", offsetof(company_service_info, exeFileName), 1024 },
        { "exeArgument", offsetof(company_service_info, exeArgument), 1024 },
        { "gameArgument", offsetof(company_service_info, gameArgument), 2049 },
        { "gameLanguagePack", offsetof(company_service_info, gameLanguagePack), 1025 },
        { "postPageUrl", offsetof(company_service_info, postPageUrl), 1024 },
        { "fullDownloadUrl", offsetof(company_service_info, fullDownloadUrl), 4096 },
        { "fullDownloadSize", offsetof(company_service_info, fullDownloadSize), 1024 },
        { "fullDownloadVersion", offsetof(company_service_info, fullDownloadVersion), 1024 },
        { "message", offsetof(company_service_info, message), 1024 },
    };
    endpoint e;
    char *info = NULL;
    memset(out, 0, sizeof *out);
    if (!parse_url(address, &e)) snprintf(out->message, sizeof out->message, "bad address");
    else if (!get_info(&e, game_id ? game_id : "", &info, out->message, sizeof out->message)) {
        for (size_t i = 0; i < sizeof texts / sizeof *texts; i++)
            info_get(info, texts[i].key, (char *)out + texts[i].offset, texts[i].size);
        out->updateMethodCode = info_u32(info, "updateMethodCode");
        out->exeEnableFlag = info_u32(info, "exeEnableFlag");
        out->globalVersion = info_u32(info, "globalVersion");
        out->forwardVersion = info_u32(info, "forwardVersion");
        out->fullDownloadType = info_u32(info, "fullDownloadType");
        out->success = 1;
        free(info);
    }
    return out->success;
}

EXPORT bool Start(void *tiny, const char *address, const char *game_id, uint32_t company_id, const uint16_t *target_directory,
                  uint32_t network_threads, uint32_t local_threads, int32_t force_direct_update, const char *select_folders,
                  int64_t download_speed, const char *signed_url,
                  check_local_file_fn check_local_file, count_bytes_fn update_info, u32_fn download_byte,
                  text_fn download_file_name, code_text_fn error, u32_fn job_state, code_text_fn log,
                  progress_fn progress, update_target_fn update_target, check_progress_fn file_check_progress,
                  u32_fn update_mode, count_bytes_fn level_info, u32_fn completed_level, void_fn paused, text_fn finished)
{
    callbacks cb = { check_local_file, update_target, update_mode, download_byte, job_state, completed_level,
                     update_info, level_info, download_file_name, finished, error, log, progress, file_check_progress, paused };
    return start_job(tiny, JOB_UPDATE, address, game_id, target_directory, select_folders, force_direct_update != 0, download_speed, &cb);
}

EXPORT bool CheckFiles(void *tiny, const char *address, const char *game_id, uint32_t company_id, const uint16_t *target_directory,
                       uint32_t network_threads, uint32_t local_threads, const char *select_folders,
                       int64_t download_speed, const char *signed_url,
                       check_local_file_fn check_local_file, count_bytes_fn update_info, u32_fn download_byte,
                       text_fn download_file_name, code_text_fn error, u32_fn job_state, code_text_fn log,
                       progress_fn progress, update_target_fn update_target, check_progress_fn file_check_progress,
                       u32_fn update_mode, void_fn paused, text_fn finished)
{
    callbacks cb = { check_local_file, update_target, update_mode, download_byte, job_state, NULL,
                     update_info, NULL, download_file_name, finished, error, log, progress, file_check_progress, paused };
    return start_job(tiny, JOB_CHECK, address, game_id, target_directory, select_folders, false, download_speed, &cb);
}

EXPORT bool DownloadInstaller(void *tiny, const char *address, const char *game_id, uint32_t company_id,
                              const uint16_t *target_directory, int32_t relay_download,
                              count_bytes_fn update_info, u32_fn download_byte, text_fn download_file_name,
                              code_text_fn error, code_text_fn log, progress_fn progress, text_fn finished)
{
    callbacks cb = { .update_info = update_info, .download_byte = download_byte, .download_file_name = download_file_name,
                     .error = error, .log = log, .progress = progress, .finished = finished };
    return start_job(tiny, JOB_INSTALLER, address, game_id, target_directory, NULL, false, 0, &cb);
}

/* A running job stops at its next chunk and calls stopped; with none running, stopped comes at once. */
EXPORT bool Stop(void *tiny, void_fn stopped)
{
    updater *u = tiny;
    if (!u) return false;
    pthread_mutex_lock(&u->lock);
    bool running = u->running;
    if (running) {
        u->stop = true;
        u->stopped = stopped;
        pthread_cond_broadcast(&u->cond);
    }
    pthread_mutex_unlock(&u->lock);
    if (!running && stopped) stopped();
    return true;
}

/* True when the local version is at least the server's global version (or force_gv), and, with
   hash_check, every file of it matches the manifest. */
EXPORT bool CheckLatestVersion(void *tiny, const char *address, const char *game_id, uint32_t company_id,
                               const uint16_t *target_directory, int32_t hash_check, uint32_t force_gv)
{
    endpoint e;
    char msg[256], *info, *target = utf16_to_utf8(target_directory);
    uint32_t local = target && game_id ? read_version(target, game_id) : 0, latest = force_gv;
    bool ok = target && game_id && parse_url(address, &e);
    if (ok && !latest && (ok = !get_info(&e, game_id, &info, msg, sizeof msg))) {
        latest = info_u32(info, "globalVersion");
        free(info);
    }
    ok = ok && local >= latest;
    manifest m;
    if (ok && hash_check && (ok = !get_manifest(&e, game_id, local, &m, msg, sizeof msg))) {
        for (size_t i = 0; i < m.count && ok; i++) ok = matches(target, &m.items[i]);
        free_manifest(&m);
    }
    free(target);
    return ok;
}

/* The number of files of the local version (or force_gv), or only path, that differ from its
   manifest: 0 when all match, 0xFFFFFFFF when the manifest cannot be had. */
EXPORT uint32_t CheckFilesHash(void *tiny, const char *address, const char *game_id, uint32_t company_id,
                               const uint16_t *target_directory, const uint16_t *path, uint32_t force_gv)
{
    endpoint e;
    manifest m;
    char msg[256], *target = utf16_to_utf8(target_directory), *only = utf16_to_utf8(path);
    uint32_t bad = UINT32_MAX;
    if (target && game_id && parse_url(address, &e)
        && !get_manifest(&e, game_id, force_gv ? force_gv : read_version(target, game_id), &m, msg, sizeof msg)) {
        bad = 0;
        for (size_t i = 0; i < m.count; i++)
            if ((!only || !*only || strcmp(only, m.items[i].path) == 0) && !matches(target, &m.items[i])) bad++;
        free_manifest(&m);
    }
    free(target);
    free(only);
    return bad;
}

/* True when every file of the local version in the selected folders matches its manifest. */
EXPORT bool CheckSelectedFolders(void *tiny, const char *address, const char *game_id, uint32_t company_id,
                                 const uint16_t *target_directory, const char *selected_folders)
{
    endpoint e;
    manifest m;
    char msg[256], *target = utf16_to_utf8(target_directory);
    bool ok = target && game_id && parse_url(address, &e)
              && !get_manifest(&e, game_id, read_version(target, game_id), &m, msg, sizeof msg);
    if (ok) {
        for (size_t i = 0; i < m.count && ok; i++)
            ok = !selected(selected_folders, m.items[i].path) || matches(target, &m.items[i]);
        free_manifest(&m);
    }
    free(target);
    return ok;
}

EXPORT int32_t SetDownloadSpeed(void *tiny, int64_t download_speed)
{
    updater *u = tiny;
    if (!u) return 0;
    pthread_mutex_lock(&u->lock);
    u->speed = download_speed;
    pthread_cond_broadcast(&u->cond);
    pthread_mutex_unlock(&u->lock);
    return 1;
}

/* Pause takes effect at the next chunk, which calls paused; both return false with no job running. */
EXPORT bool Pause(void *tiny)
{
    updater *u = tiny;
    if (!u) return false;
    pthread_mutex_lock(&u->lock);
    bool running = u->running;
    if (running) u->paused = true;
    pthread_mutex_unlock(&u->lock);
    return running;
}

EXPORT bool Resume(void *tiny)
{
    updater *u = tiny;
    if (!u) return false;
    pthread_mutex_lock(&u->lock);
    bool resumed = u->running && u->paused;
    u->paused = false;
    pthread_cond_broadcast(&u->cond);
    pthread_mutex_unlock(&u->lock);
    return resumed;
}

/* Stops a running job at its next chunk, waits for it, calls closed and frees the handle. */
EXPORT bool Close(void *tiny, void_fn closed)
{
    updater *u = tiny;
    if (!u) return false;
    pthread_mutex_lock(&u->lock);
    bool own_thread = u->running && pthread_equal(u->thread, pthread_self());
    u->stop = u->closing = true;
    u->orphan = own_thread;
    pthread_cond_broadcast(&u->cond);
    bool join = u->has_thread && !own_thread;
    pthread_mutex_unlock(&u->lock);
    if (join) pthread_join(u->thread, NULL);
    if (closed) closed();
    if (!own_thread) {
        pthread_mutex_destroy(&u->lock);
        pthread_cond_destroy(&u->cond);
        free(u);
    }
    return true;
}
