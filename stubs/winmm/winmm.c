/*
 * Stand-in for the Windows sound system (winmm.dll) that NAudio 1.10 calls, built into
 * libwinmm.so, which Mono loads for "winmm.dll". Each file in the folder usb/ of the working
 * folder is one USB device with a sound card: one input and one output device each. A phone box
 * (USB#VID_0416&PID_5020#<serial>) is named "USB Phone <serial>", any other file "Headset <name>".
 * Each opened device has a thread of its own: a queued buffer takes its sound's time, then goes
 * back to the program through the callback it gave; recording buffers come back full of silence.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define WHDR_DONE 1
#define WHDR_PREPARED 2
#define WHDR_INQUEUE 16
#define CALLBACK_TYPEMASK 0x70000
#define CALLBACK_WINDOW 0x10000
#define CALLBACK_FUNCTION 0x30000
#define CALLBACK_EVENT 0x50000
#define WOM_DONE 0x3BD
#define WIM_DATA 0x3C0
#define MAX_DEVICES 16
#define MAX_HANDLES 64
#define MAX_QUEUE 64

typedef struct wavehdr {
    char *data;
    uint32_t length;
    uint32_t recorded;
    uintptr_t user;
    uint32_t flags;
    uint32_t loops;
    struct wavehdr *next;
    uintptr_t reserved;
} WAVEHDR;

typedef struct {
    uint16_t tag, channels;
    uint32_t rate, bytes_per_sec;
} WAVEFORMAT;

typedef void (*wave_callback)(void *handle, uint32_t msg, uintptr_t instance, WAVEHDR *hdr, uintptr_t reserved);

typedef struct {
    int used, alive, output, running;
    uint32_t bytes_per_sec, flags;
    uintptr_t callback, instance, id;
    void *domain;
    WAVEHDR *queue[MAX_QUEUE];
    int queued;
    pthread_t thread;
} HANDLE_T;

static void mono_call(void *domain, const char *assembly, const char *ns, const char *klass_name, const char *name, int nargs, void **args);

static HANDLE_T handles[MAX_HANDLES];
static uintptr_t opened; /* devices opened so far: no two get the same handle, as on Windows */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t wake = PTHREAD_COND_INITIALIZER;

static int cmp(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

/* The plugged devices, sorted by file name; returns how many were found. */
static int devices(char names[MAX_DEVICES][256])
{
    char *list[MAX_DEVICES];
    int n = 0;
    DIR *dir = opendir("usb");
    struct dirent *e;
    if (!dir) return 0;
    while ((e = readdir(dir)) && n < MAX_DEVICES) {
        if (e->d_name[0] == '.') continue;
        list[n++] = strdup(e->d_name);
    }
    closedir(dir);
    qsort(list, n, sizeof(char *), cmp);
    for (int i = 0; i < n; i++) {
        strncpy(names[i], list[i], 255);
        names[i][255] = 0;
        free(list[i]);
    }
    return n;
}

static int count(void) { char names[MAX_DEVICES][256]; return devices(names); }

int waveInGetNumDevs(void) { return count(); }
int waveOutGetNumDevs(void) { return count(); }

/* WAVEINCAPS2/WAVEOUTCAPS2: the fixed part is 64 (input) or 68 (output) bytes beside the
 * 32-character product name, so the size tells whether the name is in bytes or UTF-16. */
static uint32_t get_caps(uintptr_t id, unsigned char *caps, uint32_t size, int fixed, int output)
{
    char names[MAX_DEVICES][256], product[64];
    const char *prefix = "USB#VID_0416&PID_5020#";
    int n = devices(names);
    if (id >= (uintptr_t)n) return MMSYSERR_BADDEVICEID;
    int wide = (size - fixed) / 32 == 2;
    const char *file = names[id];
    if (strncmp(file, prefix, strlen(prefix)) == 0) {
        snprintf(product, sizeof product, "USB Phone %s", file + strlen(prefix));
    } else {
        snprintf(product, sizeof product, "Headset %s", file);
    }
    product[31] = 0;
    memset(caps, 0, size);
    caps[0] = 0x01;                         /* manufacturer */
    caps[2] = output ? 0x02 : 0x01;         /* product */
    int at = 8;
    for (int i = 0; product[i]; i++) {
        caps[at + (wide ? 2 * i : i)] = (unsigned char)product[i];
    }
    at += wide ? 64 : 32;
    caps[at] = 0xFF; caps[at + 1] = 0x0F;   /* formats */
    caps[at + 4] = 1;                       /* channels */
    at += 8 + (output ? 4 : 0);
    /* ManufacturerGuid, ProductGuid and NameGuid: the product GUID is made from the file name */
    unsigned char *guid = caps + at + 16;
    uint32_t h = 2166136261u;
    for (const char *p = file; *p; p++) h = (h ^ (unsigned char)*p) * 16777619u;
    for (int i = 0; i < 16; i++) {
        h = h * 1103515245u + 12345u + (uint32_t)output;
        guid[i] = (unsigned char)(h >> 16);
    }
    return MMSYSERR_NOERROR;
}

uint32_t waveInGetDevCaps(uintptr_t id, unsigned char *caps, uint32_t size) { return get_caps(id, caps, size, 64, 0); }
uint32_t waveOutGetDevCaps(uintptr_t id, unsigned char *caps, uint32_t size) { return get_caps(id, caps, size, 68, 1); }

static HANDLE_T *handle(void *h)
{
    uintptr_t i = (uintptr_t)h % MAX_HANDLES;
    return h && handles[i].used && handles[i].id == (uintptr_t)h ? &handles[i] : NULL;
}

/* Hands a buffer back to the program: through the function it gave, the event it gave (a Mono
 * wait handle), or the window it gave (a Mono Windows Forms window). */
static void done(HANDLE_T *d, void *h, WAVEHDR *hdr)
{
    uint32_t msg = d->output ? WOM_DONE : WIM_DATA;
    hdr->flags = (hdr->flags & ~WHDR_INQUEUE) | WHDR_DONE;
    switch (d->flags & CALLBACK_TYPEMASK) {
    case CALLBACK_FUNCTION:
        if (d->callback) ((wave_callback)d->callback)(h, msg, d->instance, hdr, 0);
        break;
    case CALLBACK_EVENT:
        mono_call(d->domain, "mscorlib", "System.Threading", "NativeEventCalls", "SetEvent_internal", 1, (void *[]){ &d->callback });
        break;
    case CALLBACK_WINDOW:
        mono_call(d->domain, "System.Windows.Forms", "System.Windows.Forms", "XplatUI", "PostMessage", 4,
                  (void *[]){ &d->callback, &msg, &h, &hdr });
        break;
    }
}

/* The device's own thread: each queued buffer takes its sound's time, then is handed back;
 * a recording buffer comes back full of silence. */
static void *run(void *arg)
{
    uintptr_t index = (uintptr_t)arg;
    HANDLE_T *d = &handles[index];
    void *h = (void *)d->id;
    pthread_mutex_lock(&lock);
    while (d->used) {
        if (d->queued == 0 || !d->running) {
            pthread_cond_wait(&wake, &lock);
            continue;
        }
        WAVEHDR *hdr = d->queue[0];
        uint64_t ms = (uint64_t)hdr->length * 1000 / d->bytes_per_sec;
        struct timespec until, now;
        clock_gettime(CLOCK_REALTIME, &until);
        until.tv_sec += ms / 1000;
        until.tv_nsec += (ms % 1000) * 1000000;
        if (until.tv_nsec >= 1000000000) { until.tv_sec++; until.tv_nsec -= 1000000000; }
        do {
            pthread_cond_timedwait(&wake, &lock, &until);
            clock_gettime(CLOCK_REALTIME, &now);
        } while (d->used && d->running && d->queued && d->queue[0] == hdr &&
                 (now.tv_sec < until.tv_sec || (now.tv_sec == until.tv_sec && now.tv_nsec < until.tv_nsec)));
        if (!d->used || !d->running || d->queued == 0 || d->queue[0] != hdr) continue;
        memmove(d->queue, d->queue + 1, --d->queued * sizeof(WAVEHDR *));
        if (!d->output) {
            memset(hdr->data, 0, hdr->length);
            hdr->recorded = hdr->length;
        }
        pthread_mutex_unlock(&lock);
        done(d, h, hdr);
        pthread_mutex_lock(&lock);
    }
    d->alive = 0;
    pthread_mutex_unlock(&lock);
    return NULL;
}

static uint32_t open_device(void **out, uintptr_t id, const WAVEFORMAT *format, uintptr_t callback,
                            uintptr_t instance, uint32_t flags, int output)
{
    int n = count();
    if (n == 0 || (id != (uintptr_t)-1 && id >= (uintptr_t)n)) return MMSYSERR_BADDEVICEID;
    pthread_mutex_lock(&lock);
    for (uintptr_t i = 0; i < MAX_HANDLES; i++) {
        if (!handles[i].used && !handles[i].alive) {
            memset(&handles[i], 0, sizeof handles[i]);
            handles[i].used = handles[i].alive = 1;
            handles[i].output = handles[i].running = output;
            handles[i].bytes_per_sec = format->bytes_per_sec ? format->bytes_per_sec : 16000;
            handles[i].callback = callback;
            handles[i].instance = instance;
            handles[i].flags = flags;
            handles[i].id = ++opened * MAX_HANDLES + i;
            /* the Mono application domain that opened the device, whose statics the callback reaches */
            void *(*domain_get)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
            handles[i].domain = domain_get ? domain_get() : NULL;
            pthread_create(&handles[i].thread, NULL, run, (void *)i);
            *out = (void *)handles[i].id;
            pthread_mutex_unlock(&lock);
            return MMSYSERR_NOERROR;
        }
    }
    pthread_mutex_unlock(&lock);
    return MMSYSERR_BADDEVICEID;
}

static uint32_t prepare(void *h, WAVEHDR *hdr)
{
    if (!handle(h)) return MMSYSERR_INVALHANDLE;
    hdr->flags |= WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

static uint32_t unprepare(void *h, WAVEHDR *hdr)
{
    (void)h;
    hdr->flags &= ~WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

static uint32_t enqueue(void *h, WAVEHDR *hdr)
{
    pthread_mutex_lock(&lock);
    HANDLE_T *d = handle(h);
    if (!d || d->queued == MAX_QUEUE) { pthread_mutex_unlock(&lock); return MMSYSERR_INVALHANDLE; }
    hdr->flags = (hdr->flags & ~WHDR_DONE) | WHDR_INQUEUE;
    hdr->recorded = 0;
    d->queue[d->queued++] = hdr;
    pthread_cond_broadcast(&wake);
    pthread_mutex_unlock(&lock);
    return MMSYSERR_NOERROR;
}

static uint32_t set_running(void *h, int running)
{
    pthread_mutex_lock(&lock);
    HANDLE_T *d = handle(h);
    if (d) d->running = running;
    pthread_cond_broadcast(&wake);
    pthread_mutex_unlock(&lock);
    return d ? MMSYSERR_NOERROR : MMSYSERR_INVALHANDLE;
}

/* Every queued buffer is handed back at once. */
static uint32_t reset(void *h)
{
    WAVEHDR *queue[MAX_QUEUE];
    pthread_mutex_lock(&lock);
    HANDLE_T *d = handle(h);
    if (!d) { pthread_mutex_unlock(&lock); return MMSYSERR_INVALHANDLE; }
    int n = d->queued;
    memcpy(queue, d->queue, n * sizeof(WAVEHDR *));
    d->queued = 0;
    pthread_cond_broadcast(&wake);
    pthread_mutex_unlock(&lock);
    for (int i = 0; i < n; i++) done(d, h, queue[i]);
    return MMSYSERR_NOERROR;
}

static uint32_t close_device(void *h)
{
    pthread_mutex_lock(&lock);
    HANDLE_T *d = handle(h);
    if (d) d->used = 0;
    pthread_cond_broadcast(&wake);
    pthread_mutex_unlock(&lock);
    if (!d) return MMSYSERR_INVALHANDLE;
    /* closed from its own callback, the thread ends by itself */
    if (pthread_equal(pthread_self(), d->thread)) pthread_detach(d->thread);
    else pthread_join(d->thread, NULL);
    return MMSYSERR_NOERROR;
}

uint32_t waveInOpen(void **out, uintptr_t id, const WAVEFORMAT *format, uintptr_t callback, uintptr_t instance, uint32_t flags)
{
    return open_device(out, id, format, callback, instance, flags, 0);
}
uint32_t waveInPrepareHeader(void *h, WAVEHDR *hdr, uint32_t size) { (void)size; return prepare(h, hdr); }
uint32_t waveInUnprepareHeader(void *h, WAVEHDR *hdr, uint32_t size) { (void)size; return unprepare(h, hdr); }
uint32_t waveInAddBuffer(void *h, WAVEHDR *hdr, uint32_t size) { (void)size; return enqueue(h, hdr); }
uint32_t waveInStart(void *h) { return set_running(h, 1); }
uint32_t waveInStop(void *h) { return set_running(h, 0); }
uint32_t waveInReset(void *h) { set_running(h, 0); return reset(h); }
uint32_t waveInClose(void *h) { return close_device(h); }
uint32_t waveInGetPosition(void *h, void *time, uint32_t size) { (void)time; (void)size; return handle(h) ? MMSYSERR_NOERROR : MMSYSERR_INVALHANDLE; }

uint32_t waveOutOpen(void **out, uintptr_t id, const WAVEFORMAT *format, uintptr_t callback, uintptr_t instance, uint32_t flags)
{
    return open_device(out, id, format, callback, instance, flags, 1);
}
uint32_t waveOutPrepareHeader(void *h, WAVEHDR *hdr, uint32_t size) { (void)size; return prepare(h, hdr); }
uint32_t waveOutUnprepareHeader(void *h, WAVEHDR *hdr, uint32_t size) { (void)size; return unprepare(h, hdr); }
uint32_t waveOutWrite(void *h, WAVEHDR *hdr, uint32_t size) { (void)size; return enqueue(h, hdr); }
uint32_t waveOutPause(void *h) { return set_running(h, 0); }
uint32_t waveOutRestart(void *h) { return set_running(h, 1); }
uint32_t waveOutReset(void *h) { return reset(h); }
uint32_t waveOutClose(void *h) { return close_device(h); }
uint32_t waveOutGetPosition(void *h, void *time, uint32_t size) { (void)time; (void)size; return handle(h) ? MMSYSERR_NOERROR : MMSYSERR_INVALHANDLE; }
uint32_t waveOutSetVolume(void *h, uint32_t volume) { (void)h; (void)volume; return MMSYSERR_NOERROR; }
uint32_t waveOutGetVolume(void *h, uint32_t *volume) { (void)h; *volume = 0xFFFFFFFF; return MMSYSERR_NOERROR; }

/* Calls a static method of the running Mono: the program's event and window handles belong to
 * Mono, and this is how native code reaches them. */
static void mono_call(void *domain, const char *assembly, const char *ns, const char *klass_name, const char *name, int nargs, void **args)
{
    void *(*domain_get)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
    int (*domain_set)(void *, int) = dlsym(RTLD_DEFAULT, "mono_domain_set");
    void *(*attach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_attach");
    void (*detach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_detach");
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    if (!domain || !domain_get || !domain_set || !attach || !detach || !image_loaded || !class_from_name || !method_from_name || !invoke) return;
    /* a thread of the program (reset from managed code) stays attached; the device's own is attached for the call */
    void *current = domain_get();
    void *thread = current ? NULL : attach(domain);
    if (current && current != domain) domain_set(domain, 0);
    void *image = image_loaded(assembly);
    void *klass = image ? class_from_name(image, ns, klass_name) : NULL;
    void *method = klass ? method_from_name(klass, name, nargs) : NULL;
    if (method) {
        void *exception = NULL;
        invoke(method, NULL, args, &exception);
    }
    if (current && current != domain) domain_set(current, 0);
    if (thread) detach(thread);
}
