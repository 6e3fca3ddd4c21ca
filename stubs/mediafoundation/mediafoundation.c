/*
 * Stand-in for Windows Media Foundation (mfplat.dll, mfreadwrite.dll) and ole32's
 * PropVariantClear, as NAudio 1.10's MediaFoundationReader calls them when AudioFileReader opens a
 * file that is not WAV, MP3 or AIFF (WaveForm's Audio/default.m4a). The build copies it as
 * libmfplat.so, libmfreadwrite.so and libole32.so, which Mono loads for those DLLs.
 * The source reader hands the decoding to Debian's FFmpeg: ffprobe gives the first audio stream's
 * sample rate, channel count and the file's duration, and ffmpeg decodes that stream to PCM at
 * that rate and channel count into a pipe, which ReadSample hands out in pieces of 1024 frames.
 * Mono calls COM interfaces through their vtables: each object is a struct whose first field is
 * its vtable, and the slots that nothing calls answer E_NOTIMPL.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef struct { uint16_t vt, reserved[3]; int64_t value; } PROPVARIANT;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define MF_E_INVALIDREQUEST ((HRESULT)0xC00D36B2)
#define MF_E_INVALIDSTREAMNUMBER ((HRESULT)0xC00D36B3)
#define MF_E_INVALIDMEDIATYPE ((HRESULT)0xC00D36B4)
#define MF_E_INVALIDTYPE ((HRESULT)0xC00D36BD)
#define MF_E_UNSUPPORTED_BYTESTREAM_TYPE ((HRESULT)0xC00D36C4)
#define MF_E_UNSUPPORTED_TIME_FORMAT ((HRESULT)0xC00D36C5)
#define MF_E_ATTRIBUTENOTFOUND ((HRESULT)0xC00D36E6)
#define MF_SOURCE_READER_FIRST_AUDIO_STREAM 0xFFFFFFFDu
#define MF_SOURCE_READER_ALL_STREAMS 0xFFFFFFFEu
#define MF_SOURCE_READER_MEDIASOURCE 0xFFFFFFFFu
#define MF_SOURCE_READERF_ENDOFSTREAM 2
#define VT_I8 20
#define VT_UI8 21
#define FRAMES_PER_SAMPLE 1024
#define MAX_ATTRIBUTES 16

/* vtable slots: IUnknown has 3, IMFAttributes 30 more; IMFMediaType and IMFSample follow them. */
#define ATTRIBUTES(n) (3 + (n))
#define GET_UINT32 ATTRIBUTES(4)
#define GET_GUID ATTRIBUTES(7)
#define SET_UINT32 ATTRIBUTES(18)
#define SET_GUID ATTRIBUTES(21)

static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xc0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46}};
static const GUID IID_IMFAttributes = {0x2cd2d921, 0xc447, 0x44a7, {0xa1, 0x3c, 0x4a, 0xda, 0xbf, 0xc2, 0x47, 0xe3}};
static const GUID IID_IMFMediaType = {0x44ae0fa8, 0xea31, 0x4109, {0x8d, 0x2e, 0x4c, 0xae, 0x49, 0x97, 0xc5, 0x55}};
static const GUID IID_IMFSourceReader = {0x70ae66f2, 0xc809, 0x4e4f, {0x89, 0x15, 0xbd, 0xcb, 0x40, 0x6b, 0x79, 0x93}};
static const GUID IID_IMFSample = {0xc40a00f2, 0xb93a, 0x4d80, {0xae, 0x8c, 0x5a, 0x1c, 0x63, 0x4f, 0x58, 0xe4}};
static const GUID IID_IMFMediaBuffer = {0x045fa593, 0x8799, 0x42b8, {0xbc, 0x8d, 0x89, 0x68, 0xc6, 0x45, 0x35, 0x07}};
static const GUID MF_MT_MAJOR_TYPE = {0x48eba18e, 0xf8c9, 0x4687, {0xbf, 0x11, 0x0a, 0x74, 0xc9, 0xf9, 0x6a, 0x8f}};
static const GUID MF_MT_SUBTYPE = {0xf7e34c9a, 0x42e8, 0x4714, {0xb7, 0x4b, 0xcb, 0x29, 0xd7, 0x2c, 0x35, 0xe5}};
static const GUID MF_MT_AUDIO_NUM_CHANNELS = {0x37e48bf5, 0x645e, 0x4c5b, {0x89, 0xde, 0xad, 0xa9, 0xe2, 0x9b, 0x69, 0x6a}};
static const GUID MF_MT_AUDIO_SAMPLES_PER_SECOND = {0x5faeeae7, 0x0290, 0x4c31, {0x9e, 0x8a, 0xc5, 0x34, 0xf6, 0x8d, 0x9d, 0xba}};
static const GUID MF_MT_AUDIO_BITS_PER_SAMPLE = {0xf2deb57f, 0x40fa, 0x4764, {0xaa, 0x33, 0xed, 0x4f, 0x2d, 0x1f, 0xf6, 0x69}};
static const GUID MF_PD_DURATION = {0x6c990d33, 0xbb8e, 0x477a, {0x85, 0x98, 0x0d, 0x5d, 0x96, 0xfc, 0xd8, 0x8a}};
static const GUID MFMediaType_Audio = {0x73647561, 0x0000, 0x0010, {0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71}};
static const GUID MFAudioFormat_PCM = {0x00000001, 0x0000, 0x0010, {0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71}};
static const GUID MFAudioFormat_Float = {0x00000003, 0x0000, 0x0010, {0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71}};
static const GUID GUID_NULL;

extern char **environ;

static int same(const GUID *a, const GUID *b) { return !memcmp(a, b, sizeof(GUID)); }

/* ---- IUnknown, shared by every object ---- */

typedef struct {
    void **vtbl;
    long refs;
    const GUID *const *iids; /* the interfaces besides IUnknown, NULL-terminated */
    void (*destroy)(void *self);
} Object;

static HRESULT not_implemented(void) { return E_NOTIMPL; }

static uint32_t add_ref(Object *self) { return __atomic_add_fetch(&self->refs, 1, __ATOMIC_SEQ_CST); }

static uint32_t release(Object *self)
{
    long refs = __atomic_sub_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
    if (refs == 0) {
        if (self->destroy) self->destroy(self);
        free(self);
    }
    return refs;
}

static HRESULT query_interface(Object *self, const GUID *iid, void **out)
{
    int found = same(iid, &IID_IUnknown);
    for (const GUID *const *i = self->iids; !found && *i; i++) found = same(iid, *i);
    *out = found ? self : NULL;
    if (!found) return E_NOINTERFACE;
    add_ref(self);
    return S_OK;
}

static void *new_object(size_t size, void **vtbl, const GUID *const *iids, void (*destroy)(void *))
{
    Object *self = calloc(1, size);
    if (!self) return NULL;
    self->vtbl = vtbl;
    self->refs = 1;
    self->iids = iids;
    self->destroy = destroy;
    return self;
}

/* ---- IMFMediaType: an attribute store of UINT32 and GUID values ---- */

typedef struct {
    GUID key;
    int is_guid;
    uint32_t number;
    GUID guid;
} Attribute;

typedef struct {
    Object base;
    int count;
    Attribute items[MAX_ATTRIBUTES];
} MediaType;

static Attribute *find(MediaType *self, const GUID *key, int add)
{
    for (int i = 0; i < self->count; i++)
        if (same(&self->items[i].key, key)) return &self->items[i];
    if (!add || self->count == MAX_ATTRIBUTES) return NULL;
    self->items[self->count].key = *key;
    return &self->items[self->count++];
}

static HRESULT get_uint32(MediaType *self, const GUID *key, uint32_t *value)
{
    Attribute *item = find(self, key, 0);
    if (!item) return MF_E_ATTRIBUTENOTFOUND;
    if (item->is_guid) return MF_E_INVALIDTYPE;
    *value = item->number;
    return S_OK;
}

static HRESULT get_guid(MediaType *self, const GUID *key, GUID *value)
{
    Attribute *item = find(self, key, 0);
    if (!item) return MF_E_ATTRIBUTENOTFOUND;
    if (!item->is_guid) return MF_E_INVALIDTYPE;
    *value = item->guid;
    return S_OK;
}

static HRESULT set_uint32(MediaType *self, const GUID *key, uint32_t value)
{
    Attribute *item = find(self, key, 1);
    if (!item) return E_OUTOFMEMORY;
    item->is_guid = 0;
    item->number = value;
    return S_OK;
}

static HRESULT set_guid(MediaType *self, const GUID *key, const GUID *value)
{
    Attribute *item = find(self, key, 1);
    if (!item) return E_OUTOFMEMORY;
    item->is_guid = 1;
    item->guid = *value;
    return S_OK;
}

static void *media_type_vtbl[ATTRIBUTES(30 + 5)] = {
    [0 ... ATTRIBUTES(34)] = not_implemented,
    [0] = query_interface, [1] = add_ref, [2] = release,
    [GET_UINT32] = get_uint32, [GET_GUID] = get_guid, [SET_UINT32] = set_uint32, [SET_GUID] = set_guid,
};
static const GUID *const media_type_iids[] = {&IID_IMFAttributes, &IID_IMFMediaType, NULL};

static MediaType *new_media_type(void)
{
    return new_object(sizeof(MediaType), media_type_vtbl, media_type_iids, NULL);
}

/* ---- IMFMediaBuffer and IMFSample: one piece of PCM ---- */

typedef struct {
    Object base;
    uint32_t length, capacity;
    char data[];
} Buffer;

static HRESULT buffer_lock(Buffer *self, char **data, uint32_t *max_length, uint32_t *current_length)
{
    *data = self->data;
    if (max_length) *max_length = self->capacity;
    if (current_length) *current_length = self->length;
    return S_OK;
}

static HRESULT buffer_unlock(Buffer *self) { return S_OK; }

static void *buffer_vtbl[3 + 5] = {
    [0 ... 7] = not_implemented,
    [0] = query_interface, [1] = add_ref, [2] = release, [3] = buffer_lock, [4] = buffer_unlock,
};
static const GUID *const buffer_iids[] = {&IID_IMFMediaBuffer, NULL};

typedef struct {
    Object base;
    Buffer *buffer;
} Sample;

static HRESULT convert_to_contiguous_buffer(Sample *self, Buffer **out)
{
    add_ref(&self->buffer->base);
    *out = self->buffer;
    return S_OK;
}

static void sample_destroy(void *self) { release(&((Sample *)self)->buffer->base); }

static void *sample_vtbl[ATTRIBUTES(30 + 14)] = {
    [0 ... ATTRIBUTES(43)] = not_implemented,
    [0] = query_interface, [1] = add_ref, [2] = release, [ATTRIBUTES(38)] = convert_to_contiguous_buffer,
};
static const GUID *const sample_iids[] = {&IID_IMFAttributes, &IID_IMFSample, NULL};

/* ---- FFmpeg's commands, their standard output read from a pipe ---- */

static FILE *spawn(char *const argv[], pid_t *pid)
{
    int fds[2], failed;
    posix_spawn_file_actions_t actions;
    if (pipe2(fds, O_CLOEXEC)) return NULL;
    posix_spawn_file_actions_init(&actions);
    posix_spawn_file_actions_addopen(&actions, 0, "/dev/null", O_RDONLY, 0);
    posix_spawn_file_actions_adddup2(&actions, fds[1], 1);
    failed = posix_spawnp(pid, argv[0], &actions, NULL, argv, environ);
    posix_spawn_file_actions_destroy(&actions);
    close(fds[1]);
    if (failed) {
        close(fds[0]);
        return NULL;
    }
    return fdopen(fds[0], "r");
}

/* Closes the pipe and waits for the command; gives its exit code (0 if the runtime reaped it). */
static int finish(FILE *out, pid_t pid, int stop)
{
    int status = 0;
    if (stop) kill(pid, SIGTERM);
    fclose(out);
    while (waitpid(pid, &status, 0) < 0 && errno == EINTR)
        ;
    return WIFEXITED(status) ? WEXITSTATUS(status) : 1;
}

/* ---- IMFSourceReader ---- */

typedef struct {
    Object base;
    char *url;
    uint32_t rate, channels, bits; /* bits: 0 until a PCM or float output type is set */
    int selected, ended;
    int64_t duration, start, frames; /* 100 ns units; frames handed out since start */
    FILE *pcm;
    pid_t ffmpeg;
} Reader;

static int audio_stream(uint32_t stream) { return stream == MF_SOURCE_READER_FIRST_AUDIO_STREAM || stream == 0; }

static void stop_decoding(Reader *self)
{
    if (self->pcm) finish(self->pcm, self->ffmpeg, 1);
    self->pcm = NULL;
}

static void reader_destroy(void *self)
{
    stop_decoding(self);
    free(((Reader *)self)->url);
}

static HRESULT set_stream_selection(Reader *self, uint32_t stream, int selected)
{
    if (!audio_stream(stream) && stream != MF_SOURCE_READER_ALL_STREAMS) return MF_E_INVALIDSTREAMNUMBER;
    self->selected = selected;
    return S_OK;
}

static HRESULT get_current_media_type(Reader *self, uint32_t stream, MediaType **out)
{
    MediaType *type;
    if (!audio_stream(stream)) return MF_E_INVALIDSTREAMNUMBER;
    if (!(type = new_media_type())) return E_OUTOFMEMORY;
    set_guid(type, &MF_MT_MAJOR_TYPE, &MFMediaType_Audio);
    set_uint32(type, &MF_MT_AUDIO_NUM_CHANNELS, self->channels);
    set_uint32(type, &MF_MT_AUDIO_SAMPLES_PER_SECOND, self->rate);
    if (self->bits) {
        set_guid(type, &MF_MT_SUBTYPE, self->bits == 32 ? &MFAudioFormat_Float : &MFAudioFormat_PCM);
        set_uint32(type, &MF_MT_AUDIO_BITS_PER_SAMPLE, self->bits);
    }
    *out = type;
    return S_OK;
}

/* The type is the caller's IMFMediaType: read through its vtable. Only PCM or float output at the
 * stream's own channel count and sample rate is decoded. */
static HRESULT set_current_media_type(Reader *self, uint32_t stream, void *reserved, void *type)
{
    HRESULT (*get_guid_of)(void *, const GUID *, GUID *) = (*(void ***)type)[GET_GUID];
    HRESULT (*get_uint32_of)(void *, const GUID *, uint32_t *) = (*(void ***)type)[GET_UINT32];
    GUID subtype;
    uint32_t channels = self->channels, rate = self->rate;
    if (!audio_stream(stream)) return MF_E_INVALIDSTREAMNUMBER;
    if (get_guid_of(type, &MF_MT_SUBTYPE, &subtype) != S_OK) return MF_E_INVALIDMEDIATYPE;
    get_uint32_of(type, &MF_MT_AUDIO_NUM_CHANNELS, &channels);
    get_uint32_of(type, &MF_MT_AUDIO_SAMPLES_PER_SECOND, &rate);
    if (channels != self->channels || rate != self->rate) return MF_E_INVALIDMEDIATYPE;
    if (same(&subtype, &MFAudioFormat_PCM)) self->bits = 16;
    else if (same(&subtype, &MFAudioFormat_Float)) self->bits = 32;
    else return MF_E_INVALIDMEDIATYPE;
    return S_OK;
}

/* A new position, in 100 ns units: the next ReadSample decodes from there. */
static HRESULT set_current_position(Reader *self, const GUID *format, const PROPVARIANT *position)
{
    if (!same(format, &GUID_NULL)) return MF_E_UNSUPPORTED_TIME_FORMAT;
    if (position->vt != VT_I8 || position->value < 0) return E_INVALIDARG;
    stop_decoding(self);
    self->start = position->value;
    self->frames = 0;
    self->ended = 0;
    return S_OK;
}

static HRESULT start_decoding(Reader *self)
{
    char start[32], rate[16], channels[16];
    char *argv[] = {"ffmpeg", "-v", "error", "-nostdin", "-ss", start, "-i", self->url, "-map", "0:a:0",
                    "-ar", rate, "-ac", channels, "-f", self->bits == 32 ? "f32le" : "s16le", "-", NULL};
    snprintf(start, sizeof start, "%.7f", self->start / 1e7);
    snprintf(rate, sizeof rate, "%u", self->rate);
    snprintf(channels, sizeof channels, "%u", self->channels);
    self->pcm = spawn(argv, &self->ffmpeg);
    return self->pcm ? S_OK : E_FAIL;
}

static HRESULT read_sample(Reader *self, uint32_t stream, uint32_t control, uint32_t *actual, uint32_t *flags,
                           int64_t *timestamp, Sample **out)
{
    uint32_t frame = self->channels * self->bits / 8;
    size_t frames;
    int failed;
    Buffer *buffer;
    if (!audio_stream(stream)) return MF_E_INVALIDSTREAMNUMBER;
    if (!self->selected || !self->bits) return MF_E_INVALIDREQUEST;
    *actual = 0;
    *flags = 0;
    *out = NULL;
    *timestamp = self->start + self->frames * 10000000 / self->rate;
    if (self->ended) {
        *flags = MF_SOURCE_READERF_ENDOFSTREAM;
        return S_OK;
    }
    if (!self->pcm && start_decoding(self) != S_OK) return E_FAIL;
    if (!(buffer = new_object(sizeof(Buffer) + FRAMES_PER_SAMPLE * frame, buffer_vtbl, buffer_iids, NULL)))
        return E_OUTOFMEMORY;
    frames = fread(buffer->data, frame, FRAMES_PER_SAMPLE, self->pcm);
    if (frames == 0) {
        release(&buffer->base);
        self->ended = 1;
        failed = finish(self->pcm, self->ffmpeg, 0);
        self->pcm = NULL;
        if (failed) return E_FAIL;
        *flags = MF_SOURCE_READERF_ENDOFSTREAM;
        return S_OK;
    }
    buffer->capacity = FRAMES_PER_SAMPLE * frame;
    buffer->length = frames * frame;
    self->frames += frames;
    if (!(*out = new_object(sizeof(Sample), sample_vtbl, sample_iids, sample_destroy))) {
        release(&buffer->base);
        return E_OUTOFMEMORY;
    }
    (*out)->buffer = buffer;
    return S_OK;
}

static HRESULT get_presentation_attribute(Reader *self, uint32_t stream, const GUID *attribute, PROPVARIANT *value)
{
    if (stream != MF_SOURCE_READER_MEDIASOURCE || !same(attribute, &MF_PD_DURATION) || self->duration < 0)
        return MF_E_ATTRIBUTENOTFOUND;
    value->vt = VT_UI8;
    value->value = self->duration;
    return S_OK;
}

static void *reader_vtbl[3 + 10] = {
    [0 ... 12] = not_implemented,
    [0] = query_interface, [1] = add_ref, [2] = release,
    [4] = set_stream_selection, [6] = get_current_media_type, [7] = set_current_media_type,
    [8] = set_current_position, [9] = read_sample, [12] = get_presentation_attribute,
};
static const GUID *const reader_iids[] = {&IID_IMFSourceReader, NULL};

static HRESULT probe(Reader *self)
{
    char *argv[] = {"ffprobe", "-v", "error", "-select_streams", "a:0", "-show_entries",
                    "stream=sample_rate,channels:format=duration", "-of", "default=noprint_wrappers=1", self->url, NULL};
    char line[256];
    double seconds;
    pid_t pid;
    FILE *out = spawn(argv, &pid);
    if (!out) return E_FAIL;
    self->duration = -1;
    while (fgets(line, sizeof line, out)) {
        sscanf(line, "sample_rate=%u", &self->rate);
        sscanf(line, "channels=%u", &self->channels);
        if (sscanf(line, "duration=%lf", &seconds) == 1) self->duration = (int64_t)(seconds * 1e7 + 0.5);
    }
    finish(out, pid, 0);
    return self->rate && self->channels ? S_OK : MF_E_UNSUPPORTED_BYTESTREAM_TYPE;
}

/* Mono hands LPWSTR over as UTF-16; FFmpeg takes UTF-8. */
static char *utf8(const uint16_t *text)
{
    size_t length = 0;
    while (text[length]) length++;
    char *result = malloc(length * 3 + 1), *p = result;
    for (size_t i = 0; result && i < length; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = c;
        } else if (c < 0x800) {
            *p++ = 0xC0 | c >> 6;
            *p++ = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            *p++ = 0xE0 | c >> 12;
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        } else {
            *p++ = 0xF0 | c >> 18;
            *p++ = 0x80 | (c >> 12 & 0x3F);
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        }
    }
    if (result) *p = 0;
    return result;
}

/* ---- the exported functions ---- */

HRESULT MFStartup(uint32_t version, uint32_t flags) { return S_OK; }

HRESULT MFCreateMediaType(MediaType **out)
{
    *out = new_media_type();
    return *out ? S_OK : E_OUTOFMEMORY;
}

HRESULT MFCreateSourceReaderFromURL(const uint16_t *url, void *attributes, Reader **out)
{
    HRESULT result;
    Reader *self = new_object(sizeof(Reader), reader_vtbl, reader_iids, reader_destroy);
    *out = NULL;
    if (!self || !(self->url = utf8(url))) {
        if (self) release(&self->base);
        return E_OUTOFMEMORY;
    }
    self->selected = 1;
    if ((result = probe(self)) != S_OK) {
        release(&self->base);
        return result;
    }
    *out = self;
    return S_OK;
}

/* Clears the PROPVARIANTs that this stand-in hands out, which hold no memory of their own. */
HRESULT PropVariantClear(PROPVARIANT *value)
{
    if (value) memset(value, 0, sizeof *value);
    return S_OK;
}
